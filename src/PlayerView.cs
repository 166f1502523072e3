/*
 * Turns mouse motion into yaw on PlayerBody and clamped pitch on this transform, and locks or
 * frees the cursor from the pause and inventory flags. The scroll wheel zooms the main camera only
 * while the PhotoThaker on Player reports onCamera, otherwise field of view is reset to 60.
 * Dialogue code disables looking through canLook.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class PlayerView : MonoBehaviour
{
    public float mouseSensitivity = 100f;
    public float zoomSpeed = 5f;
    public Transform PlayerBody;
    public bool canLook = true;

    float xRotation;

    public GameObject Player;
    private PhotoThaker character;

    private Camera maincamera;

    public bool isWalking;

    void Start()
    {
        character = Player.GetComponent<PhotoThaker>();
        maincamera = Camera.main;
        
        xRotation = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(PauseMenu.GamePaused == false || InventoryMenu.PauseInventory == false)
        {
            Cursor.lockState = CursorLockMode.Locked;
        }

        if (PauseMenu.GamePaused == true || InventoryMenu.PauseInventory == true)
        {
            Cursor.lockState = CursorLockMode.None;
        }

        if (canLook)
        {

            float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
            float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

            PlayerBody.Rotate(Vector3.up * mouseX);


            // Moving the mouse up lowers xRotation, which tilts the view up; the clamp then stops
            // pitch at straight up or straight down.
            xRotation -= mouseY;

            xRotation = Mathf.Clamp(xRotation, -90f, 90f);


            transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);


            if (character.onCamera == true)
            {
                Zoom();
            }

            if (character.onCamera == false)
            {
                maincamera.fieldOfView = 60f;
            }
        }


    }
    /// <summary>
    /// In each frame the wheel turns, field of view drops by zoomSpeed when scrolling up and rises
    /// when scrolling down, then is held between 25 and 60; with zoomSpeed 5, seven such frames in
    /// from 60 reach 25.
    /// </summary>
    void Zoom()
    {
        if (Input.GetAxis("Mouse ScrollWheel") > 0f)
        {
            maincamera.fieldOfView -= zoomSpeed;
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0f)
        {
            maincamera.fieldOfView += zoomSpeed;
        }

        if (maincamera.fieldOfView < 25)
        {
            maincamera.fieldOfView = 25;
        }
        if (maincamera.fieldOfView > 60)
        {
            maincamera.fieldOfView = 60;
        }
    }
}
