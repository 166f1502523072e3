/*
 * Casts a 10-unit ray each frame from the main camera through the mouse and drives the hint text
 * and crosshair tint from what it hits. Ghosts get Interage. AppearText objects show their text
 * only in the view that matches their layer. Object items get objetoDetc, a green tint if they can
 * be photographed, and their description once inspected. With nothing relevant under the cursor,
 * the text is cleared and the crosshair reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PlayerInteract : MonoBehaviour
{
    public Text TextoInteragir;
    private Object selecionado;
    public GameObject Player;
    PhotoThaker character;
    public Image imagem;

    // Start is called before the first frame update
    void Start()
    {
        character = Player.GetComponent<PhotoThaker>();
    }

    // Update is called once per frame
    void Update()
    {
        Ray raio = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit olhar;
        // All three start null each frame, so a miss leaves them null and the clearing branch at
        // the end runs.
        Object OverObject = null;



        Fastasma_Script fantasma = null;
        AppearText appearText = null;



        if (Physics.Raycast(raio, out olhar, 10f))
        {
            OverObject = olhar.transform.GetComponent<Object>();
            appearText = olhar.transform.GetComponent<AppearText>();
            fantasma = olhar.transform.GetComponent<Fastasma_Script>();
            if (olhar.collider.CompareTag("Objeto") == false)
            {
                // This clear applies to any hit not tagged Objeto; later branches in the same
                // frame may set the text again, and the last write wins.
                TextoInteragir.text = "";
            }



            if (fantasma != null)
            {
                fantasma.Interage();
            }

        }
        // A non-null appearText means the ray hit this frame, so olhar holds that hit.
        if (appearText != null)
        {
            if (appearText.appearText == true)
            {
                if (appearText != null)
                {
                    // Layer 9 text shows only with the camera up in mode 2, layer 7 ghost text
                    // only with it up in mode 1, and layer 0 non-ghost text only with it down. For
                    // example, layer 9 seen in mode 1 falls through to the clearing branch.
                    if (olhar.collider.gameObject.layer == 9 && character.cameraMode == 2 && character.onCamera == true)
                    {
                        TextoInteragir.text = appearText.text;
                    }
                    else if (olhar.collider.gameObject.layer == 7 && character.cameraMode == 1 && character.onCamera == true && olhar.collider.CompareTag("fantasma"))
                    {
                        TextoInteragir.text = appearText.text;
                    }
                    else if (olhar.collider.gameObject.layer == 0 && olhar.collider.CompareTag("fantasma") == false && character.onCamera == false)
                    {
                        TextoInteragir.text = appearText.text;
                    }
                    else
                    {
                        TextoInteragir.text = "";
                    }
                }
            }
        }


        if (OverObject != null)
        {
            OverObject.objetoDetc();
            // Alpha 100 of 255 keeps the crosshair translucent: white by default, and green for
            // items with either photo flag.
            imagem.color = new Color32(255, 255, 255, 100);
            if (OverObject.takePhotoPast == true || OverObject.takePhotoPresent == true)
            {
                imagem.color = new Color32(0, 255, 0, 100);
            }
            // habilitarDesc stays true once set, so the description replaces any AppearText text
            // each frame the item is under the cursor.
            if (OverObject.habilitarDesc == true)
            {
                if (OverObject != null)
                {
                    TextoInteragir.text = OverObject.descricao;
                }

            }

        }
        if (OverObject == null)
        {
            // This runs only when neither component was found; a hit tagged Objeto whose
            // AppearText is switched off keeps the text from an earlier frame.
            if (appearText == null)
            {
                TextoInteragir.text = "";
                imagem.color = new Color32(255, 255, 255, 100);
            }
        }
        if (selecionado)
        {
            imagem.color = new Color32(255, 255, 255, 100);
            TextoInteragir.text = "";
            selecionado = null;
        }




    }
}
