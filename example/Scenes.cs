using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes the scripts expect, as Unity loads them from the build list: 0 main menu,
/// 1 loading, 2 game. Only what the scripts look up or a user clicks is here, and no art.
/// </summary>
public static partial class Scenes
{
    public static AudioMixer Mixer { get; private set; }

    public static void Register()
    {
        Mixer = new AudioMixer { name = "Mixer" };
        Settings.Display(
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 });
        Engine.AddScene(0, MainMenu);
        Engine.AddScene(1, Loading);
        Engine.AddScene(2, Game);
    }

    static void MainMenu()
    {
        Make("GameManager").tag = "GameManager";
        var options = Options();

        var canvas = Make("CanvasMenu");
        var menu = canvas.AddComponent<MenuPrincipal>();
        menu.canvasOpciones = options;
        menu.verificarSalir = QuitDialog(false);
        menu.canvasCreditos = Make("CanvasCreditos");
        Make("TextoCreditos", menu.canvasCreditos).AddComponent<Text>().text = "Creditos";
        menu.canvasCreditos.SetActive(false);
        Button("Jugar", canvas, menu.cargarPartida);
        Button("Opciones", canvas, menu.opcionesDelJuego);
        Button("Creditos", canvas, menu.activarCanvas);
        Button("Salir", canvas, menu.salirRecordar);

        Make("MenuManager").AddComponent<MemuPrincipalManager>().canvasOpciones = options;
    }

    static void Loading()
    {
        var canvas = Make("CanvasCarga");
        Make("Cargador").AddComponent<CargarScena>().slider = Make("Carga", canvas).AddComponent<Slider>();
    }

    // The quit dialog: in the game its "no" goes back to the paused game.
    static GameObject QuitDialog(bool inGame)
    {
        var dialog = Make("CanvasSalir");
        var menu = dialog.AddComponent<MenuPrincipal>();
        Button("Si", dialog, menu.salirEscritorio);
        Button("No", dialog, inGame ? menu.volverTime0 : menu.volver);
        return Engine.Prefab(dialog);
    }

    static GameObject Options()
    {
        var canvas = Make("CanvasOpciones");
        var op = canvas.AddComponent<CanvasOp>();
        op.panelVsync = Toggle("VSync", canvas, false, op.VSyncActive).gameObject;
        op.panelFullScream = Toggle("PantallaCompleta", canvas, Screen.fullScreen, op.setFullScream).gameObject;
        op.panelLookfps = Toggle("VerFps", canvas, false, op.VerFps).gameObject;
        op.limiteFpsToggle = Dropdown("LimiteFps", canvas, 0, op.FpsLimite, "200", "30", "60", "100");
        op.fpsdown = op.limiteFpsToggle.gameObject;
        op.resolutionDropdown = Dropdown("Resolucion", canvas, 0, op.resolution);
        op.graficoToggle = Dropdown("Graficos", canvas, QualitySettings.GetQualityLevel(), op.graficos, QualitySettings.names);
        op.audioMaster = Slider("VolumenMaster", canvas, op.sliderMaster);
        op.audioMusica = Slider("VolumenMusica", canvas, op.sliderMusica);
        op.audioEfectosFx = Slider("VolumenFx", canvas, op.sliderFx);
        op.mixerManager = Mixer;
        op.frameRatePanel = FpsPanel();
        Button("Guardar", canvas, op.SaveOps);
        Button("Cargar", canvas, op.LoadOps);
        Button("VolverOpciones", canvas, op.volverOpciones);
        return Engine.Prefab(canvas);
    }

    static GameObject FpsPanel()
    {
        var panel = Make("PanelFps");
        var text = Make("TextoFps", Make("Fondo", panel)).AddComponent<Text>();
        panel.AddComponent<NoDestruir>().fpsText_Text = text;
        return Engine.Prefab(panel);
    }

    static GameObject Make(string name, GameObject parent = null, Vector3 local = default)
    {
        var go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        go.transform.localPosition = local;
        go.transform.localEulerAngles = Vector3.zero;
        return go;
    }

    static void Button(string name, GameObject parent, UnityAction call) =>
        UnityEventTools.AddPersistentListener(Make(name, parent).AddComponent<Button>().onClick, call);

    static Toggle Toggle(string name, GameObject parent, bool on, UnityAction<bool> call)
    {
        var toggle = Make(name, parent).AddComponent<Toggle>();
        toggle.isOn = on;
        UnityEventTools.AddPersistentListener(toggle.onValueChanged, call);
        return toggle;
    }

    static Dropdown Dropdown(string name, GameObject parent, int value, UnityAction<int> call, params string[] entries)
    {
        var dropdown = Make(name, parent).AddComponent<Dropdown>();
        dropdown.AddOptions(new System.Collections.Generic.List<string>(entries));
        dropdown.value = value;
        UnityEventTools.AddPersistentListener(dropdown.onValueChanged, call);
        return dropdown;
    }

    static Slider Slider(string name, GameObject parent, UnityAction<float> call)
    {
        var slider = Make(name, parent).AddComponent<Slider>();
        slider.value = 1;
        UnityEventTools.AddPersistentListener(slider.onValueChanged, call);
        return slider;
    }
}
