// The host's part: the game's scene, built in code as the editor would wire it, the player's typed
// input turned into one frame a line, and what the screen shows. No game rule lives here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene in its constructor and keeps a reference to each piece, so that Jogar can
/// drive frames through Host and Tela can read the state back.
/// </summary>
public class Cena
{
    /// <summary>The fixed step of one frame, in seconds.</summary>
    public const float Passo = 0.05f;

    public GameObject player, mainCamera, prop, audio, menus, pausa, galeria, fim, final, sepia, filme, caixa, porta1, porta2;
    public PlayerMoviment movimento;
    public dialogScript dialogos;
    public PhotoThaker photo;
    public PlayerView view;
    public PlayerInteract interact;
    public Camera cam;
    public Light flash;
    public Animator animator;
    public PauseMenu pauseMenu;
    public InventoryMenu inventoryMenu;
    public inventoryDislocation paginas;
    public GaleriaJornaisScript jornais;
    public Text texto, nome, descricao;
    public Image mira, espaco;
    public TMP_Text label;
    public DialogoUIFantasmas dialogoFantasmas;
    public DialogoUI dialogoUI;
    public EfeitoTypewriter typewriter;
    public Object cameraFotografica, maleta, relogio, arvore, firstCubo;
    public Fastasma_Script fantasmaPresente, fantasmaPassado;
    public Interact interactCubo;
    /// <summary>
    /// Filled by Objeto in creation order, which is also the order of Tela's photos column; ghosts
    /// are not added.
    /// </summary>
    public readonly List<Object> objetos = new List<Object>();

    /// <summary>
    /// Looked up by the lowercased word, so E and e both press E; a =value after a key word is
    /// ignored.
    /// </summary>
    static readonly Dictionary<string, KeyCode> Teclas = new Dictionary<string, KeyCode>
    {
        ["e"] = KeyCode.E, ["tab"] = KeyCode.Tab, ["esc"] = KeyCode.Escape, ["space"] = KeyCode.Space,
        ["1"] = KeyCode.Alpha1, ["2"] = KeyCode.Alpha2
    };
    /// <summary>
    /// Each word adds factor times value to its axis, on top of what earlier words set in the same
    /// frame: "w s" leaves Vertical at 1 + -1 = 0, and "x=3 x=2" gives Mouse X 5. Axes are cleared
    /// after each frame, so "w repeat=3" gives Vertical 1 in each of three frames, not 3.
    /// </summary>
    static readonly Dictionary<string, (string, float)> Eixos = new Dictionary<string, (string, float)>
    {
        ["w"] = ("Vertical", 1f), ["s"] = ("Vertical", -1f), ["d"] = ("Horizontal", 1f), ["a"] = ("Horizontal", -1f),
        ["x"] = ("Mouse X", 1f), ["y"] = ("Mouse Y", 1f), ["scroll"] = ("Mouse ScrollWheel", 1f)
    };
    /// <summary>
    /// A name missing from TagManager.asset gives NameToLayer -1, and 1 &lt;&lt; -1 shifts by 31 in
    /// C#, so such a name would be listed whenever the top bit of the mask is set.
    /// </summary>
    static readonly string[] Camadas = { "Default", "TransparentFX", "Ignore Raycast", "Water", "UI", "cubo", "AllCam", "Sepia" };
    /// <summary>
    /// Numbers each distinct sprite by first appearance; it lives as long as this Cena, so a photo
    /// keeps its number across typed lines.
    /// </summary>
    readonly Dictionary<Sprite, int> fotos = new Dictionary<Sprite, int>();

