/*
 * Runs the player's photo camera. Each frame, Update fades the flash light, and CamMode picks
 * rendering layers for the present view (mode 1) or the sepia past view (mode 2) and switches
 * modes with keys 1 and 2. Update lowers the camera when the right mouse button is released. A
 * left click with the camera up and the ray hitting something takes a photo: this object's Camera
 * renders into a RenderTexture, that goes to GaleriaJornaisScript as screenShot, and a sprite is
 * built for the hit Object's Tipo. Other scripts read onCamera and cameraMode.
 */
using UnityEngine;
using UnityEngine.UI;


public class PhotoThaker : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this, so with several instances the last one awakened is kept.
    /// </summary>
    public static PhotoThaker instance;


    public enum Format { RAW, JPG, PNG, PPM };
    public GameObject hideGameObject;


    //variaveis camera
    public bool HaveCamera;
    public Light LightMen;
    bool isFlash;
    public float ActualFlashPresset;
    public float TimeFlashPresset;
    public float ActualFlash;
    public bool onCamera;
    public bool PlayCamera;


    //variaveis raycast
    [SerializeField] private LayerMask layerMaskInteract;
    [SerializeField] private Image crosshair;
    /// <summary>
    /// TimeFlash counts down by frame time and is clamped at -1, and a shot resets it to
    /// TimeFlashPresset. The light intensity is ActualFlashPresset times TimeFlash. For example,
    /// with a preset of 2 and a TimeFlashPresset of 0.5, the intensity is 1 at the shot, 0 half a
    /// second later and -2 once clamped.
    /// </summary>
    public float TimeFlash = 400;
    public Camera Camera;
    private bool isCrosshairActive;
    public GameObject PhotoProp;
    public GameObject Sepia;
    public GameObject filme;
    public GameObject FantasminhaCamarada;


    public Animator animatorCamera;
    public GameObject Player;


    public GaleriaJornaisScript galeriaJornais;


    public Object objects;
    /// <summary>
    /// 1 is the present view and 2 is the sepia past view; Start sets 1, and keys 1 and 2 change
    /// it.
    /// </summary>
    public int cameraMode;
    public string folder;
    /// <summary>
    /// The capture size is used only when renderTexture is still null at the first capture.
    /// </summary>
    int captureWidth = 1920;
    int captureHeight = 1080;
    public bool optimizeForManyScreenshots = true;
    public Format format = Format.PNG;
    private Rect rect;

    //galeria
    public RenderTexture renderTexture;
    public RenderTexture Maleta;
    public RenderTexture Foto;

    public Sprite MaletaSprite;
    public Sprite FotoSprite;
    public Sprite CachacaSprite;
    public Sprite ArvoreSprite;
    public Sprite CaixaFerramentasSprite;
    public Sprite MaletaMedicoSprite;
    public Sprite RelogioSprite;
    public Sprite Jornal_1Sprite;

    public Texture2D screenShot;
    bool captureScreenshot = false;
    bool captureVideo = false;

    //audios
    public GameObject audioControl;

    dialogScript D_Script;

    /// <summary>
    /// A one-shot latch: mode 2's mask, overlay and sound are applied once per entry into mode 2,
    /// and the latch is set again in mode 1 or with the camera down.
    /// </summary>
    bool sepia;
    bool sepia1;

    public AudioSource sepiaEfeito;

    public void Awake()
    {
        instance = this;

    }

    // Start is called before the first frame update
    void Start()
    {
        cameraMode = 1;
        D_Script = Player.GetComponent<dialogScript>();
    }
    public void CaptureScreenshot()
    {
        captureScreenshot = true;
    }

    void CamMode()
    {
        if (onCamera == true)
        {
            if (cameraMode == 1)
            {
                // Each layer adds one bit to the mask. If a named layer does not exist,
                // NameToLayer returns -1, and 1 << -1 in C# sets bit 31.
                Camera.cullingMask = 1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("cubo") | 1 << LayerMask.NameToLayer("AllCam");
                sepia = true;
                sepiaEfeito.Stop();
            }
            if (cameraMode == 2)
            {
                // Switching from 1 to 2 with the camera up, in the frame of the key press the
                // mode-1 mask still applies and the return below skips hiding the overlay. On the
                // next frame this block sets the sepia mask, shows the overlay, plays the sound
                // and clears the latch, and later frames skip it.
                if (sepia == true)
                {
                    Camera.cullingMask = 1 << LayerMask.NameToLayer("Sepia") | 1 << LayerMask.NameToLayer("AllCam");
                    Sepia.SetActive(true);
                    sepiaEfeito.Play();
                    sepia = false;
                }
            }
           
            filme.SetActive(true);
        }
        else
        {
            // With the camera down only Default is drawn, the film overlay and sepia sound stop,
            // and the latch is set again; the check at the end hides the Sepia overlay.
            Camera.cullingMask = 1 << LayerMask.NameToLayer("Default");
            filme.SetActive(false);
            sepiaEfeito.Stop();
            sepia = true;
        }

        //modo de camera 
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // The sound plays only on a real change and only with the camera owned, but the mode
            // changes even without the camera.
            if (cameraMode != 1 && HaveCamera)
            {
                FindObjectOfType<AudioControl>().Play("MudancaModoEspectral");
            }
            cameraMode = 1;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            if (cameraMode != 2 && HaveCamera)
            {
                FindObjectOfType<AudioControl>().Play("MudancaModoPassado");
            }
            cameraMode = 2;
            // The return skips the overlay check for this frame only; the next frame runs it
            // again.
            return;
        }
        // The Sepia overlay stays visible only while the camera is up in mode 2.
        if (onCamera == false || cameraMode != 2)
        {
            Sepia.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Time.deltaTime is 0 while Time.timeScale is 0, so the flash stops fading while a menu is
        // open.
        TimeFlash -= Time.deltaTime;
        if (TimeFlash < -1)
        {
            TimeFlash = -1;
        }
        ActualFlash = ActualFlashPresset * TimeFlash;
        CamMode();

       
        if (HaveCamera == true)
        {
            if (onCamera == false)
            {
                PhotoProp.SetActive(true);
            }
          
        }

        if (HaveCamera == true)
        {
            LightMen.intensity = ActualFlash;
            // onCamera is set true by CameraPropScript.OnCamera; here it is only cleared when the
            // right button is released.
            if (Input.GetMouseButtonUp(1))
            {
                animatorCamera.SetBool("Scoped", false);
                onCamera = false;
                PhotoProp.SetActive(true);
            }
            // The flash and the shutter sound run on any click with the camera up, even if the ray
            // below misses and no photo is taken.
            if (Input.GetMouseButtonDown(0))
            {
                if (onCamera == true)
                {
                    ActualFlash = ActualFlashPresset;
                    TimeFlash = TimeFlashPresset;
                }
                if (onCamera == true)
                {
                    FindObjectOfType<AudioControl>().Play("Camera");
                }
            }
        }
        Ray ray;

        RaycastHit hitInfo;
        // The ray uses Camera.main through the mouse and is limited to 5 units. The capture below
        // renders the Camera on this GameObject, which need not be the Camera field used for
        // culling masks.
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hitInfo, 5f))
        {
         
            // |= latches a click made with the camera up, or a CaptureScreenshot call, until the
            // camera is up and the ray hits.
            captureScreenshot |= Input.GetMouseButtonDown(0) && onCamera;
            if (captureScreenshot && onCamera == true || captureVideo == true)
            {
                captureScreenshot = false;

                // hideGameObject is hidden only while the photo renders, so it does not appear in
                // the picture.
                if (hideGameObject != null)
                {
                    hideGameObject.SetActive(false);
                }
                // The buffers are created at the first capture and reused afterwards; the
                // RenderTexture has a 24-bit depth buffer.
                if (renderTexture == null)
                {
                    rect = new Rect(0, 0, captureWidth, captureHeight);
                    renderTexture = new RenderTexture(captureWidth, captureHeight, 24);
                    screenShot = new Texture2D(captureWidth, captureHeight, TextureFormat.RGB24, false);
                }

                Camera camera = GetComponent<Camera>();
                // The camera renders into renderTexture, and making it active lets ReadPixels copy
                // from it. Both settings are reset to null afterwards so the camera draws to the
                // screen again.
                camera.targetTexture = renderTexture;
                camera.Render();
                RenderTexture.active = renderTexture;
                screenShot.ReadPixels(rect, 0, 0);
                // The gallery gets the capture before the Object check, so any hit produces it,
                // and GaleriaJornaisScript.objectQual decides which button shows it.
                galeriaJornais.alteraImagem(screenShot);
                camera.targetTexture = null;
                RenderTexture.active = null;
                if (hideGameObject != null)
                {
                    hideGameObject.SetActive(true);
                }




                // Only a hit object that carries Object gets a sprite. Its Tipo chooses which sprite
                // is replaced, and trocaFoto later copies that sprite to the gallery button.
                Object objetoFotografado = hitInfo.collider.gameObject.GetComponent<Object>();
                if (objetoFotografado == null)
                {
                    return;
                }
                switch (objetoFotografado.Tipo)
                {
                    case Object.tipo.Maleta:
                        {
                            // Each case builds a new texture through ToTexture2D and a sprite
                            // covering all of it with a centre pivot, replacing the previous
                            // sprite in that field.
                            MaletaSprite = Sprite.Create(ToTexture2D(renderTexture), new Rect(0, 0, renderTexture.width, renderTexture.height), new Vector2(0.5f, 0.5f));
                            break;
                        }
                    case Object.tipo.Foto:
                        {
                            FotoSprite = Sprite.Create(ToTexture2D(renderTexture), new Rect(0, 0, renderTexture.width, renderTexture.height), new Vector2(0.5f, 0.5f));
                            break;
                        }
                    case Object.tipo.Cachaca:
                        {
                            CachacaSprite = Sprite.Create(ToTexture2D(renderTexture), new Rect(0, 0, renderTexture.width, renderTexture.height), new Vector2(0.5f, 0.5f));
                            break;
                        }
                    case Object.tipo.Arvore:
                        {
                            ArvoreSprite = Sprite.Create(ToTexture2D(renderTexture), new Rect(0, 0, renderTexture.width, renderTexture.height), new Vector2(0.5f, 0.5f));
                            break;
                        }
                    case Object.tipo.CaixaFerramentas:
                        {
                            CaixaFerramentasSprite = Sprite.Create(ToTexture2D(renderTexture), new Rect(0, 0, renderTexture.width, renderTexture.height), new Vector2(0.5f, 0.5f));
                            break;
                        }
                    case Object.tipo.MaletaMedico:
                        {
                            MaletaMedicoSprite = Sprite.Create(ToTexture2D(renderTexture), new Rect(0, 0, renderTexture.width, renderTexture.height), new Vector2(0.5f, 0.5f));
                            break;
                        }
                    case Object.tipo.Relogio:
                        {
                            RelogioSprite = Sprite.Create(ToTexture2D(renderTexture), new Rect(0, 0, renderTexture.width, renderTexture.height), new Vector2(0.5f, 0.5f));
                            break;
                        }
                    case Object.tipo.jornal_1:
                        {
                            Jornal_1Sprite = Sprite.Create(ToTexture2D(renderTexture), new Rect(0, 0, renderTexture.width, renderTexture.height), new Vector2(0.5f, 0.5f));
                            break;
                        }
                  


                }



            }
        }



    }

    /// <summary>
    /// Makes rTex active so ReadPixels reads its pixels into a new Texture2D of the same size,
    /// applies it, and restores the previously active RenderTexture. Each call allocates a new
    /// texture.
    /// </summary>
    public Texture2D ToTexture2D(RenderTexture rTex)
    {
        RenderTexture prev = RenderTexture.active;
        RenderTexture.active = rTex;

        Camera.main.Render();
        Texture2D tex = new Texture2D(rTex.width, rTex.height);
        tex.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);
        tex.Apply();
     
    
        RenderTexture.active = prev;
      
        return tex;
    }

    public void PickCamera()
    {
        // With HaveCamera set, Update shows PhotoProp, drives the flash light and plays the mode
        // sounds, and CameraPropScript allows scoping.
        HaveCamera = true;
    }


}
