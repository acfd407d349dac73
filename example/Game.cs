using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    const int Solid = 0, Triggers = 2;

    static void Game()
    {
        var options = Options();
        var pause = Make("CanvasEsc");
        var pauseMenu = pause.AddComponent<MenuPrincipal>();
        pauseMenu.canvasOpciones = options;
        pauseMenu.verificarSalir = QuitDialog(true);
        Button("Volver", pause, pauseMenu.volver);
        Button("Opciones", pause, pauseMenu.opcionesDelJuego);
        Button("MenuPrincipal", pause, pauseMenu.salirMenuPrincipal);
        Button("Salir", pause, pauseMenu.salirRecordar);
        Engine.Prefab(pause);

        Box(Make("Suelo"), new Vector3(0, -2, 0), new Vector3(40, 4, 6));
        Box(Make("ParedDerecha", null, new Vector3(15, 0, 0)), new Vector3(0, 2, 0), new Vector3(1, 4, 6));
        Box(Make("ParedIzquierda", null, new Vector3(-15, 0, 0)), new Vector3(0, 2, 0), new Vector3(1, 4, 6));
        Make("SacarEnemigo", null, new Vector3(0, -30, 0)).tag = "SacarEnemigoDeScenaTag";

        var lineas = Make("PanelDeLineas");
        lineas.tag = "PanelDeLineas";
        Make("LineaDerecha", lineas).AddComponent<Image>();
        Make("LineaIzquierda", lineas).AddComponent<Image>();
        var vidas = Make("PanelVidas");
        vidas.tag = "PanelVidasCharacterTag";
        for (int i = 1; i <= 3; i++) Make("Vida" + i, vidas).AddComponent<Image>();
        var score = Make("Score");
        score.tag = "Score";
        score.AddComponent<Text>();

        var gameOver = Make("PanelGameOver");
        var gameOverMenu = gameOver.AddComponent<MenuPrincipal>();
        Make("ScoreFinal", Make("Marco", gameOver)).AddComponent<Text>();
        Button("Jugar", gameOver, gameOverMenu.cargarPartida);
        Button("Menu", gameOver, gameOverMenu.cargarMenuPrincipal);

        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.tag = "GameManager";
        manager.canvasEsc = pause;
        manager.habilidadWareaR = Lane("LineaAreaDerecha", 7.5f);
        manager.habilidadWareaL = Lane("LineaAreaIzquierda", -7.5f);
        manager.imgCargaUltiW = Make("CargaW").AddComponent<Image>();
        manager.imgCargaUltiS = Make("CargaS").AddComponent<Image>();
        manager.Go_PanelGameOver = gameOver;
        manager.Images_VidasCharacter = new Image[3];

        Hero();

        var camera = Make("Main Camera", null, new Vector3(0, 3, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Camara>().ajusteDeCameraV3 = new Vector3(0, 3, -10);

        var icon = Engine.Prefab(Make("IconoVida"));
        icon.AddComponent<Image>();
        var enemigos = new[] { Enemy("Enemigo", 15, 3, icon), Enemy("EnemigoRapido", 20, 2, icon) };
        Spawner("SpawnerDerecha", 12, enemigos, false);
        Spawner("SpawnerIzquierda", -12, enemigos, false);
        Spawner("SpawnerOni", 13, new[] { Oni(icon) }, true);

        var banner = Make("CanvasStartGame");
        var bannerAnimation = new RuntimeAnimatorController();
        bannerAnimation.State("Inicio", 2).Then("Juego");
        bannerAnimation.State("Juego", 0);
        banner.AddComponent<Animator>().runtimeAnimatorController = bannerAnimation;
        banner.AddComponent<CanvasStartGame>().nombreAnim = "Inicio";
        Make("TextoInicio", banner).AddComponent<Text>().text = "Listo!";
        Effects();
    }

    static void Hero()
    {
        var go = Make("Character");
        go.tag = "Player";
        go.transform.rotation = Quaternion.LookRotation(Vector3.right);
        Box(go, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        go.AddComponent<AudioSource>();
        var animation = new RuntimeAnimatorController();
        animation.State("Idel", 0);
        animation.State("Muerte", 1.5f, "IsDeadTri")
            .Event(0.3f, "gameOverArm").Event(0.8f, "gameOverPanelCanvas").Event(1.4f, "gameOver", 0f);
        animation.State("Patada", 0.4f, "Ataque").If("Golpe", 0)
            .Event(0.1f, "damageOn").Event(0.1f, "audioGolpes").Pose(0.12f, "Patada", new Vector3(0, 0.5f, 1)).Event(0.3f, "damageOff");
        animation.State("Ataque", 0.4f, "Ataque")
            .Event(0.1f, "damageOn").Event(0.1f, "audioGolpes").Pose(0.12f, "ArmaSpot", new Vector3(0, 1, 1)).Event(0.3f, "damageOff");
        animation.State("Caminar", 0.3f, "Walking").Speed(3).Event(0.05f, "audioSalto");
        animation.State("HabilidadArriba", 0.6f, "HabilidadS");
        animation.State("HabiolidadAbajo", 1, "HabilidadW").Event(0.4f, "habilidadSEnemy").Event(0.9f, "habilidadWFinal");
        go.AddComponent<Animator>().runtimeAnimatorController = animation;

        var hero = go.AddComponent<CharacterScript>();
        hero.raycastVectors = new Vector3(0, 1, 0);
        hero.raycastCharacterDistancia = 3;
        hero.layerMask = 1 << Solid;
        hero.dash = new AudioClip { name = "dash" };
        hero.golpes = new[] { new AudioClip { name = "golpe1" }, new AudioClip { name = "golpe2" }, new AudioClip { name = "golpe3" } };
        hero.ArmaSpot = Make("ArmaSpot", go, new Vector3(0, 2.6f, 0));
        hero.armaMano = Make("Arma", hero.ArmaSpot);
        Trigger(hero.armaMano, "Arma", new Vector3(0.3f, 0.3f, 1.2f));
        hero.ArmaSpotSpine = Make("ArmaSpotSpine", go, new Vector3(0, 1.5f, -0.5f));
        hero.ArmaSpotSpine.SetActive(false);
        Trigger(Make("Patada", go, new Vector3(0, 0.5f, 0)), "patada", new Vector3(0.4f, 0.4f, 1));
        hero.habilidadWArmsHit = Make("HabilidadWArmsHit", go);
        hero.habilidadWArmsHit.SetActive(false);
        hero.katanaEfectoUlti = Make("KatanaEfectoUlti", go).AddComponent<ParticleSystem>();
        hero.katanaEfectoUlti.playOnAwake = false;
        hero.tiempoSalidaHabilidadW = 5;
        hero.cargaHabilidadW = 0.34f;
        hero.cargaHabilidadS = 0.5f;

        var dropped = Engine.Prefab(Make("ArmaCaida"));
        Box(dropped, Vector3.zero, new Vector3(0.3f, 0.3f, 1.2f));
        dropped.AddComponent<Rigidbody>().drag = 1;
        hero.ArmaDeadCharacter = dropped;
    }

    // Enemy prefabs: child 0 the life canvas, child 1 the warning canvas.
    static GameObject Body(string name, float height, RuntimeAnimatorController animation)
    {
        var go = Make(name);
        go.tag = "Enemy";
        Box(go, new Vector3(0, height / 2, 0), new Vector3(0.8f, height, 0.8f));
        go.AddComponent<Rigidbody>().drag = 5;
        go.AddComponent<Animator>().runtimeAnimatorController = animation;
        go.AddComponent<AudioSource>().clip = new AudioClip { name = "golpeEnemigo" };
        var lives = Make("CanvasVidas", go, new Vector3(0, height + 0.5f, 0));
        lives.AddComponent<Canvas>();
        Make("PanelVidas", lives);
        Make("CanvasAviso", go, new Vector3(0, height + 1, 0)).AddComponent<Text>().text = "!";
        return go;
    }

    static GameObject Enemy(string name, float speed, int lives, GameObject icon)
    {
        var animation = new RuntimeAnimatorController();
        animation.State("Caminar", 0);
        animation.State("Dano", 0.3f, "IsDano");
        animation.State("Ataque", 0.8f, "IsAtaque").Event(0.6f, "hacerdano");
        var go = Body(name, 2, animation);
        var enemy = go.AddComponent<EnemyScript>();
        enemy.rayCastEnemy = new Vector3(0, 1, 0);
        enemy.rayCastEnemyDistancia = 1.2f;
        enemy.laterMask = 1 << Solid;
        enemy.velocidad = speed;
        enemy.vida = lives;
        enemy.panelVidas = go.transform.GetChild(0).GetChild(0).gameObject;
        enemy.iconoVida = icon;
        enemy.scoreDano = 10;
        enemy.scoreKill = 50;
        enemy.tiempoDeAtaqueMinimo = 2;
        enemy.tiempoDeAtaqueMaximo = 4;
        enemy.distanciaEsquinve = 2.5f;
        return Engine.Prefab(go);
    }

    static GameObject Oni(GameObject icon)
    {
        var swing = new Vector3(0, 1, 1.2f);
        var animation = new RuntimeAnimatorController();
        animation.State("Quieto", 0);
        animation.State("Dano", 0.4f, "Dano");
        animation.State("GolpeFuerte", 1.2f, "GolpeFuerte")
            .Event(0.6f, "onTag").Event(0.65f, "activatrSonido", 1).Pose(0.65f, "Mazo", swing).Event(1, "offTag");
        animation.State("Ataque", 1, "IsAtaque")
            .Event(0.5f, "onTag").Event(0.55f, "activatrSonido", 0).Pose(0.55f, "Mazo", swing).Event(0.8f, "offTag");
        animation.State("Caminar", 0.5f, "Caminar").Speed(2);
        var go = Body("Oni", 3, animation);
        var oni = go.AddComponent<OniScript>();
        oni.raycastVectores = new Vector3(0, 1, 0);
        oni.raycastDistancia = 1.5f;
        oni.laterMask = 1 << Solid;
        oni.panelVidas = go.transform.GetChild(0).GetChild(0).gameObject;
        oni.vidas = 5;
        oni.iconoVida = icon;
        oni.tiempoDeAtaqueMinimo = 2;
        oni.tiempoDeAtaqueMaximo = 4;
        oni.distanciaEsquinve = 3;
        oni.puntos = 20;
        oni.tiempoRefrescarUlti = 0.5f;
        oni.golpes = new[] { new AudioClip { name = "mazo" }, new AudioClip { name = "mazoFuerte" } };
        oni.go_mazo = Make("Mazo", go, new Vector3(0, 3.5f, 0));
        Trigger(oni.go_mazo, "Untagged", new Vector3(0.5f, 0.5f, 1.2f));
        return Engine.Prefab(go);
    }

    static void Spawner(string name, float x, GameObject[] enemigos, bool oni)
    {
        var go = Make(name, null, new Vector3(x, 0, 0));
        go.tag = "EnemySpawn";
        go.transform.rotation = Quaternion.LookRotation(x > 0 ? -Vector3.right : Vector3.right);
        var spawner = go.AddComponent<SpawnerEnemy>();
        spawner.enemigos = enemigos;
        spawner.numeroSize = enemigos.Length;
        spawner.OniSpawn = oni;
        spawner.tiempoMinomo = oni ? 10 : 3;
        spawner.tiempoMaximo = oni ? 20 : 6;
    }

    static GameObject Lane(string name, float x)
    {
        var go = Make(name, null, new Vector3(x, 0, 0));
        go.layer = Triggers;
        go.AddComponent<lineas>();
        var area = Box(go, new Vector3(0, 1, 0), new Vector3(15, 4, 4));
        area.isTrigger = true;
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
    {
        var box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        return box;
    }

    static void Trigger(GameObject go, string tag, Vector3 size)
    {
        go.tag = tag;
        go.layer = Triggers;
        Box(go, Vector3.zero, size).isTrigger = true;
    }
}
