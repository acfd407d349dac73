/*
 * Checks the main menu (scene 0) buttons and the loading scene (1) by clicking named controls and
 * stepping frames, reading the loaded scene and the quit flag from Engine.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Jugar_opens_the_loading_scene_which_opens_the_game()
    {
        Play.Open(0);
        Play.Click("Jugar");
        Assert.Equal(1, Engine.scene);
        // Jugar loads the loading scene at once, which opens the game within 12 frames.
        Play.Frames(12);
        Assert.Equal(2, Engine.scene);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void Creditos_shows_then_hides_the_credits()
    {
        Play.Open(0);
        Play.Click("Creditos");
        Assert.NotNull(Play.Find("CanvasCreditos"));
        Play.Click("Creditos");
        Assert.Null(Play.Find("CanvasCreditos"));
    }

    [Fact]
    public void Salir_asks_first_no_closes_the_dialog_and_si_quits()
    {
        Play.Open(0);
        Play.Click("Salir");
        Play.Click("No");
        Assert.Null(Play.Find("CanvasSalir(Clone)"));
        Assert.False(Engine.quit);
        Play.Click("Salir");
        Play.Click("Si");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Loading_slider_shows_progress_over_nine_tenths_then_the_game_opens()
    {
        Play.Open(1);
        Play.Frames(3);
        // The slider shows progress divided by 0.9, so 0.3 reads about 0.333 and 0.8 about 0.889;
        // the next frame opens scene 2.
        Assert.Equal(0.3f / 0.9f, Play.Get<Slider>("Carga").value, 3);
        Play.Frames(5);
        Assert.Equal(0.8f / 0.9f, Play.Get<Slider>("Carga").value, 3);
        Play.Frames(1);
        Assert.Equal(2, Engine.scene);
    }
}
