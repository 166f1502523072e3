/*
 * Plays the held camera prop's "Scoped" animation when the right mouse button is pressed, but only
 * after the player's PhotoThaker reports HaveCamera. Its two public methods hide the prop, and
 * OnCamera also raises the camera view.
 */
using UnityEngine;

public class CameraPropScript : MonoBehaviour
{
    public Animator animator;
    public GameObject Player;
    bool pressed;
    PhotoThaker character;

    public void Start()
    {
       // Player must be assigned and carry PhotoThaker, because Update reads character every
       // frame.
       character = Player.GetComponent<PhotoThaker>();
    }
    public void Update()
    {
        if (character.HaveCamera == true)
        {
            if (Input.GetMouseButtonDown(1))
            {
                pressed = true;
                // Only true is written to the animator here; releasing the button clears pressed
                // but does not change the Scoped parameter from this class.
                animator.SetBool("Scoped", pressed);
            }
        }
        if (Input.GetMouseButtonUp(1))
        {
            pressed = false;
        }
     
    }

    public void showOffCamera()
    {
        gameObject.SetActive(false);
    }

    public void OnCamera()
    {
        gameObject.SetActive(false);
        character.onCamera = true;
        // A mask value of 1 is bit 0, Unity's Default layer, so that camera renders only Default
        // objects until PhotoThaker's CamMode sets the mask again on the next frame.
        character.Camera.cullingMask = 1;
    }

   
}
