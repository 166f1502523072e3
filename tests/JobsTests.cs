/*
 * Plays Game's scene through xUnit facts, checking the result on the scene's objects, on Time,
 * Cursor and SceneManager, and in the lines the Host logs. Each fact builds a fresh Cena and feeds
 * it one typed line per step through Cena.Jogar. The helpers chain these steps: Jogar plays an
 * empty step and then each given line in order. ComCamera puts the steps that pick up the camera
 * and close its dialogue in front of the given lines. FotoDe reads an object's gallery sprite, and
 * Tocou looks for a sound in the log. Parallel runs are turned off for the assembly, since the
 * facts share static state such as Host.log, Time.timeScale, PauseMenu.GamePaused and
 * SceneManager.loadedScene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds Game's scene afresh and plays it with the words a player types. Turning: x=18 is
/// 90 degrees; the camera to pick up stands ahead, the Maleta at 90, the ghost of the present at 45,
/// the FirstCubo at 135, the Arvore at 180, the end at 225, the past ghost at 315, the Relogio at 270.
/// </summary>
public class JobsTests
{
    /// <summary>
    /// E picks up the camera and opens its two-line dialogue, as
    /// Dialogue_types_lines_waits_for_space_and_closes shows. Each wait=20 lets a line finish
    /// typing before space moves on, and the second space closes the box.
    /// </summary>
    static readonly string[] PegarCamera = { "e", "wait=20", "space", "wait=20", "space" };

    /// <summary>
    /// Plays one empty step before the given lines, so even Jogar() with no lines has run a step;
    /// Hover_text_and_crosshair_colour reads the first hover text straight after it.
    /// </summary>
    static Cena Jogar(params string[] linhas)
    {
        Cena cena = new Cena();
        cena.Jogar("");
        foreach (string linha in linhas)
        {
            cena.Jogar(linha);
        }
        return cena;
    }

    static Cena ComCamera(params string[] linhas) => Jogar(PegarCamera.Concat(linhas).ToArray());

    /// <summary>
    /// Stays null until a photo of that object is taken in the right mode, which several facts
    /// assert.
    /// </summary>
    static Sprite FotoDe(Object objeto) => objeto.botaoGaleria.GetComponent<Image>().sprite;

    /// <summary>
    /// Matches only an exact "som: " line, so it checks the log as it stands after the latest step.
    /// </summary>
    static bool Tocou(string som) => Host.log.Contains("som: " + som);

    [Fact]
    public void Walk_moves_along_the_facing_at_speed_and_height_six()
    {
        // x=18 faces 90 degrees, along +x. Starting at height 9 shows that one walk step sets the
        // height to 6 while moving 1 unit along x.
        Cena cena = Jogar("x=18");
        cena.player.transform.position = new Vector3(0f, 9f, 0f);
        cena.Jogar("w");
        Assert.Equal(1f, cena.player.transform.position.x, 3);
        Assert.Equal(6f, cena.player.transform.position.y);
        Assert.True(cena.movimento.isWalking);
        // An empty step releases w, so isWalking is true only on steps that hold it.
        cena.Jogar("");
        Assert.False(cena.movimento.isWalking);
    }

    [Fact]
    public void Look_turns_body_pitches_camera_clamped_and_zooms_only_raised()
    {
        // y=-40 pitches the camera down to 90 degrees and no further, which is the clamp.
        Cena cena = ComCamera("x=18 y=-40");
        Assert.Equal(90f, cena.player.transform.eulerAngles.y, 3);
        Assert.Equal(90f, cena.mainCamera.transform.localRotation.eulerAngles.x);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // While the camera is lowered, scrolling leaves the field of view at 60.
        cena.Jogar("scroll=1");
        Assert.Equal(60f, cena.cam.fieldOfView);
        cena.Jogar("rdown");
        cena.Jogar("scroll=1");
        Assert.Equal(55f, cena.cam.fieldOfView);
        // Ten more notches raised would go from 55 down to 5, but the field of view stops at 25.
        // After lowering, it is back to 60 only once a further step has run.
        cena.Jogar("scroll=1 repeat=10");
        Assert.Equal(25f, cena.cam.fieldOfView);
        cena.Jogar("rup");
        cena.Jogar("");
        Assert.Equal(60f, cena.cam.fieldOfView);
    }

    [Fact]
    public void Pick_up_the_camera_with_E()
    {
        // The camera stands straight ahead at the start, so E with no turning picks it up and
        // opens its description and dialogue.
        Cena cena = Jogar("e");
        Assert.True(cena.photo.HaveCamera);
        Assert.True(cena.cameraFotografica.habilitarDesc);
        Assert.Equal(cena.cameraFotografica.descricao, cena.texto.text);
        Assert.False(cena.cameraFotografica.gameObject.activeSelf);
        Assert.True(cena.dialogoUI.dialogo);
    }

    [Fact]
    public void Raise_and_lower_the_camera()
    {
        Cena cena = ComCamera("rdown");
        Assert.True(cena.animator.GetBool("Scoped"));
        Assert.True(cena.photo.onCamera);
        Assert.False(cena.prop.activeSelf);
        Assert.True(cena.filme.activeSelf);
        cena.Jogar("rup");
        cena.Jogar("");
        Assert.False(cena.animator.GetBool("Scoped"));
        Assert.False(cena.photo.onCamera);
        Assert.True(cena.prop.activeSelf);
        Assert.False(cena.filme.activeSelf);
    }

    [Fact]
    public void Camera_modes_set_layers_overlay_and_sounds()
    {
        // Builds the expected mask by adding one bit per named layer. This equals the bitwise OR
        // only while the names are distinct.
        int Mascara(params string[] camadas) => camadas.Sum(c => 1 << LayerMask.NameToLayer(c));
        Cena cena = ComCamera("rdown");
        Assert.Equal(Mascara("Default", "cubo", "AllCam"), cena.cam.cullingMask);
        // The mode sound is logged on the key's own step. The sepia overlay, the layers and the
        // sepia sound come one step later.
        cena.Jogar("2");
        Assert.True(Tocou("MudancaModoPassado"));
        cena.Jogar("");
        Assert.Equal(Mascara("Sepia", "AllCam"), cena.cam.cullingMask);
        Assert.True(cena.sepia.activeSelf);
        Assert.True(Tocou("SomSepia"));
        // Pressing 2 again while already in mode 2 logs nothing at all.
        cena.Jogar("2");
        Assert.Empty(Host.log);
        cena.Jogar("1");
        Assert.True(Tocou("MudancaModoEspectral"));
        cena.Jogar("rup");
        cena.Jogar("");
        Assert.Equal(Mascara("Default"), cena.cam.cullingMask);
        Assert.False(cena.sepia.activeSelf);
    }

    [Fact]
    public void Flash_restarts_on_a_raised_click_and_falls()
    {
        // A click with the camera raised plays the shutter sound. One step later the flash reads
        // 0.9, and after 40 more steps it has fallen to -2.
        Cena cena = ComCamera("rdown", "click");
        Assert.True(Tocou("Camera"));
        cena.Jogar("");
        Assert.Equal(0.9f, cena.flash.intensity, 3);
        cena.Jogar("wait=40");
        Assert.Equal(-2f, cena.flash.intensity);
    }

    [Fact]
    public void Take_a_photo_fills_the_gallery_button_and_the_newspaper()
    {
        Cena cena = ComCamera("x=18", "rdown");
        // Calling CaptureScreenshot directly sets MaletaSprite but leaves the gallery button
        // empty. Only the click replaces the sprite with a new one, fills the button and puts the
        // screenshot on the newspaper's first button.
        cena.photo.CaptureScreenshot();
        cena.Jogar("");
        Sprite pedida = cena.photo.MaletaSprite;
        Assert.NotNull(pedida);
        Assert.Null(FotoDe(cena.maleta));
        cena.Jogar("click");
        Assert.Equal(1920, cena.photo.renderTexture.width);
        Assert.Equal(1080, cena.photo.renderTexture.height);
        Assert.NotSame(pedida, cena.photo.MaletaSprite);
        Assert.Same(cena.photo.MaletaSprite, FotoDe(cena.maleta));
        Assert.Same(cena.photo.screenShot, cena.jornais.botao_1.GetComponent<RawImage>().texture);
        // 90 - 45 = 45 degrees faces the ghost of the present. After three steps forward, a click
        // there must log no NullReferenceException.
        cena.Jogar("x=-9");
        cena.Jogar("w repeat=3");
        cena.Jogar("click");
        Assert.DoesNotContain(Host.log, linha => linha.StartsWith("NullReferenceException"));
    }

    [Fact]
    public void Reveal_the_past_in_mode_two()
    {
        // x=36 faces 180, the Arvore. A mode-2 click moves it to layer 0, turns reveal false and
        // files its sprite in the gallery.
        Cena cena = ComCamera("x=36", "rdown", "2", "click");
        Assert.Equal(0, cena.arvore.gameObject.layer);
        Assert.False(cena.arvore.reveal);
        Assert.NotNull(FotoDe(cena.arvore));
        Assert.Same(cena.photo.ArvoreSprite, FotoDe(cena.arvore));
    }

    [Fact]
    public void Hover_text_and_crosshair_colour()
    {
        Cena cena = Jogar();
        Assert.Equal("Pegar a câmera [E]", cena.texto.text);
        Assert.Equal(new Color32(255, 255, 255, 100), cena.mira.color);
        // Facing the Maleta turns the crosshair green at alpha 100. It stays green after the
        // object's AppearText is destroyed.
        cena.Jogar("x=18");
        Assert.Equal(new Color32(0, 255, 0, 100), cena.mira.color);
        Object.Destroy(cena.maleta.GetComponent<AppearText>());
        cena.Jogar("");
        Assert.Equal(new Color32(0, 255, 0, 100), cena.mira.color);
    }

    [Fact]
    public void Ghost_of_the_present_talks_on_E()
    {
        // x=9 is 45 degrees, the ghost of the present. E talks to it only with the camera raised.
        Cena cena = ComCamera("x=9", "rdown", "e");
        Assert.True(cena.dialogoFantasmas.dialogo);
        Assert.True(Tocou("FantasmaPresente"));
    }

    [Fact]
    public void Dialogue_types_lines_waits_for_space_and_closes()
    {
        Cena cena = Jogar("e");
        string linha = "Uma câmera velha... ainda funciona.";
        Assert.True(cena.caixa.activeSelf);
        // One step types only the start of the line. Twenty steps complete it and enable the space
        // prompt, which hides again once space is pressed.
        Assert.StartsWith(cena.label.text, linha);
        Assert.True(cena.label.text.Length < linha.Length);
        Assert.False(cena.espaco.enabled);
        cena.Jogar("wait=20");
        Assert.Equal(linha, cena.label.text);
        Assert.True(cena.espaco.enabled);
        cena.Jogar("space");
        Assert.False(cena.espaco.enabled);
        cena.Jogar("wait=20");
        cena.Jogar("space");
        Assert.False(cena.caixa.activeSelf);
        Assert.Equal("", cena.label.text);
        Assert.False(cena.dialogoUI.dialogo);
    }

    [Fact]
    public void Gallery_opens_and_closes_on_tab()
    {
        Cena cena = Jogar("tab");
        Assert.True(cena.galeria.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Tocou("AbrirGaleria"));
        cena.Jogar("tab");
        Assert.False(cena.galeria.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Gallery_pages_slide()
    {
        // Each page sits 1920 further left: Pagina n at -(n - 1) * 1920, so Pagina3 gives -3840.
        Cena cena = Jogar("tab", "ui=Pagina3");
        Assert.Equal(-3840f, cena.paginas.transform.localPosition.x);
        Assert.True(Tocou("BotoesGaleria"));
        cena.Jogar("ui=Pagina2");
        Assert.Equal(-1920f, cena.paginas.transform.localPosition.x);
        cena.Jogar("ui=Pagina1");
        Assert.Equal(0f, cena.paginas.transform.localPosition.x);
    }

    [Fact]
    public void Newspaper_entry_shows_only_once_filled()
    {
        // The Sacola entry is blank until the Maleta at 90 degrees is photographed. Esc closes the
        // open gallery rather than pausing, as the escape fact shows.
        Cena cena = ComCamera("tab", "ui=Sacola");
        Assert.Equal("", cena.nome.text);
        cena.Jogar("esc");
        cena.Jogar("x=18");
        cena.Jogar("rdown");
        cena.Jogar("click");
        cena.Jogar("rup");
        cena.Jogar("tab");
        cena.Jogar("ui=Sacola");
        Assert.Equal("Sacola", cena.nome.text);
        Assert.Equal("Uma sacola esquecida no banco.", cena.descricao.text);
        Assert.Same(cena.photo.screenShot, cena.jornais.Foto.texture);
    }

    [Fact]
    public void Pause_menu_pauses_resumes_and_exits()
    {
        // Pausing stops the walk and frees the cursor. Exit loads "Menu", sets timeScale back to 1
        // and clears GamePaused.
        Cena cena = Jogar("w", "esc");
        Assert.True(cena.pausa.activeSelf);
        Assert.True(PauseMenu.GamePaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(cena.movimento.isWalking);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        cena.Jogar("ui=Resume");
        Assert.False(cena.pausa.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        cena.Jogar("esc");
        cena.Jogar("ui=Exit");
        Assert.Equal("Menu", SceneManager.loadedScene);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(PauseMenu.GamePaused);
    }

    [Fact]
    public void Door_falls_to_E_after_the_cube_is_revealed_and_opens_for_the_past_ghost()
    {
        // x=27 faces 135, the FirstCubo. The mode-2 reveal makes it InteractObjectPlus, and E then
        // removes porta1. Turning x=-36 (135 - 180 = -45, that is 315) faces the past ghost, whose
        // E hides porta2.
        Cena cena = ComCamera("x=27", "rdown", "2", "click", "e");
        Assert.Equal("InteractObjectPlus", cena.firstCubo.tag);
        Assert.True(cena.porta1 == null);
        cena.Jogar("x=-36");
        cena.Jogar("e");
        Assert.False(cena.porta2.activeSelf);
    }

    [Fact]
    public void End_screen_on_entering_its_trigger()
    {
        // x=-27 faces 225, the end, and thirteen walk steps reach its trigger. That stops time and
        // sets GamePaused, and Sair sets Host.quit and logs "Adeus!".
        Cena cena = Jogar("x=-27", "w repeat=13");
        Assert.True(cena.final.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(PauseMenu.GamePaused);
        cena.Jogar("ui=Sair");
        Assert.True(Host.quit);
        Assert.Contains("Adeus!", Host.log);
    }

    [Fact]
    public void Look_logger_logs_an_InteractObject()
    {
        // Looking at the Maleta at 90 degrees logs the line "tua mae".
        Jogar("x=18");
        Assert.Contains("tua mae", Host.log);
    }

    [Fact]
    public void Sounds_play_by_name()
    {
        Cena cena = Jogar();
        cena.audio.GetComponent<AudioControl>().Play("Camera");
        Assert.True(Tocou("Camera"));
        Assert.True(cena.audio.GetComponent<AudioControl>().sons.Single(s => s.name == "Camera").isPlaying);
    }

    [Fact]
    public void Camera_mode_shows_ghost_colliders_and_hover_text_by_layer()
    {
        // With the camera raised, the present ghost's collider is on only in mode 1 and the past
        // ghost's only in mode 2. Each change lands a step after the key.
        Collider Colisor(Fastasma_Script fantasma) => fantasma.GetComponent<Collider>();
        Cena cena = ComCamera("x=9");
        Assert.False(Colisor(cena.fantasmaPresente).enabled);
        cena.Jogar("rdown");
        cena.Jogar("");
        Assert.True(Colisor(cena.fantasmaPresente).enabled);
        Assert.False(Colisor(cena.fantasmaPassado).enabled);
        Assert.Equal("Falar [E]", cena.texto.text);
        cena.Jogar("2");
        cena.Jogar("");
        Assert.False(Colisor(cena.fantasmaPresente).enabled);
        Assert.True(Colisor(cena.fantasmaPassado).enabled);
        Assert.Equal("", cena.texto.text);
        // From 45, x=-27 turns to 270, the Relogio, whose hover text shows in mode 2 and goes
        // blank in mode 1. x=36 then reaches 450, that is 90, the Maleta, which shows its text
        // only once the camera is lowered.
        cena.Jogar("x=-27");
        Assert.Equal("Um relógio parado", cena.texto.text);
        cena.Jogar("1");
        cena.Jogar("");
        Assert.Equal("", cena.texto.text);
        cena.Jogar("x=36");
        Assert.Equal("", cena.texto.text);
        cena.Jogar("rup");
        cena.Jogar("");
        Assert.Equal("Uma maleta de couro", cena.texto.text);
    }

    [Fact]
    public void Photo_and_reveal_fire_only_raised_in_their_own_mode()
    {
        // A mode-2 click on the Maleta takes no photo. At the Relogio (90 - 180 = 270), a mode-1
        // click takes none either. At the Arvore (180), a mode-1 click and a lowered click both
        // leave reveal true.
        Cena cena = ComCamera("x=18", "rdown", "2", "click");
        Assert.Null(FotoDe(cena.maleta));
        cena.Jogar("x=-36");
        cena.Jogar("1");
        cena.Jogar("click");
        Assert.Null(FotoDe(cena.relogio));
        cena.Jogar("x=-18");
        cena.Jogar("click");
        Assert.True(cena.arvore.reveal);
        cena.Jogar("2");
        cena.Jogar("rup");
        cena.Jogar("click");
        Assert.True(cena.arvore.reveal);
    }

    [Fact]
    public void Escape_belongs_to_the_open_gallery_and_tab_waits_while_paused()
    {
        // Esc while the gallery is open closes it without pausing. Tab while paused opens no
        // gallery and leaves PauseInventory false.
        Cena cena = Jogar("tab", "esc");
        Assert.False(cena.galeria.activeSelf);
        Assert.False(cena.pausa.activeSelf);
        cena.Jogar("esc");
        Assert.True(cena.pausa.activeSelf);
        cena.Jogar("tab");
        Assert.False(cena.galeria.activeSelf);
        Assert.False(InventoryMenu.PauseInventory);
    }

    [Fact]
    public void Door_stays_until_its_cube_is_on_layer_zero()
    {
        // E at the FirstCubo before any reveal leaves porta1 standing and the tag unchanged.
        Cena cena = ComCamera("x=27", "e");
        Assert.True(cena.porta1.activeSelf);
        Assert.NotEqual("InteractObjectPlus", cena.firstCubo.tag);
    }

    [Fact]
    public void Typewriter_sound_plays_once_a_line_and_an_unknown_sound_plays_nothing()
    {
        // The typing sound is logged once when a line starts, not while it types, and again when
        // space starts the next line. An unknown sound name logs nothing.
        Cena cena = Jogar("e");
        Assert.Single(Host.log, "som: Dialogo");
        cena.Jogar("wait=20");
        Assert.Empty(Host.log);
        cena.Jogar("space");
        Assert.Single(Host.log, "som: Dialogo");
        cena.Jogar("");
        cena.audio.GetComponent<AudioControl>().Play("Nada");
        Assert.Empty(Host.log);
    }

    [Fact]
    public void Walking_and_looking_stop_while_a_dialogue_is_open()
    {
        // While the camera's dialogue is open, w and x=18 neither move nor turn the player. After
        // it closes, x=9 turns to 45 as usual.
        Cena cena = Jogar("e", "", "w x=18");
        Assert.Equal(0f, cena.player.transform.position.x);
        Assert.Equal(0f, cena.player.transform.eulerAngles.y);
        cena.Jogar("wait=20");
        cena.Jogar("space");
        cena.Jogar("wait=20");
        cena.Jogar("space");
        cena.Jogar("x=9");
        Assert.Equal(45f, cena.player.transform.eulerAngles.y, 3);
        cena.Jogar("rdown");
        cena.Jogar("e");
        cena.Jogar("");
        // The ghost's dialogue blocks turning and walking in the same way. Its lines finish within
        // ten steps, and once the box closes and a step has run, w walks again.
        cena.Jogar("x=18 d");
        Assert.Equal(45f, cena.player.transform.eulerAngles.y, 3);
        Assert.False(cena.movimento.isWalking);
        cena.Jogar("wait=10");
        cena.Jogar("space");
        cena.Jogar("wait=10");
        cena.Jogar("space");
        cena.Jogar("");
        cena.Jogar("w");
        Assert.True(cena.movimento.isWalking);
    }
}