    public Cena()
    {
        // Must come first: every new GameObject adds itself to Host.objects, so without the reset
        // a second Cena would also run the first scene's objects, input and coroutines.
        Host.Reset();
        PauseMenu.GamePaused = false;
        InventoryMenu.PauseInventory = false;
        telaFinal.GamePaused = false;

        audio = new GameObject("Audio");
        // AudioControl.Play finds a source by its object's name, so these strings, which become
        // the child objects' names, are the only names it can play.
        audio.AddComponent<AudioControl>().sons = new[] { "AbrirGaleria", "MudancaModoEspectral", "MudancaModoPassado", "Camera", "BotoesGaleria" }
            .Select(som => Criar(som, audio).AddComponent<AudioSource>()).ToArray();

        // The UI.
        GameObject canvas = new GameObject("Canvas");
        // The menu scripts sit on this active object apart from Pausa and Galeria, because
        // Host.Frame runs Update only on behaviours active in hierarchy, and those panels start
        // inactive.
        menus = Criar("Menus", canvas);
        pauseMenu = menus.AddComponent<PauseMenu>();
        inventoryMenu = menus.AddComponent<InventoryMenu>();
        pausa = Criar("Pausa", canvas, false);
        pauseMenu.pauseMenuUi = pausa;
        // A typed ui=Resume finds this button by its object name, and only while Pausa is active.
        Botao("Resume", pausa, pauseMenu.Resume);
        Botao("Exit", pausa, pauseMenu.ExitGame);
        texto = Criar("TextoInteragir", canvas).AddComponent<Text>();
        mira = Criar("Mira", canvas).AddComponent<Image>();
        sepia = Criar("Sepia", canvas, false);
        filme = Criar("Filme", canvas, false);
        final = Criar("TelaFinal", canvas, false);

        galeria = Criar("Galeria", canvas, false);
        inventoryMenu.InventoryUi = galeria;
        GameObject paginasObjeto = Criar("Paginas", galeria);
        paginas = paginasObjeto.AddComponent<inventoryDislocation>();
        paginas.x2 = -1920f;
        paginas.x3 = -3840f;
        Botao("Pagina1", galeria, paginas.move1);
        Botao("Pagina2", galeria, paginas.move2);
        Botao("Pagina3", galeria, paginas.move3);
        GameObject jornaisObjeto = Criar("Jornais", paginasObjeto);
        jornais = jornaisObjeto.AddComponent<GaleriaJornaisScript>();
        jornais.objectQual = "sacola";
        // These buttons are children of Jornais under Paginas under Galeria, so ui=Sacola and
        // ui=Garrafa reach them only while Galeria is open.
        jornais.botao_1 = Jornal("Sacola", "Uma sacola esquecida no banco.");
        jornais.botao_2 = Jornal("Garrafa", "Uma garrafa de cachaça vazia.");
        jornais.Foto = Criar("Foto", jornaisObjeto).AddComponent<RawImage>();
        nome = jornais.Nome = Criar("Nome", jornaisObjeto).AddComponent<Text>();
        descricao = jornais.Descricao = Criar("Descricao", jornaisObjeto).AddComponent<Text>();

        // The dialogue box: DialogoUIFantasmas first, so that it is the one GetComponent finds for ghosts.
        GameObject dialogo = Criar("Dialogo", canvas);
        dialogoFantasmas = dialogo.AddComponent<DialogoUIFantasmas>();
        dialogoUI = dialogo.AddComponent<DialogoUI>();
        typewriter = dialogo.AddComponent<EfeitoTypewriter>();
        // EfeitoTypewriter's Start takes this source with GetComponent; without it som stays null
        // and the first Run throws at som.Play.
        dialogo.AddComponent<AudioSource>();
        caixa = Criar("CaixaDialogo", dialogo);
        label = Criar("Texto", caixa).AddComponent<TMP_Text>();
        espaco = Criar("Espaco", caixa).AddComponent<Image>();
        espaco.enabled = false;
        // DialogoUI derives from DialogoUIFantasmas, so one loop wires both to the same box, label
        // and prompt image; Inspector.Set reaches their private fields because Host.Fields walks
        // the base classes too.
        foreach (DialogoUIFantasmas caixaDialogo in new[] { dialogoFantasmas, dialogoUI })
        {
            Inspector.Set(caixaDialogo, "caixaDialogo", caixa);
            Inspector.Set(caixaDialogo, "textLabel", label);
            caixaDialogo.espaco = espaco;
        }

        // The player, the camera prop (hidden until the camera is owned) and the main camera.
        player = Criar("Player", null, true, new Vector3(0f, 6f, 0f), 0, "Player");
        CharacterController controller = player.AddComponent<CharacterController>();
        controller.size = new Vector3(1f, 2f, 1f);
        movimento = player.AddComponent<PlayerMoviment>();
        movimento.controller = controller;
        movimento.speed = 20f;
        dialogos = player.AddComponent<dialogScript>();
        dialogos.dialogoUI = dialogo;

        prop = Criar("CameraProp", null, false);
        animator = prop.AddComponent<Animator>();
        // When Scoped turns from false to true, the Animator sends OnCamera to the prop's own
        // object, where CameraPropScript sits; setting it true again while already true sends
        // nothing.
        animator.AddEvent("Scoped", true, "OnCamera");
        CameraPropScript propScript = prop.AddComponent<CameraPropScript>();
        propScript.animator = animator;

        mainCamera = Criar("Main Camera", player, true, Vector3.zero, 0, "MainCamera");
        prop.transform.parent = mainCamera.transform;
        dialogos.playerCam = mainCamera;
        propScript.Player = mainCamera;
        cam = mainCamera.AddComponent<Camera>();
        photo = mainCamera.AddComponent<PhotoThaker>();
        flash = Criar("Flash", mainCamera).AddComponent<Light>();
        photo.LightMen = flash;
        photo.ActualFlashPresset = 2f;
        photo.TimeFlashPresset = 0.5f;
        photo.Camera = cam;
        photo.PhotoProp = prop;
        photo.Sepia = sepia;
        photo.filme = filme;
        photo.animatorCamera = animator;
        photo.Player = player;
        photo.galeriaJornais = jornais;
        photo.audioControl = audio;
        photo.sepiaEfeito = Criar("SomSepia", mainCamera).AddComponent<AudioSource>();
        view = mainCamera.AddComponent<PlayerView>();
        view.PlayerBody = player.transform;
        view.Player = mainCamera;
        interact = mainCamera.AddComponent<PlayerInteract>();
        interact.TextoInteragir = texto;
        interact.Player = mainCamera;
        interact.imagem = mira;
        MyCam myCam = mainCamera.AddComponent<MyCam>();
        // NameToLayer reads ProjectSettings/TagManager.asset the first time it runs, so that file
        // must sit beside the program or the constructor throws here.
        Inspector.Set(myCam, "layerMaskInteract", (LayerMask)(1 << LayerMask.NameToLayer("Default")));
        pauseMenu.Player = player;

        // The world, around the player.
        cameraFotografica = Objeto("CameraFotografica", new Vector3(0f, 6f, 3f), 0, Object.tipo.Foto, "Pegar a câmera [E]");
        cameraFotografica.interact = true;
        cameraFotografica.descricao = "Uma câmera antiga: vê o que os olhos não veem.";
        DialogoObejto falaCamera = Falas("Uma câmera velha... ainda funciona.", "Com ela vejo o que já passou.");
        // The listeners run in the order given: take the camera, hide the world object, then show
        // the lines. Inspector.Set replaces the empty event AddComponent made, so only these run.
        Inspector.Set(cameraFotografica, "onInteract", Evento(photo.PickCamera, () => cameraFotografica.gameObject.SetActive(false),
            () => dialogoUI.MostrarDialogo(falaCamera)));

        maleta = Objeto("Maleta", new Vector3(3f, 6f, 0f), 0, Object.tipo.Maleta, "Uma maleta de couro");
        maleta.takePhotoPresent = true;
        maleta.tag = "InteractObject";
        relogio = Objeto("Relogio", new Vector3(-3f, 6f, 0f), 9, Object.tipo.Relogio, "Um relógio parado");
        relogio.takePhotoPast = true;
        arvore = Objeto("Arvore", new Vector3(0f, 6f, -3f), 9, Object.tipo.Arvore, "Uma árvore que já caiu");
        arvore.reveal = true;

        // A door drops out of Tela's "doors standing" list once its object is deactivated or
        // destroyed.
        porta1 = Criar("Porta1", null, true, new Vector3(-5f, 6f, -5f));
        porta1.AddComponent<Collider>().size = new Vector3(1f, 4f, 1f);
        porta2 = Criar("Porta2", null, true, new Vector3(-7f, 6f, -7f));
        porta2.AddComponent<Collider>().size = new Vector3(1f, 4f, 1f);
        firstCubo = Objeto("FirstCubo", new Vector3(2f, 6f, -2f), 9, Object.tipo.CaixaFerramentas, "Um cubo do passado");
        firstCubo.reveal = true;
        interactCubo = firstCubo.gameObject.AddComponent<Interact>();
        interactCubo.names = "FirstCubo";
        interactCubo.door = porta1;

        fantasmaPresente = Fantasma("FantasmaPresente", new Vector3(5f, 6f, 5f), 7, "Falar [E]");
        fantasmaPresente.presente = true;
        fantasmaPresente.gameObject.AddComponent<AudioSource>();
        DialogoObejto falaFantasma = Falas("Você consegue me ver?", "Encontre o que eu perdi.");
        Inspector.Set(fantasmaPresente, "onInteract", Evento(() => dialogoFantasmas.MostrarDialogo(falaFantasma)));
        fantasmaPassado = Fantasma("FantasmaPassado", new Vector3(-5f, 6f, 5f), 9, "Tocar [E]");
        fantasmaPassado.passado = true;
        // Interact is added to the ghost only for its OpenDoor, aimed at porta2 and called from
        // the ghost's onInteract.
        Interact interactPorta = fantasmaPassado.gameObject.AddComponent<Interact>();
        interactPorta.door = porta2;
        Inspector.Set(fantasmaPassado, "onInteract", Evento(interactPorta.OpenDoor));

        fim = Criar("Fim", null, true, new Vector3(-10f, 6f, -10f));
        Collider gatilho = fim.AddComponent<Collider>();
        gatilho.isTrigger = true;
        // With the player's 1 x 2 x 1 controller at y 6 and this 2 x 4 x 2 box at (-10, 6, -10),
        // they overlap once the player's x and z both lie strictly between -11.5 and -8.5; Frame
        // sends OnTriggerEnter to telaFinal on the first overlapping frame, and again only after
        // the player has left the box.
        gatilho.size = new Vector3(2f, 4f, 2f);
        telaFinal tela = fim.AddComponent<telaFinal>();
        tela.finalTela = final;
        Botao("Sair", final, tela.ExitGame);
    }

