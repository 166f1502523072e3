/*
 * Marks a scene item as something the player can reveal, inspect or photograph. PlayerInteract
 * calls objetoDetc each frame the item is under the cursor. The method reads the player's
 * PhotoThaker camera state and the mouse or E input, then fires the matching UnityEvent. For photo
 * actions it also calls trocaFoto, which copies the sprite PhotoThaker holds for this Tipo onto
 * the gallery button. An item in reveal mode ignores its other flags until it is shot in mode 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class Object : MonoBehaviour
{
    /// <summary>
    /// While reveal is true, objetoDetc ignores interact and both photo flags.
    /// </summary>
    public bool reveal;
    public bool interact;
    public bool takePhotoPresent;
    public bool takePhotoPast;
    /// <summary>
    /// Set by an E interaction and never cleared here; PlayerInteract shows descricao while it is
    /// true.
    /// </summary>
    public bool habilitarDesc = false;
    public string descricao;
    public GameObject botaoGaleria;
    RenderTexture fotinha;
    RenderTexture sacola;
    RenderTexture foto;

    [SerializeField] private UnityEvent onReveal;
    [SerializeField] private UnityEvent onInteract;
    [SerializeField] private UnityEvent onTakePhotoPast;
    [SerializeField] private UnityEvent onTakePhotoPresent;

    /// <summary>
    /// Each value selects one sprite field on PhotoThaker, both here in trocaFoto and in
    /// PhotoThaker's capture switch, so a new value needs a case in both places.
    /// </summary>
    public enum tipo
    {
        Maleta,
        Foto,
        Cachaca,
        Arvore,
        CaixaFerramentas,
        MaletaMedico,
        Relogio,
        jornal_1
    }
    public GameObject Player;
    PhotoThaker character;
    public tipo Tipo;
    PhotoThaker screenShot;

    // Start is called before the first frame update
    void Start()
    {
        // Player must carry PhotoThaker, because objetoDetc reads character on every call.
        character = Player.GetComponent<PhotoThaker>();
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void objetoDetc()
    {
        if (reveal)
        {
            if (character.onCamera == true)
            {
                if (character.cameraMode == 2)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        // Layer 0 is Unity's Default layer, which PhotoThaker's mode-1 and
                        // camera-down culling masks include, so the revealed item becomes visible
                        // outside the sepia view.
                        gameObject.layer = 0;
                        reveal = false;
                        onReveal.Invoke();
                        // The sprite read here is whatever PhotoThaker holds for this Tipo at that
                        // moment. PhotoThaker also replaces it on the same click in its own
                        // Update, so the two Updates' run order decides which picture appears.
                        trocaFoto();
                    }
                }
            }
           
        }
        else
        {
            // The interact and photo checks are independent, so an item with several flags can
            // fire more than one event on one input.
            if (interact)
            {
                if (Input.GetKeyDown(KeyCode.E))
                {
                    habilitarDesc = true;
                    onInteract.Invoke();
                }
            }

            // Past photos need the camera up in mode 2, and present photos need it up in mode 1.
            if (takePhotoPast)
            {
                if (character.onCamera == true)
                {
                    if (character.cameraMode == 2)
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            onTakePhotoPast.Invoke();
                            trocaFoto();
                        }
                    }
                }
            }

            if (takePhotoPresent)
            {
                if (character.onCamera == true)
                {
                    if (character.cameraMode == 1)
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            onTakePhotoPresent.Invoke();
                            trocaFoto();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// botaoGaleria must carry an Image, and only its sprite changes. For example, Tipo Relogio
    /// copies character.RelogioSprite. If that sprite has not been captured yet and is null, the
    /// button's sprite is cleared.
    /// </summary>
    public void trocaFoto()
    {
        switch (Tipo)
        {
            case tipo.Maleta:
                {
                    botaoGaleria.GetComponent<Image>().sprite = character.MaletaSprite;
                    break;
                }
            case tipo.Foto:
                {
                    botaoGaleria.GetComponent<Image>().sprite = character.FotoSprite;
                    break;
                }
            case tipo.Cachaca:
                {
                    botaoGaleria.GetComponent<Image>().sprite = character.CachacaSprite;
                    break;
                }
            case tipo.Arvore:
                {
                    botaoGaleria.GetComponent<Image>().sprite = character.ArvoreSprite;
                    break;
                }
            case tipo.CaixaFerramentas:
                {
                    botaoGaleria.GetComponent<Image>().sprite = character.CaixaFerramentasSprite;
                    break;
                }
            case tipo.MaletaMedico:
                {
                    botaoGaleria.GetComponent<Image>().sprite = character.MaletaMedicoSprite;
                    break;
                }
            case tipo.Relogio:
                {
                    botaoGaleria.GetComponent<Image>().sprite = character.RelogioSprite;
                    break;
                }
            case tipo.jornal_1:
                {
                    botaoGaleria.GetComponent<Image>().sprite = character.Jornal_1Sprite;
                    break;
                }






        }
    }
}
