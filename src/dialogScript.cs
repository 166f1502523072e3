/*
 * Freezes the player's walking and looking while either dialogue UI component reports an active
 * dialogue, and restores both when it ends. Start caches PlayerMoviment on this object, PlayerView
 * on playerCam and both dialogue components on dialogoUI, so all four must exist before the first
 * Update.
 */
using UnityEngine;

public class dialogScript : MonoBehaviour
{
    private PlayerMoviment P_Mov;
    public GameObject playerCam;
    private PlayerView P_View;
    public GameObject dialogoUI;
    private DialogoUI dialogoAtivado;
    private DialogoUIFantasmas dialogoAtivadoFantasmas;

    private bool parar;
    private bool pararF = true;

   

    // Start is called before the first frame update
    void Start()
    {
        P_Mov = GetComponent<PlayerMoviment>();
        P_View = playerCam.GetComponent<PlayerView>();
        dialogoAtivado = dialogoUI.GetComponent<DialogoUI>();
        dialogoAtivadoFantasmas = dialogoUI.GetComponent<DialogoUIFantasmas>(); 
    }

    // Update is called once per frame
    void Update()
    {
        // parar and pararF act as edge guards, so each pair of checks fires once per change of its
        // dialogo flag rather than every frame; parar starts false, so the first frame re-enables
        // control.
        if (dialogoAtivado.dialogo == true && parar == true)
        {
            P_Mov.canwalk = false;
            P_View.canLook = false;
            parar = false;
        }

        if (dialogoAtivado.dialogo == false && parar == false)
        {
            P_Mov.canwalk = true;
            P_View.canLook = true;
            parar = true;
        }

        if (dialogoAtivadoFantasmas.dialogo == true && pararF == true)
        {
            P_Mov.canwalk = false;
            P_View.canLook = false;
            pararF = false;
        }

        if (dialogoAtivadoFantasmas.dialogo == false && pararF == false)
        {
            P_Mov.canwalk = true;
            P_View.canLook = true;
            pararF = true;
        }
    }
}