    static GameObject Criar(string nome, GameObject pai, bool ativo = true, Vector3 posicao = default, int layer = 0, string tag = "Untagged")
    {
        GameObject objeto = new GameObject(nome) { layer = layer, tag = tag };
        // The parent is set before localPosition, so posicao is an offset from the parent; a null
        // pai makes a root object, whose local position is its world position.
        objeto.transform.parent = pai?.transform;
        objeto.transform.localPosition = posicao;
        objeto.SetActive(ativo);
        return objeto;
    }

    static UnityEvent Evento(params UnityAction[] acoes)
    {
        UnityEvent evento = new UnityEvent();
        foreach (UnityAction acao in acoes)
        {
            evento.AddListener(acao);
        }
        return evento;
    }

    static GameObject Botao(string nome, GameObject pai, UnityAction acao)
    {
        GameObject botao = Criar(nome, pai);
        botao.AddComponent<Button>().onClick.AddListener(acao);
        return botao;
    }

    static DialogoObejto Falas(params string[] linhas)
    {
        DialogoObejto falas = new DialogoObejto();
        Inspector.Set(falas, "dialogo", linhas);
        return falas;
    }

    GameObject Jornal(string nomeJornal, string descricaoJornal)
    {
        // Declared first so the lambda captures the variable and sees the finished button when
        // clicked, not null.
        GameObject botao = null;
        botao = Botao(nomeJornal, jornais.gameObject, () => jornais.onClickButton(botao));
        botao.AddComponent<RawImage>();
        botaoScript dados = botao.AddComponent<botaoScript>();
        dados.nome = nomeJornal;
        dados.descricao = descricaoJornal;
        return botao;
    }

