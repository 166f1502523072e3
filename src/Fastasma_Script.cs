/*
 * Switches a ghost's collider on or off every frame to match the player's camera state, so
 * raycasts can hit it only in the matching view. A presente ghost is enabled with the camera up in
 * mode 1, and a passado ghost with the camera up in mode 2. Both are disabled in the other mode or
 * with the camera down. PlayerInteract calls Interage while the ghost is under the cursor.
 */
using UnityEngine;
using UnityEngine.Events;

public class Fastasma_Script : MonoBehaviour
{
    PhotoThaker character;
    Collider col;
    public GameObject Player;
    public bool presente;
    public bool passado;
    public bool interact;
    [SerializeField] private UnityEvent onInteract;
    public AudioSource falaFantasmas;

    // Start is called before the first frame update
    void Start()
    {
        character = Player.GetComponent<PhotoThaker>();
        col = GetComponent<Collider>();
        // This replaces any inspector value with the AudioSource on this same object.
        falaFantasmas = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        // Only objects tagged fantasma are handled; with neither presente nor passado set, the
        // collider keeps its current state.
        if (gameObject.CompareTag("fantasma") && presente && character.cameraMode == 1 && character.onCamera)
        {
            col.enabled = true;
        }
        if (gameObject.CompareTag("fantasma") && presente)
        {
            // && binds tighter than ||, so this reads as (mode 2 and camera up) or camera down.
            if (character.cameraMode == 2 && character.onCamera || !(character.onCamera))
            { 
                col.enabled = false;
            }
            
        }
        // The passado checks run after the presente ones, so a ghost with both flags ends disabled
        // in mode 1 and enabled in mode 2.
        if (gameObject.CompareTag("fantasma") && passado && character.cameraMode == 2 && character.onCamera)
        {
            col.enabled = true;
        }
        
        if (gameObject.CompareTag("fantasma") && passado )
        {
            if (character.cameraMode == 1 && character.onCamera || !(character.onCamera))
            {
                col.enabled = false;
            }

        }
    }

    public void Interage()
    {
        // Interage runs only from the caller's Update while the ray hits this ghost, so E counts
        // only in those frames, and only when interact is set.
        if (interact)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                onInteract.Invoke();
                if (presente)
                {
                    falaFantasmas.Play();
                }
             
            }
        }
    }

}
