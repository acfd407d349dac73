/*
 * Checks the options canvas opened from the main menu: saving settings to grafic.fun and applying
 * them on the next load, the FPS panel, the vsync lock on the frame cap, the cap per dropdown
 * entry, volumes in decibels, and a malformed save. Controls are set through Play.Click with the
 * value they should take, and volumes are read back from the shared mixer.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class OptionsTests
{
    /// <summary>
    /// Fails the test when the mixer holds no value for the parameter, else returns its level in
    /// decibels.
    /// </summary>
    static float Volume(string parameter)
    {
        Assert.True(Scenes.Mixer.GetFloat(parameter, out var db));
        return db;
    }

    [Fact]
    public void A_saved_setting_is_applied_when_the_main_menu_loads_again()
    {
        Play.Open(0);
        Play.Click("Opciones");
        // The resolution dropdown starts on entry 2.
        Assert.Equal(2, Play.Get<Dropdown>("Resolucion").value);
        Play.Click("VSync");
        Play.Click("VolumenMaster", "0.5");
        Play.Click("Guardar");
        Play.Click("VolverOpciones");
        Assert.Contains("\"vSyncActive\":true", File.ReadAllText(Path.Combine(Application.persistentDataPath, "grafic.fun")));

        // Reopening on the same folder makes the menu apply the saved file: vsync on, cap 60, and
        // master 0.5 as 20·log10(0.5) ≈ -6.02 dB.
        Play.Open(0, Application.persistentDataPath);
        Assert.Equal(1, QualitySettings.vSyncCount);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal("1920 x 1080", Screen.currentResolution.ToString());
        Assert.Equal(-6.02f, Volume("VolumeMaster"), 2);
        Assert.Null(Play.Find("CanvasOpciones(Clone)"));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void The_fps_panel_counts_frames_outlives_a_scene_load_and_goes_when_turned_off()
    {
        Play.Open(0);
        Play.Click("Opciones");
        Play.Click("VerFps");
        Play.Frames(10);
        // At 60 frames per second the panel reads FPS/ 60.00; it then stays through scene loads,
        // and turning it on again adds no second one.
        Assert.Equal("FPS/ 60.00", Play.Get<Text>("TextoFps").text);
        Play.Click("VolverOpciones");
        SceneManager.LoadScene(1);
        Play.Frames(2);
        Assert.Equal(1, Play.Count("PanelFps(Clone)"));

        SceneManager.LoadScene(0);
        Play.Frames(2);
        Play.Click("Opciones");
        Play.Click("VerFps", "on");
        Assert.Equal(1, Play.Count("PanelFps(Clone)"));
        Play.Click("VerFps", "off");
        Assert.Equal(0, Play.Count("PanelFps(Clone)"));
    }

    [Fact]
    public void Vsync_locks_the_frame_cap_on_entry_two_and_unlocking_frees_it()
    {
        Play.Open(0);
        Play.Click("Opciones");
        Play.Click("VSync", "on");
        Assert.False(Play.Get<Dropdown>("LimiteFps").interactable);
        Assert.Equal(2, Play.Get<Dropdown>("LimiteFps").value);
        // When the control is locked Program.Click returns this message instead of clicking.
        Assert.Equal("LimiteFps is locked", Program.Click("LimiteFps", "1"));

        Play.Click("VSync", "off");
        Assert.Equal(0, QualitySettings.vSyncCount);
        Play.Click("LimiteFps", "1");
        Assert.Equal(30, Application.targetFrameRate);
    }

    [Fact]
    public void The_frame_cap_follows_the_dropdown_order_and_an_unknown_index_keeps_it()
    {
        Play.Open(0);
        Play.Click("Opciones");
        var options = Play.Get<CanvasOp>("CanvasOpciones(Clone)");
        int[] caps = { 200, 30, 60, 100 };
        for (int i = 0; i < caps.Length; i++)
        {
            options.FpsLimite(i);
            Assert.Equal(caps[i], Application.targetFrameRate);
        }
        // An index past the four entries keeps the last cap, 100.
        options.FpsLimite(4);
        Assert.Equal(100, Application.targetFrameRate);
    }

    [Fact]
    public void A_volume_slider_sets_the_mixer_in_decibels()
    {
        Play.Open(0);
        Play.Click("Opciones");
        Play.Click("VolumenFx", "0.1");
        // 0.1 on the slider gives 20·log10(0.1) = -20 dB.
        Assert.Equal(-20f, Volume("VolumeFX"), 3);
    }

    [Fact]
    public void A_malformed_save_loads_as_null_and_leaves_the_controls_as_they_were()
    {
        Play.Open(0);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "grafic.fun"), "{\"vSyncActive\": tru");
        // The broken file loads as null, and the canvas then shows its defaults with no logged
        // error.
        Assert.Null(SaveOpciones.LoadAjustes());
        Play.Click("Opciones");
        Assert.False(Play.Get<Toggle>("VSync").isOn);
        Assert.Equal(1f, Play.Get<Slider>("VolumenMaster").value);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(0, Engine.errors);
    }
}
