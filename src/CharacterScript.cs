/*
 * Runs the player character each frame. While the Animator's "IsDead" flag is false, it hands
 * movement to CharacterClass.movCharacter and counts down the S ability. Once dead, it removes the
 * tag from the held weapon. Start must run first because it finds the GameManager, the Animator
 * and the two lane lines. Enemies read the Damage flag through GameManager.Script_Character to
 * decide whether contact with the weapon counts as a hit. The other methods are not called in this
 * file: they open and close that damage window, play sounds, run the game-over steps, swap the
 * weapon for the S ability, and count mace hits on the player.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterScript : MonoBehaviour
{

    Animator anim;

    private CharacterScript characterScript;

    /// <summary>
    /// Offset added to the character's position to form the ray origin that EnemyScript and
    /// OniScript use in enemigoTP to check where they may land.
    /// </summary>
    public Vector3 raycastVectors;


    public float raycastCharacterDistancia;
    GameManager gameManager;

    bool atacarRigth;

    bool atacarLeft;

    /// <summary>
    /// While true, EnemyScript and OniScript count "Arma" and "patada" trigger contacts as hits.
    /// damageOn and damageOff set it, and habilidadWFinal clears it.
    /// </summary>
    bool damage;

    GameObject lineaRigth, lineaLeft;

    public AudioClip dash;
    public AudioClip[] golpes;

    public GameObject armaMano;
    public LayerMask layerMask;

    public GameObject ArmaSpot;
    public GameObject ArmaSpotSpine;
    public GameObject ArmaDeadCharacter;



    bool habilidadSActiva;

    bool habilidadWAtaque;

    public GameObject habilidadWArmsHit;

    public float tiempoSalidaHabilidadW;
    /// <summary>
    /// Running countdown for the active S ability. It is copied from tiempoSalidaHabilidadW in
    /// Start and reset to that value each time it drops below zero.
    /// </summary>
    float tiempoSalidaHabilidadWPriv;

    /// <summary>
    /// Amounts EnemyScript adds to the W and S fill images on each kill. Image.fillAmount is
    /// clamped to 0..1, so 0.25 fills a bar in four kills.
    /// </summary>
    public float cargaHabilidadW;
    public float cargaHabilidadS;

    AudioSource audioSource;


    public ParticleSystem katanaEfectoUlti;




    public bool AtacarRigth { get => atacarRigth; set => atacarRigth = value; }
    public bool AtacarLeft { get => atacarLeft; set => atacarLeft = value; }
    public bool Damage { get => damage; set => damage = value; }
    public GameObject LineaRigth { get => lineaRigth; set => lineaRigth = value; }
    public GameObject LineaLeft { get => lineaLeft; set => lineaLeft = value; }
    public AudioClip[] Golpes { get => golpes; set => golpes = value; }
    public GameManager GameManager { get => gameManager; set => gameManager = value; }
    public bool HabilidadSActiva { get => habilidadSActiva; set => habilidadSActiva = value; }

    void Start()
    {
        gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        anim = GetComponent<Animator>();
        characterScript = GetComponent<CharacterScript>();
        // The child order on the "PanelDeLineas" object matters: child 0 is taken as the right
        // line and child 1 as the left.
        lineaRigth = GameObject.FindWithTag("PanelDeLineas").transform.GetChild(0).gameObject;
        lineaRigth.SetActive(false);
        audioSource = GetComponent<AudioSource>();


        lineaLeft = GameObject.FindWithTag("PanelDeLineas").transform.GetChild(1).gameObject;
        lineaLeft.SetActive(false);

        tiempoSalidaHabilidadWPriv = tiempoSalidaHabilidadW;


    }



    // Update is called once per frame
    void Update()
    {
        ///-------------------    Desactivar Tag arma para que no detecte colisiones -------------------------------
        if (anim.GetBool("IsDead") && armaMano != null)
        {
            // GameObject.Find only returns active objects, so the weapon is retagged only while it
            // is still active in the scene. The tag check stops it from being retagged every
            // frame.
            if (GameObject.Find(armaMano.name) != null && armaMano.tag != "Untagged")
            {
                // Once it is untagged, enemy triggers that look for "Arma" no longer count contact
                // with the dead character's weapon.
                armaMano.tag = "Untagged";
            }

        }
        //-----------------    Accion del jugador --------------------------
        if (!anim.GetBool("IsDead"))
        {
            CharacterClass.movCharacter(anim, this.gameObject, characterScript);
            //-----------------   Accion de habilidad S -------------------

            if (habilidadSActiva)
            {
                // The S freeze ends on a countdown rather than an animation event; the timer is
                // only advanced while alive and active.
                tiempoSalidaHabilidadWPriv -= Time.deltaTime;

                // The countdown only advances while the character is alive. With
                // tiempoSalidaHabilidadW at 3, the ability ends on the first frame the timer
                // passes below zero, just over 3 seconds of living time later.
                if (tiempoSalidaHabilidadWPriv < 0.0f)
                {
                    CharacterClass.finHabilidadSFun(gameManager);
                    tiempoSalidaHabilidadWPriv = tiempoSalidaHabilidadW;
                    habilidadSActiva = false;
                }
            }

        }
        //------------- Animacione de la habilidad del arma en la espalda ------------
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("HabiolidadAbajo"))
        {
            // Whenever animation layer 0 is in neither "HabiolidadAbajo" state, a weapon left on
            // the spine is put back in the hand and the effect stopped. This undoes
            // habilidadSEnemy's swap once that animation ends.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("HabiolidadAbajo 1"))
            {
                if (ArmaSpotSpine.activeSelf)
                {
                    ArmaSpot.SetActive(true);
                    ArmaSpotSpine.SetActive(false);
                    katanaEfectoUlti.Stop();

                }
            }

        }

       







    }

    public void damageOn()
    {
        damage = true;
    }
    public void damageOff()
    {
        damage = false;
    }




    void gameOver(float timegame)
    {
        anim.SetBool("IsDead", true);

        // The given value becomes the global time scale, so 0 freezes physics and timers and 1
        // keeps normal speed.
        Time.timeScale = (timegame);

    }
    void gameOverArm()
    {
        // Spawns the dropped-weapon prefab at the pose of ArmaSpot's first child, then destroys
        // that child. ArmaSpot must have at least one child.
        Instantiate(ArmaDeadCharacter, ArmaSpot.transform.GetChild(0).gameObject.transform.position, ArmaSpot.transform.GetChild(0).gameObject.transform.rotation);
        Destroy(ArmaSpot.transform.GetChild(0).gameObject);
    }
    void gameOverPanelCanvas()
    {
        gameManager.Go_PanelGameOver.SetActive(true);
    }
    void habilidadSEnemy(GameManager script)
    {

        // The method toggles the weapon. If the weapon is in the hand, it moves to the spine, the
        // effect plays and both lanes launch the enemies inside them. Otherwise the weapon goes
        // back to the hand and the effect stops.
        if (ArmaSpot.activeSelf == true)
        {
            ArmaSpot.SetActive(false);
            ArmaSpotSpine.SetActive(true);
            this.katanaEfectoUlti.Play();


               gameManager.habilidadWareaR.GetComponent<lineas>().addforceEnemigos();
             gameManager.habilidadWareaL.GetComponent<lineas>().addforceEnemigos();

        }
        else if (ArmaSpot.activeSelf == false)
        {
            ArmaSpot.SetActive(true);
            ArmaSpotSpine.SetActive(false);
            this.katanaEfectoUlti.Stop();

        }

    }

    void habilidadWFinal()
    {
        habilidadWArmsHit.SetActive(false);


        // Clears the damage flag on the character that GameManager holds, which closes the hit
        // window for the enemies.
        gameManager.Script_Character.damage = false;



    }

    private void OnTriggerEnter(Collider other)
    {


        // Only a mace collider tagged "MazoTag" hurts the player. OniScript sets that tag only
        // through onTag.
        if (this.gameObject.tag == "Player" && other.gameObject.tag == "MazoTag")

        {
            // The cap keeps the index at 0..2, so Images_VidasCharacter needs at least three
            // images. The third hit marks index 2 and raises the count to 3, and later mace hits
            // are ignored.
            if (gameManager.ToquesDelEnemigo < 3)
            {
                gameManager.Images_VidasCharacter[gameManager.ToquesDelEnemigo].color = new Color(0, 0, 0, 100);

                gameManager.ToquesDelEnemigo++;

            }

        }


    }

    public void audioSalto()
    {
        audioSource.PlayOneShot(dash);

    }

    public void audioGolpes()
    {

        // The Animator integer "Golpe" selects the clip, so it must stay a valid index into
        // golpes.
        audioSource.PlayOneShot(Golpes[anim.GetInteger("Golpe")]);
    }







}
