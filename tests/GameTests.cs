/*
 * Drives the game scene (2) with key presses and frame steps and checks the combat rules against
 * its components: hero blows and the three-blow combo, enemy and oni approach and knockback, the
 * hits that end a match, spawner timing, the W and S abilities with their bars, pausing and the
 * camera. Most tests start with OpenWithoutSpawns and place enemies with Spawn, so positions and
 * timings do not hang on the spawners. Durations are given in seconds of 60 frames, as
 * Play.Seconds converts them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static GameManager Manager => Play.Get<GameManager>("GameManager");
    static CharacterScript Hero => Play.Get<CharacterScript>("Character");
    static Animator HeroAnimator => Play.Get<Animator>("Character");
    static Transform HeroAt => Play.Find("Character").transform;

    /// <summary>
    /// Counts life icons whose alpha is exactly 100, which the tests read as the number of hits the
    /// hero has taken.
    /// </summary>
    static int HitsTaken => Manager.Images_VidasCharacter.Count(i => i.color.a == 100);

    /// <summary>
    /// Sets Stop on every spawner tagged EnemySpawn, so only enemies placed with Spawn take part.
    /// </summary>
    static void OpenWithoutSpawns()
    {
        Play.Open(2);
        foreach (var spawner in GameObject.FindGameObjectsWithTag("EnemySpawn")) spawner.GetComponent<SpawnerEnemy>().Stop = true;
    }

    /// <summary>
    /// Instantiates entry index of the spawner's enemigos list on the x axis at height 0, turned
    /// toward the origin: x = 4 looks along -x, x = -8 along +x.
    /// </summary>
    static GameObject Spawn(string spawner, float x, int index = 0)
    {
        var prefab = Play.Get<SpawnerEnemy>(spawner).enemigos[index];
        return Object.Instantiate(prefab, new Vector3(x, 0, 0), Quaternion.LookRotation(x > 0 ? -Vector3.right : Vector3.right));
    }

    [Fact]
    public void Escape_pauses_and_resumes_but_not_while_the_options_are_open()
    {
        Play.Open(2);
        Play.Keys(KeyCode.Escape);
        Assert.NotNull(Play.Find("CanvasEsc(Clone)"));
        Assert.Equal(0, Time.timeScale);
        // While the options canvas is open Escape leaves the pause canvas up; only after
        // VolverOpciones does Escape close it and set the time scale back to 1.
        Play.Click("Opciones");
        Play.Keys(KeyCode.Escape);
        Assert.NotNull(Play.Find("CanvasEsc(Clone)"));
        Play.Click("VolverOpciones");
        Play.Keys(KeyCode.Escape);
        Assert.Null(Play.Find("CanvasEsc(Clone)"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void The_third_enemy_hit_ends_the_match_and_escape_then_does_nothing()
    {
        OpenWithoutSpawns();
        Spawn("SpawnerDerecha", 4);
        // 25 s lets the one enemy strike three times; the third hit kills the hero, swaps Arma for
        // a dropped ArmaCaida clone and stops time.
        Play.Seconds(25);
        Assert.Equal(3, Manager.ToquesDelEnemigo);
        Assert.Equal(3, HitsTaken);
        Assert.True(HeroAnimator.GetBool("IsDead"));
        Assert.True(Manager.Go_PanelGameOver.activeSelf);
        Assert.Equal("0", Play.Get<Text>("ScoreFinal").text);
        Assert.NotNull(Play.Find("ArmaCaida(Clone)"));
        Assert.Null(Play.Find("Arma"));
        Assert.Equal(0, Time.timeScale);
        Play.Keys(KeyCode.Escape);
        Assert.Null(Play.Find("CanvasEsc(Clone)"));

        // Jugar goes through the loading scene, so 12 frames pass before scene 2 is loaded again
        // with time at scale 1.
        Play.Click("Jugar");
        Play.Frames(12);
        Assert.Equal(2, Engine.scene);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void D_strikes_an_enemy_in_reach_and_A_with_none_turns_and_walks()
    {
        OpenWithoutSpawns();
        var enemy = Spawn("SpawnerDerecha", 4).GetComponent<EnemyScript>();
        // 1.5 s lets the enemy walk from x = 4 into reach on the hero's right, which sets
        // AtacarRigth only.
        Play.Seconds(1.5f);
        Assert.True(Hero.AtacarRigth);
        Assert.False(Hero.AtacarLeft);
        Play.Keys(KeyCode.D);
        Assert.True(HeroAnimator.GetCurrentAnimatorStateInfo(0).IsName("Ataque"));
        // A second press during the same blow leaves Golpe at 1, the value a single press gives in
        // the combo test.
        Play.Keys(KeyCode.D);
        Assert.Equal(1, HeroAnimator.GetInteger("Golpe"));
        Play.Seconds(0.2f);
        // The blow takes one of three lives, adds 10 to the score and knocks the enemy back to
        // between 2.2 and 2.5.
        Assert.Equal(2, enemy.vida);
        Assert.Equal("10", Play.Get<Text>("Score").text);
        Assert.InRange(enemy.transform.position.x, 2.2f, 2.5f);

        Play.Seconds(0.3f);
        // With no enemy in reach, A turns the hero to yaw 270 and walks toward -x; Golpe stays 1,
        // so walking does not reset the combo.
        Play.Keys(KeyCode.A);
        Assert.Equal(270, HeroAt.eulerAngles.y, 1);
        Assert.True(HeroAnimator.GetCurrentAnimatorStateInfo(0).IsName("Caminar"));
        Play.Seconds(0.5f);
        Assert.True(HeroAt.position.x < -0.5f);
        Assert.Equal(1, HeroAnimator.GetInteger("Golpe"));
    }

    [Fact]
    public void The_combo_runs_golpe_0_1_2_0_and_its_third_blow_is_the_kick()
    {
        OpenWithoutSpawns();
        var enemy = Spawn("SpawnerDerecha", 4).GetComponent<EnemyScript>();
        Play.Seconds(1.5f);
        // Each press moves Golpe to 1, 2, 0 with states Ataque, Ataque, Patada; 1.5 s between
        // presses lets each blow finish, and three blows take all three lives.
        foreach (var (golpe, state) in new[] { (1, "Ataque"), (2, "Ataque"), (0, "Patada") })
        {
            Play.Keys(KeyCode.D);
            Assert.Equal(golpe, HeroAnimator.GetInteger("Golpe"));
            Assert.True(HeroAnimator.GetCurrentAnimatorStateInfo(0).IsName(state));
            Play.Seconds(1.5f);
        }
        Assert.False(enemy);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void A_weapon_overlap_hurts_only_while_damage_is_on()
    {
        OpenWithoutSpawns();
        var enemy = Spawn("SpawnerDerecha", 4).GetComponent<EnemyScript>();
        Play.Seconds(1.5f);
        var weapon = Hero.ArmaSpot.transform;
        // With damage off, an overlap at (0, 1, 1) leaves 3 lives.
        weapon.localPosition = new Vector3(0, 1, 1);
        Play.Frames(3);
        Assert.Equal(3, enemy.vida);
        // Moving the weapon out before damageOn makes the next overlap begin anew, and only that
        // one takes a life.
        weapon.localPosition = new Vector3(0, 2.6f, 0);
        Play.Frames(3);
        Hero.damageOn();
        weapon.localPosition = new Vector3(0, 1, 1);
        Play.Frames(3);
        Assert.Equal(2, enemy.vida);
    }

    [Fact]
    public void An_enemy_walks_in_strikes_and_its_death_charges_both_bars_and_scores()
    {
        OpenWithoutSpawns();
        var enemy = Spawn("SpawnerIzquierda", -8).GetComponent<EnemyScript>();
        // From x = -8 the enemy walks 4 s and halts between -2 and -0.8; the loop then waits at
        // most 480 frames (8 s) for its first hit, which it lands without moving.
        Play.Seconds(4);
        var x = enemy.transform.position.x;
        Assert.InRange(x, -2, -0.8f);
        for (int i = 0; i < 480 && HitsTaken == 0; i++) Play.Frames(1);
        Assert.Equal(1, HitsTaken);
        Assert.Equal(x, enemy.transform.position.x, 1);

        // With one life left a single A blow kills it; the score then reads 60, the S bar 0.5 and
        // the W bar 0.34.
        enemy.vida = 1;
        Play.Keys(KeyCode.A);
        Play.Seconds(0.5f);
        Assert.False(enemy);
        Assert.Equal("60", Play.Get<Text>("Score").text);
        Assert.Equal(0.5f, Manager.imgCargaUltiS.fillAmount, 3);
        Assert.Equal(0.34f, Manager.imgCargaUltiW.fillAmount, 3);
    }

    [Fact]
    public void The_oni_walks_to_the_hero_swings_its_mace_and_is_knocked_back_when_hit()
    {
        OpenWithoutSpawns();
        var oni = Spawn("SpawnerOni", 7).GetComponent<OniScript>();
        var animator = oni.GetComponent<Animator>();
        // The oni walks from x = 7 with its mace Untagged; 6 s in it swings from between 1.4 and
        // 2.5 and has hit the hero at least once.
        Play.Seconds(1);
        Assert.True(animator.GetBool("Caminar"));
        Assert.Equal("Untagged", oni.go_mazo.tag);
        Play.Seconds(5);
        Assert.True(animator.GetBool("IsAtaque"));
        Assert.InRange(oni.transform.position.x, 1.4f, 2.5f);
        Assert.True(HitsTaken >= 1);

        // One D blow leaves it 4 lives and pushes it past x = 2.5.
        Play.Keys(KeyCode.D);
        Play.Seconds(0.5f);
        Assert.Equal(4, oni.vidas);
        Assert.True(oni.transform.position.x > 2.5f);
    }

    [Fact]
    public void A_struck_enemy_or_oni_reappears_beside_the_hero_where_no_wall_ends_the_stage()
    {
        OpenWithoutSpawns();
        // With both walls gone, a struck enemy still lands 1 to 2.5 from x = 0 on either side,
        // between y -0.1 and 1.1.
        Object.Destroy(Play.Find("ParedDerecha"));
        Object.Destroy(Play.Find("ParedIzquierda"));
        var enemy = Spawn("SpawnerDerecha", 4).GetComponent<EnemyScript>();
        Play.Seconds(1.5f);
        Play.Keys(KeyCode.D);
        Play.Seconds(0.5f);
        Assert.Equal(2, enemy.vida);
        Assert.InRange(System.Math.Abs(enemy.transform.position.x), 1, 2.5f);
        Assert.InRange(enemy.transform.position.y, -0.1f, 1.1f);

        // The enemy is removed so the oni is the only target for the second blow.
        Object.Destroy(enemy.gameObject);
        var oni = Spawn("SpawnerOni", 7).GetComponent<OniScript>();
        Play.Seconds(6);
        Play.Keys(KeyCode.D);
        Play.Seconds(0.5f);
        Assert.Equal(4, oni.vidas);
        Assert.True(System.Math.Abs(oni.transform.position.x) > 2.5f);
        Assert.InRange(oni.transform.position.y, -0.1f, 1.1f);
    }

    [Fact]
    public void A_spawner_waits_whole_seconds_and_the_oni_spawner_keeps_one_oni()
    {
        Play.Open(2);
        int frames = 1;
        // frames counts the frame Open steps as 1; 241 gives 241 % 60 = 1 and 241 / 60 = 4, so the
        // first enemy appears on a whole second, or one frame after, between 3 and 5 s.
        while (Play.Count("Enemigo(Clone)") + Play.Count("EnemigoRapido(Clone)") == 0) { Play.Frames(1); frames++; }
        Assert.InRange(frames % 60, 0, 1);
        Assert.InRange(frames / 60, 3, 5);

        OpenWithoutSpawns();
        // The oni spawner runs while an oni held still at -13 lives; it adds none in 22 s, and
        // within 2 frames of its removal a new one appears at x = 13.
        Play.Get<SpawnerEnemy>("SpawnerOni").Stop = false;
        var first = Spawn("SpawnerOni", -13);
        first.GetComponent<OniScript>().Stop = true;
        Play.Seconds(22);
        Assert.Equal(1, Play.Count("Oni(Clone)"));
        Object.Destroy(first);
        Play.Frames(2);
        Assert.Equal(1, Play.Count("Oni(Clone)"));
        Assert.Equal(13, Play.Find("Oni(Clone)").transform.position.x, 0);
    }

    [Fact]
    public void W_launches_both_lanes_and_a_lane_forgets_an_enemy_that_leaves_it()
    {
        OpenWithoutSpawns();
        // At ±6 the enemies stay apart, so after 3 frames the right lane holds only the right one.
        var right = Spawn("SpawnerDerecha", 6).GetComponent<EnemyScript>();
        var left = Spawn("SpawnerIzquierda", -6).GetComponent<EnemyScript>();
        Play.Frames(3);
        var laneR = Manager.habilidadWareaR.GetComponent<lineas>();
        Assert.Equal(new[] { right.gameObject }, laneR.items);
        // The W bar is filled by hand; 0.45 s after W each lane's enemy has lost a life, the right
        // one is rising and the bar is empty.
        Manager.imgCargaUltiW.fillAmount = 1;
        Play.Keys(KeyCode.W);
        Play.Seconds(0.45f);
        Assert.Equal(2, right.vida);
        Assert.Equal(2, left.vida);
        Assert.True(right.Rig.velocity.y > 0);
        Assert.Equal(0, Manager.imgCargaUltiW.fillAmount);

        // Dropping the enemy to y = -30 takes it out of the lane, which forgets it within 3
        // frames.
        right.transform.position = new Vector3(0, -30, 0);
        Play.Frames(3);
        Assert.Empty(laneR.items);
    }

    [Fact]
    public void S_with_a_full_bar_freezes_enemies_and_spawners_until_the_set_time()
    {
        OpenWithoutSpawns();
        var enemy = Spawn("SpawnerDerecha", 8).GetComponent<EnemyScript>();
        var spawner = Play.Get<SpawnerEnemy>("SpawnerDerecha");
        spawner.Stop = false;
        // A half-full S bar does nothing; only a full one sets Stop on the enemy and on the
        // running spawner.
        Manager.imgCargaUltiS.fillAmount = 0.5f;
        Play.Keys(KeyCode.S);
        Assert.False(enemy.Stop);

        Manager.imgCargaUltiS.fillAmount = 1;
        Play.Keys(KeyCode.S);
        Assert.True(enemy.Stop);
        Assert.True(spawner.Stop);
        Play.Seconds(1);
        // Between 1 s and 4.5 s the enemy does not move; by 5.5 s both are released.
        var x = enemy.transform.position.x;
        Play.Seconds(3.5f);
        Assert.Equal(x, enemy.transform.position.x, 2);
        Play.Seconds(1);
        Assert.False(enemy.Stop);
        Assert.False(spawner.Stop);
    }

    [Fact]
    public void The_camera_follows_the_hero_and_the_start_banner_goes_after_its_animation()
    {
        OpenWithoutSpawns();
        Assert.NotNull(Play.Find("CanvasStartGame"));
        Play.Keys(KeyCode.D);
        Play.Seconds(0.5f);
        var camera = Play.Find("Main Camera").transform.position;
        Assert.Equal(HeroAt.position.x, camera.x, 3);
        Assert.Equal(3, camera.y, 3);
        Assert.Equal(-10, camera.z, 3);
        // The hero has moved off 0, so the x match shows the camera following rather than both
        // sitting at 0.
        Assert.NotEqual(0, camera.x);
        Play.Seconds(2);
        // The start banner present at open is gone 2.5 s later.
        Assert.Null(Play.Find("CanvasStartGame"));
    }
}
