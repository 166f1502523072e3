/*
 * Moves the player each frame by the horizontal and vertical input axes through the
 * CharacterController and keeps isWalking in step with that input; another script switches
 * movement off by clearing canwalk.
 */
using UnityEngine;

public class PlayerMoviment : MonoBehaviour
{
    public CharacterController controller;
    public float speed;
    public bool canwalk=true;
    public bool isWalking;
    void Start()
    {
                
    }
    // Update is called once per frame
    void Update()
    {
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        Vector3 move = transform.right * x + transform.forward * z;

        if (canwalk)
        {
            controller.Move(move * speed * Time.deltaTime);

            if (x != 0 || z != 0)
            {
                isWalking = true;
            }


            if (x == 0 && z == 0)
            {
                isWalking = false;
            }

            // Height is reset to 6 after each move, so the player stays on one level whatever the
            // controller did.
            transform.position = new Vector3(transform.position.x, 6f, transform.position.z);

            if (Time.timeScale < 1)
            {
                isWalking = false;
            }
        }
        else
        { 
            isWalking = false; 
        }
    }
}