    Object Objeto(string nomeObjeto, Vector3 posicao, int layer, Object.tipo tipo, string textoHover)
    {
        GameObject objeto = Criar(nomeObjeto, null, true, posicao, layer);
        objeto.AddComponent<Collider>();
        Object item = objeto.AddComponent<Object>();
        item.Player = mainCamera;
        item.Tipo = tipo;
        // Each item gets a gallery button under Paginas named after its type, e.g. BotaoMaleta;
        // Tela reports the item's photo from that button's Image sprite.
        GameObject botao = Criar("Botao" + tipo, paginas.gameObject);
        botao.AddComponent<Image>();
        item.botaoGaleria = botao;
        AppearText hover = objeto.AddComponent<AppearText>();
        hover.appearText = true;
        hover.text = textoHover;
        objetos.Add(item);
        return item;
    }

    /// <summary>
    /// Tagged fantasma, with no gallery button and not added to objetos, so ghosts never appear in
    /// Tela's photos.
    /// </summary>
    Fastasma_Script Fantasma(string nomeFantasma, Vector3 posicao, int layer, string textoHover)
    {
        GameObject objeto = Criar(nomeFantasma, null, true, posicao, layer, "fantasma");
        objeto.AddComponent<Collider>();
        Fastasma_Script fantasma = objeto.AddComponent<Fastasma_Script>();
        fantasma.Player = mainCamera;
        fantasma.interact = true;
        AppearText hover = objeto.AddComponent<AppearText>();
        hover.appearText = true;
        hover.text = textoHover;
        return fantasma;
    }

