/*
 * Destroys the door when E is pressed on an object in layer 0 whose names is "FirstCubo", and
 * retags that object InteractObjectPlus each frame. OpenDoor deactivates the door instead of
 * destroying it.
 */
using UnityEngine;
using UnityEngine.Events;
public class Interact : MonoBehaviour
{
    public enum Format
    {
        Apear, Stay, GoWay, Empit
    }
    public Format format;
    public GameObject door;
    public string names;


    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

        if (gameObject.layer == 0)
        {
            if (names == "FirstCubo")
            {
                gameObject.tag = "InteractObjectPlus";
                // E is read without any raycast, so an E press anywhere destroys the door while
                // the layer and name conditions hold.
                if (Input.GetKeyDown(KeyCode.E))
                {
                    Destroy(door.gameObject);
                    
                }
            }
        }
    }

    public void OpenDoor()
    {
        door.SetActive(false);
    }
}
