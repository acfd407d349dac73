/*
 * Drives an options menu. On wake it fills the resolution dropdown from the screen's supported
 * modes, restores saved settings through SaveOpciones, and locks the frame-rate dropdown while
 * vertical sync is on. Its public methods are handlers that each apply one setting to Screen,
 * QualitySettings, Application or the audio mixer. LoadOps calls them in turn with saved values,
 * then mirrors each value back onto its UI control. SaveOps hands the component to SaveOpciones,
 * which reads the current control values, so what gets saved is what the controls show, not what
 * the engine reports.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class CanvasOp : MonoBehaviour
{
    public bool fpsLookUi;

    public int avgFrameRate;
    public Text VsText;
    public Text FullScreamText;

    /// <summary>
    /// Filled once in Awake and never cleared, so it holds one string per supported resolution, in
    /// the same order as resolutions.
    /// </summary>
    List<string> options = new List<string>();
    /// <summary>
    /// Index into resolutions of the mode matching the current screen width and height; stays 0 if
    /// no mode matches.
    /// </summary>
    private int currentResolutionIndex = 0;
    public GameObject fpsText;

    Text fpsText_Text;

    Resolution[] resolutions;
    int[] frameRate;

    public Dropdown resolutionDropdown;

    public GameObject canvasOp;

    bool fpsLookActive;

    public GameObject graficoPanel;
    public Dropdown graficoToggle;

    public GameObject fpsdown;

    Dropdown fpsdownset;

    public GameObject panelFps;
    public Dropdown limiteFpsToggle;


    public GameObject panelVsync;
    public Toggle vSyncToggle;


    public GameObject panelLookfps;
    public Toggle lookfpsToggle;


    public GameObject panelFullScream;
    public Toggle fullScreamToggle;
    
    public AudioMixer mixerManager;
    public Slider audioMaster;
    public Slider audioMusica;
    public Slider audioEfectosFx;

    public GameObject frameRatePanel;

    


    private void Awake()
    {
        fullScreamToggle = panelFullScream.GetComponent<Toggle>();
        lookfpsToggle =  panelLookfps.GetComponent<Toggle>();
        vSyncToggle = panelVsync.GetComponent<Toggle>();
        fpsdownset = fpsdown.GetComponent<Dropdown>();
        
        // Reads the Text on the first child of the first child of the frame-rate panel; a panel
        // with fewer children throws here.
        fpsText_Text = frameRatePanel.transform.GetChild(0).
            transform.GetChild(0).GetComponent<Text>();
        
        // Each entry becomes one dropdown option in the same order, so a dropdown value is also an
        // index into resolutions, which resolution() relies on.
        resolutions = Screen.resolutions;

        resolutionDropdown.ClearOptions();


        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + "x" + resolutions[i].height;
            options.Add(option);

            // Both width and height must match. If several modes share that size, for example at
            // different refresh rates, the last one wins because the loop keeps overwriting the
            // index.
            if (resolutions[i].width == Screen.currentResolution.width)
            {
                if (resolutions[i].height == Screen.currentResolution.height)
                {
                    currentResolutionIndex = i;
                }
            }

        }
        
        resolutionDropdown.ClearOptions();
        resolutionDropdown.AddOptions(options);
        resolutionDropdown.value = currentResolutionIndex;
        resolutionDropdown.RefreshShownValue();
        // The vSync toggle is set here even though LoadOps sets it again. With no save file both
        // steps are skipped and the toggle keeps its scene value, which the check below then uses.
        var data = SaveOpciones.LoadAjustes();
        if (data != null)
        {
            vSyncToggle.isOn = data.vSyncActive;
        }
        LoadOps();
        
        // Matches what VSyncActive does: the frame-rate dropdown can only be changed while vSync
        // is off.
        if (vSyncToggle.isOn)
        {
            fpsdownset.interactable = false;
        }
        else
        {
            fpsdownset.interactable = true;
        }
        
    }

    // Start is called before the first frame update
    void Start()
    {

        
    }

    private void FixedUpdate()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Turning vSync on waits for one vertical blank per frame, locks the frame-rate dropdown and
    /// selects its option 2, which FpsLimite maps to 60. Turning it off only unlocks the dropdown
    /// and leaves the last limit as it was.
    /// </summary>
    public void VSyncActive(bool actic)
    {
        if (actic)
        {
            QualitySettings.vSyncCount = 1;
            fpsdownset.interactable = false;
            limiteFpsToggle.value = 2;
            Debug.Log("vSync Activo");
        }
        else
        {
            QualitySettings.vSyncCount = 0;
            fpsdownset.interactable = true;
            Debug.Log("vSync false");
        }
    }


    public void setFullScream(bool ob)
    {
        if (ob)
        {
            Screen.fullScreen = true;
        }
        else if(!ob)
        {
            Screen.fullScreen = false;
        }
    }
    
    /// <summary>
    /// resolutionIndex is a dropdown value used directly as an index into resolutions. A saved
    /// index past the end of the current mode list throws, and the current full-screen state is
    /// kept.
    /// </summary>
    public void resolution(int resolutionIndex)
    {
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }
    
    /// <summary>
    /// Maps dropdown positions to frame-rate caps: 0 gives 200, 1 gives 30, 2 gives 60 and 3 gives
    /// 100. Any other index leaves the target unchanged.
    /// </summary>
    public void FpsLimite(int fpscelect)
    {
        switch (fpscelect)
        {
            case 0:
                Application.targetFrameRate = 200;
                Debug.Log(fpscelect);
                break;
            case 1:
                Application.targetFrameRate = 30;
                Debug.Log(fpscelect);
                break;
            case 2:
                Application.targetFrameRate = 60;
                Debug.Log(fpscelect);
                break;
            case 3:
                Application.targetFrameRate = 100;
                Debug.Log(fpscelect);
                break;
            default:
                break;
        }
    }

    public void VerFps(bool active)
    {
        // A live counter is recognised by the "(Clone)" suffix Unity adds to instantiated copies.
        // The panel is spawned only when none exists and active is true, and destroyed only when
        // one exists and active is false, so repeating a call with the same value does nothing.
        if (!GameObject.Find(frameRatePanel.gameObject.name + "(Clone)"))
        {
            if (active)
            {
                    
                // These references point into frameRatePanel itself, not into the copy that
                // Instantiate creates.
                fpsText = frameRatePanel.transform.GetChild(0).
                    transform.GetChild(0).gameObject;

                fpsText_Text = fpsText.GetComponent<Text>();
                
                Instantiate(frameRatePanel);
            }
                    
        }

        if (GameObject.Find(frameRatePanel.gameObject.name + "(Clone)") && !active)
        {
            Destroy(GameObject.Find(frameRatePanel.gameObject.name + "(Clone)"));
        }
    }

    public void graficos(int value)
    {
        QualitySettings.SetQualityLevel(value);
    }



    public void SaveOps()
    {
        SaveOpciones.SaveOpcionesUi(this);
    }

    public void LoadOps()
    {
        var data = SaveOpciones.LoadAjustes();

        // Needs both a parsed save and the file, so when the file is missing every control keeps
        // its scene value.
        if (data != null && File.Exists(Application.persistentDataPath + "/grafic.fun"))
        {
            // Each setting is applied and then written back to its control. vSync comes last so
            // that, when it is on, it overrides the frame-rate value just restored and selects
            // option 2.
            audioMaster.value = data.sliderAudioMaster;
            sliderMaster(data.sliderAudioMaster);
            
            audioMusica.value = data.sliderAudioMusica;
            sliderMusica(data.sliderAudioMusica);
            
            audioEfectosFx.value = data.sliderAudioFx;
            sliderFx(data.sliderAudioFx);

            FpsLimite(data.frameRate);
            limiteFpsToggle.value = data.frameRate;
            
            resolution(data.resolucion);
            resolutionDropdown.value = data.resolucion;
            
            VerFps(data.fpslook);
            lookfpsToggle.isOn = data.fpslook;
            
            setFullScream(data.fullScreamB);
            fullScreamToggle.isOn = data.fullScreamB;
            
            graficos(data.graficos);
            graficoToggle.value = data.graficos;
            
            VSyncActive(data.vSyncActive);
            vSyncToggle.isOn = data.vSyncActive;
        }
        
    }

    /// <summary>
    /// Closes the options canvas by destroying the object this component is on.
    /// </summary>
    public void volverOpciones()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Converts a linear slider value to decibels: 1 gives 0 dB, 0.1 gives -20 dB and 0.01 gives
    /// -40 dB, while 0 gives negative infinity. The three mixer parameter names must match the
    /// mixer's exposed parameters.
    /// </summary>
    public void sliderFx(float vol)
    {
        mixerManager.SetFloat("VolumeFX", Mathf.Log10(vol) * 20);
    }

    public void sliderMusica(float vol)
    {
        mixerManager.SetFloat("VolumeMusica", Mathf.Log10(vol) * 20);
    }

    public void sliderMaster(float vol)
    {
        mixerManager.SetFloat("VolumeMaster", Mathf.Log10(vol) * 20);
    }
    
}