    /// <summary>
    /// Plays one line of typed input: its words are the frame's input, repeat=N plays that frame N
    /// times, wait=N adds N empty frames. Returns what the screen shows afterwards.
    /// </summary>
    public string Jogar(string linha)
    {
        // Cleared so that Tela reports only what this line's frames logged, such as sounds,
        // exceptions and missed clicks.
        Host.log.Clear();
        StringBuilder saida = new StringBuilder();
        List<Action> entrada = new List<Action>();
        int vezes = 1, espera = 0;
        foreach (string palavra in linha.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // At most two parts, so ui=a=b keeps a=b as the button name.
            string[] partes = palavra.Split('=', 2);
            string chave = partes[0].ToLowerInvariant();
            // A word without = counts as value 1, so "w" means Vertical +1; a value that is not a
            // number makes temValor false, and an axis, wait or repeat word then falls through to
            // "unknown word".
            bool temValor = float.TryParse(partes.Length > 1 ? partes[1] : "1", NumberStyles.Float, CultureInfo.InvariantCulture, out float valor);
            if (Teclas.TryGetValue(chave, out KeyCode tecla))
            {
                entrada.Add(() => Input.keysDown.Add(tecla));
            }
            else if (Eixos.TryGetValue(chave, out (string nome, float fator) eixo) && temValor)
            {
                entrada.Add(() => Input.axes[eixo.nome] = Input.GetAxis(eixo.nome) + eixo.fator * valor);
            }
            else if (chave == "click" || chave == "rdown" || chave == "rup")
            {
                entrada.Add(() => (chave == "rup" ? Input.buttonsUp : Input.buttonsDown).Add(chave == "click" ? 0 : 1));
            }
            else if (chave == "ui" && partes.Length > 1)
            {
                // The button is looked up when the frame's input is applied, so a panel opened by
                // an earlier frame of the same line is already searchable.
                entrada.Add(() => Clicar(partes[1]));
            }
            else if ((chave == "wait" || chave == "repeat") && temValor)
            {
                // The last wait or repeat word wins, and the cast truncates: repeat=2.9 plays
                // input for 2 frames, repeat=0 for none.
                espera = chave == "wait" ? (int)valor : espera;
                vezes = chave == "repeat" ? (int)valor : vezes;
            }
            else
            {
                saida.AppendLine("unknown word: " + palavra);
            }
        }
        // Frames played are vezes + espera: "w repeat=3 wait=2" plays 5, with w in the first 3,
        // and an empty line plays one frame with no input. The loop stops early once
        // Application.Quit has set Host.quit.
        for (int i = 0; i < vezes + espera && !Host.quit; i++)
        {
            if (i < vezes)
            {
                // Replayed before every input frame because Host.Frame clears all input when a
                // frame ends.
                entrada.ForEach(acao => acao());
            }
            Host.Frame(Passo);
        }
        return saida.Append(Tela()).ToString();
    }

