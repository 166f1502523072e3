/*
 * Casts a ray each frame from this object along its forward axis, rayLenght units long and limited
 * to layerMaskInteract. It logs a debug message when the ray hits a collider tagged
 * InteractObject.
 */
using UnityEngine;
using UnityEngine.UI;


public class MyCam : MonoBehaviour
{
    [SerializeField] private LayerMask layerMaskInteract;
    [SerializeField] private int rayLenght = 5;
    [SerializeField] private Image crosshair;
    private bool isCrosshairActive;
    private bool doOnce;

    private void Update()
	{

        RaycastHit hitInfo;
		// TransformDirection turns local forward into world space, so the ray follows this
		// object's rotation.
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		if (Physics.Raycast(transform.position, forward, out hitInfo, rayLenght, layerMaskInteract.value))
		{
            if (hitInfo.collider.CompareTag("InteractObject"))
            {
                Debug.Log("tua mae");
            }

		}
	}

}