    static void Clicar(string nomeBotao)
    {
        // Takes the first object in creation order that is active in hierarchy, has this name and
        // carries a Button, so buttons on closed panels are skipped.
        Button botao = Host.objects.Where(o => o.activeInHierarchy && o.name == nomeBotao).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (botao == null)
        {
            Host.log.Add("no button on screen: " + nomeBotao);
            return;
        }
        // Only queued: Host.Frame invokes onClick after Start and before Update, and only if the
        // button is still active and enabled then.
        Input.clicks.Add(botao);
    }

    /// <summary>What the screen shows, short.</summary>
    public string Tela()
    {
        Vector3 angulos = mainCamera.transform.eulerAngles;
        // -1, the default mask with every bit set, prints as all; otherwise each named layer whose
        // bit is set is listed.
        string camadas = cam.cullingMask == -1 ? "all" : string.Join(" ", Camadas.Where(c => (cam.cullingMask & 1 << LayerMask.NameToLayer(c)) != 0));
        GameObject[] paineis = { pausa, galeria, final, sepia, filme, prop };
        StringBuilder tela = new StringBuilder();
        // Yaw is folded into 0 to 360: -90 gives (-90 % 360 + 360) % 360 = 270. Pitch is printed
        // as stored, so it may be negative.
        tela.AppendLine($"pos {player.transform.position} yaw {(angulos.y % 360f + 360f) % 360f:0.#} pitch {angulos.x:0.#} {(movimento.isWalking ? "walking" : "still")}"
            + $" | camera {(photo.HaveCamera ? "owned" : "not owned")} {(photo.onCamera ? "raised" : "lowered")} mode {photo.cameraMode}"
            + $" | layers {camadas} | fov {cam.fieldOfView:0.#} | flash {flash.intensity:0.##}");
        tela.AppendLine($"hover \"{texto.text}\" crosshair {(mira.color.r == 0 ? "green" : "white")} | cursor {Cursor.lockState} | time {Time.timeScale}");
        if (caixa.activeInHierarchy)
        {
            tela.AppendLine($"dialogue \"{label.text}\"{(espaco.enabled ? " [Space]" : "")}");
        }
        // A panel counts as open when active in hierarchy, so the prop is listed only while it,
        // the camera and the player are all active.
        tela.AppendLine("open: " + string.Join(" ", paineis.Where(p => p.activeInHierarchy).Select(p => p.name))
            + " | doors standing: " + string.Join(" ", new[] { porta1, porta2 }.Where(p => p.activeInHierarchy).Select(p => p.name)));
        // One entry per item in objetos: - while its gallery button has no sprite, otherwise #n
        // from Foto.
        tela.AppendLine("photos: " + string.Join(" ", objetos.Select(o => o.Tipo + "=" + Foto(o.botaoGaleria.GetComponent<Image>().sprite)))
            + $" | page x {paginas.transform.localPosition.x} | newspaper: sacola {(jornais.botao_1_tirou ? "photo" : "-")}, garrafa {(jornais.botao_2_tirou ? "photo" : "-")}"
            + $", shown \"{nome.text}\" \"{descricao.text}\"{(jornais.Foto.texture != null ? " with photo" : "")}");
        foreach (string linha in Host.log)
        {
            tela.AppendLine("log: " + linha);
        }
        return tela.ToString();
    }

    string Foto(Sprite sprite)
    {
        if (sprite == null)
        {
            return "-";
        }
        // A new sprite takes the next number: the first seen is #1, the next distinct one #2, and
        // a sprite seen again keeps its number.
        if (!fotos.ContainsKey(sprite))
        {
            fotos[sprite] = fotos.Count + 1;
        }
        return "#" + fotos[sprite];
    }
}
