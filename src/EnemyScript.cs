/*
 * Controls a basic enemy. In FixedUpdate, while the player lives and Stop is false, it casts a ray
 * forward. If the ray finds the player, the enemy counts down a random attack timer and shows a
 * warning and the attack animation in the second half of it. Otherwise it pushes itself forward.
 * "Arma" and "patada" contacts count only while CharacterScript.Damage is true: each removes a
 * life icon, adds score, restarts the timer and, if lives remain, makes jumpEnemy pick a side so
 * that enemigoTP can place the enemy beside the player. At zero lives it charges both ability
 * bars, adds the kill score and is destroyed. lineas also lowers vida directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyScript : MonoBehaviour
{
    CharacterScript script_Character;
    public float rayCastEnemyDistancia;
    public Vector3 rayCastEnemy;

    public float velocidad;

    /// <summary>
    /// Lives remaining, also the number of icons created in Start. The icon at index vida - 1 is
    /// the one greyed out by the next hit.
    /// </summary>
    public int vida;

    Rigidbody rig;
    public GameObject panelVidas;
    public GameObject iconoVida;

    Animator characterAnim;

    public int scoreDano;
    public int scoreKill;

    GameManager gameManager;

    public float tiempoDeAtaqueMinimo;
    public float tiempoDeAtaqueMaximo;

    /// <summary>
    /// Counts down from tiempoDeAtaque while the player is in view. hacerdano and every hit reset
    /// both values to a new random draw.
    /// </summary>
    float tiempoPasado;

    GameObject go_CanvasAvisoAtaqueEnemigo;
    GameObject go_CanvasVidasEnemigo;
    GameObject go_MainCamera;

    Animator anim_Enemigo;

    GameObject go_Character;

    float tiempoDeAtaque;

    /// <summary>
    /// Base sideways distance for the dodge jump. distanciaMinima starts from it, grows while the
    /// landing spot is blocked, and returns to it after a landing.
    /// </summary>
    public float distanciaEsquinve;

    float distanciaMinima;

    /// <summary>
    /// Set by jumpEnemy. FixedUpdate keeps calling enemigoTP until a landing clears both flags.
    /// </summary>
    bool golpeFrente;
    bool golpeEspalda;

    /// <summary>
    /// Object whose position is used to park the enemy away from play while it waits to land.
    /// </summary>
    GameObject sacarEnemigoDeScena;


    /// <summary>
    /// characterVisible and characterFront are updated by the ray each physics step and gate
    /// whether hacerdano hurts the player.
    /// </summary>
    bool characterFront;
    bool stop;
    bool characterVisible;



    public bool Stop { get => stop; set => stop = value; }
    public Rigidbody Rig { get => rig; set => rig = value; }

    public LayerMask laterMask;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        distanciaMinima = distanciaEsquinve;

        script_Character = gameManager.Script_Character;
        characterAnim = gameManager.Anim_Character;




        // Child 0 must be the lives canvas and child 1 the attack-warning canvas.
        go_CanvasAvisoAtaqueEnemigo = this.transform.GetChild(1).gameObject;
        go_CanvasVidasEnemigo = this.transform.GetChild(0).gameObject;
        go_MainCamera = GameObject.FindWithTag("MainCamera");
        go_Character = GameObject.FindWithTag("Player").gameObject;


        sacarEnemigoDeScena = GameObject.FindWithTag("SacarEnemigoDeScenaTag");

        anim_Enemigo = GetComponent<Animator>();
        rig = GetComponent<Rigidbody>();

        this.transform.GetChild(0).GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();



        crearIconosVida(vida);

        // For example, a range of 2 to 4 might draw 3, so the warning starts once 1.5 seconds of
        // view time remain.
        tiempoDeAtaque = Random.Range(tiempoDeAtaqueMinimo, tiempoDeAtaqueMaximo);
        tiempoPasado = tiempoDeAtaque;

        go_CanvasAvisoAtaqueEnemigo.SetActive(false);

    }

    void FixedUpdate()
    {


        // Copies the current x and y with z set to 0. It is applied only while walking, to hold
        // the enemy on the z = 0 plane.
        Vector3 pos = new Vector3(this.transform.position.x, this.transform.position.y, 0);




        pos.y = this.transform.position.y;

        Debug.DrawRay(go_Character.transform.localPosition + gameManager.Script_Character.raycastVectors, Vector3.right * distanciaEsquinve, Color.red);



        // LookRotation(-Vector3.forward) is a 180° turn about Y, so x and z are already 0. Both
        // canvases get this fixed rotation every step whatever way the body faces.
        Quaternion rotation2 = Quaternion.LookRotation(-Vector3.forward);
        rotation2.x = 0;
        rotation2.z = 0;





        go_CanvasAvisoAtaqueEnemigo.transform.rotation = rotation2;
        go_CanvasVidasEnemigo.transform.rotation = rotation2;



        if (!characterAnim.GetBool("IsDead") && !Stop)
        {
            RaycastHit hit;
            if (Physics.Raycast(
                this.transform.position + rayCastEnemy,
                this.transform.forward, out hit,
                rayCastEnemyDistancia,
                laterMask
                ))
            {
                if (hit.transform.gameObject.tag == "Player")
                {
                    characterVisible = true;

                    Debug.DrawRay(this.transform.position + rayCastEnemy, this.transform.forward * rayCastEnemyDistancia, Color.red);
                    characterFront = true;

                    // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the timer runs
                    // in physics time.
                    tiempoPasado -= Time.deltaTime;


                    // From the midpoint onward the warning shows and the "IsAtaque" trigger is set
                    // on every step until the timer reaches 0 and is redrawn.
                    if (tiempoPasado <= tiempoDeAtaque / 2)
                    {
                        go_CanvasAvisoAtaqueEnemigo.SetActive(true);
                        anim_Enemigo.SetTrigger("IsAtaque");
                    }


                    if (tiempoPasado <= 0)
                    {

                        tiempoDeAtaque = Random.Range(tiempoDeAtaqueMinimo, tiempoDeAtaqueMaximo);
                        tiempoPasado = tiempoDeAtaque;

                    }

                }
                else
                {
                    // Something on the layer mask other than the player blocks the view, so the
                    // enemy neither attacks nor walks.
                    characterVisible = false;
                }


            }
            else
            {

                Debug.DrawRay(this.transform.position + rayCastEnemy, this.transform.forward * rayCastEnemyDistancia, Color.green);
                characterVisible = false;
                // The enemy moves forward only when the ray hits nothing within range.
                rig.AddForce(this.transform.forward * velocidad);
                go_CanvasAvisoAtaqueEnemigo.SetActive(false);

                this.transform.position = pos;
                characterFront = false;
            }

            // A front dodge lands at +distanciaMinima on x from the player and a back dodge at
            // -distanciaMinima. This repeats each step until it succeeds.
            if (golpeFrente)
            {
                enemigoTP(distanciaMinima, Vector3.right);
            }


            if (golpeEspalda)
            {
                enemigoTP(-distanciaMinima, Vector3.right);
            }

        }



        // Checked even while Stop is set or the player is dead, so lives removed by lineas still
        // lead to destruction.
        if (vida <= 0)
        {


            // Both fill amounts are clamped to 1, so extra kills past a full bar add nothing.
            gameManager.imgCargaUltiS.fillAmount += script_Character.cargaHabilidadS;
            gameManager.imgCargaUltiW.fillAmount += script_Character.cargaHabilidadW;



            gameManager.Score += scoreKill;

            Destroy(this.gameObject);
        }


        // Turns toward the player. Slerp clamps its factor to 1, so with a 0.02 s step (factor 2)
        // the turn completes in a single step.
        var vector = Quaternion.LookRotation(gameManager.Go_Character.transform.position - this.transform.position);
        vector.x = 0;
        vector.z = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, vector, Time.deltaTime * 100f);










    }


    /// <summary>
    /// OnTriggerStay fires every physics step while the kick overlaps, so a kick held across
    /// several steps with Damage on can remove several lives. The vida &gt;= 1 test keeps the
    /// GetChild index at 0 or above.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {


        if (other.gameObject.tag == "patada")

        {
            if (gameManager.Script_Character.Damage && vida >= 1)
            {

                this.panelVidas.transform.GetChild(vida - 1).GetComponent<Image>().color = new Color(0, 0, 0, 100);
                vida--;

                gameManager.Score += scoreDano;

                tiempoDeAtaque = Random.Range(tiempoDeAtaqueMinimo, tiempoDeAtaqueMaximo);
                tiempoPasado = tiempoDeAtaque;

                anim_Enemigo.SetTrigger("IsDano");

                // Only a surviving enemy dodges. At 0 the next FixedUpdate destroys it.
                if (vida > 0)
                {
                    jumpEnemy();
                }
            }
        }
    }



    private void OnTriggerEnter(Collider other)
    {


        if (other.gameObject.tag == "Arma")

        {
            if (gameManager.Script_Character.Damage)
            {

                this.panelVidas.transform.GetChild(vida - 1).GetComponent<Image>().color = new Color(0, 0, 0, 100);
                vida--;



                gameManager.Score += scoreDano;


                // Parks the enemy off-scene, where it waits until enemigoTP places it beside the
                // player.
                this.transform.position = sacarEnemigoDeScena.transform.position;

                tiempoDeAtaque = Random.Range(tiempoDeAtaqueMinimo, tiempoDeAtaqueMaximo);
                tiempoPasado = tiempoDeAtaque;

                anim_Enemigo.SetTrigger("IsDano");
                if (vida > 0)
                {
                    jumpEnemy();
                }
            }

        }



    }

    void crearIconosVida(int vida)
    {
        for (int i = 0; i < vida; i++)
        {
            Instantiate(iconoVida, panelVidas.transform.position, Quaternion.identity).gameObject.transform.parent = panelVidas.transform;

        }
    }

    /// <summary>
    /// Random.Range with ints excludes the maximum, so num is 0 (back) or 1 (front) with even
    /// chance.
    /// </summary>
    void jumpEnemy()
    {
        int num = Random.Range(0, 2);
        Debug.Log(num);

        switch (num)
        {
            case 0:
                golpeEspalda = true;
                Debug.Log("back");
                break;

            case 1:
                golpeFrente = true;
                Debug.Log("front");

                break;


        }

    }

    void hacerdano()
    {
        // The enemy hurts the player only if the last ray step saw the player directly in front,
        // the enemy is not stopped and the player lives. The warning canvas is hidden either way.
        if (characterVisible == true && stop == false && !characterAnim.GetBool("IsDead") && characterFront)
        {

            this.GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            // Greys the life image at the current hit count and then advances the count shared
            // with CharacterScript.
            gameManager.Images_VidasCharacter[gameManager.ToquesDelEnemigo].color = new Color(0, 0, 0, 100);
            gameManager.ToquesDelEnemigo++;

            tiempoDeAtaque = Random.Range(tiempoDeAtaqueMinimo, tiempoDeAtaqueMaximo);
            tiempoPasado = tiempoDeAtaque;
        }
        go_CanvasAvisoAtaqueEnemigo.SetActive(false);


    }
    void enemigoTP(float dis,Vector3 direc)
    {
        // Landing spot base: the player's local position with y cleared, so the enemy is later
        // placed at height 1.
        Vector3 gobjc = go_Character.transform.localPosition;
        gobjc.y = 0;

        RaycastHit hit;
        // The ray starts at the player's offset point. Its direction's sign comes from dis, and no
        // length limit is given, so it reaches any collider on that side.
        if(Physics.Raycast(
        go_Character.transform.localPosition + gameManager.Script_Character.raycastVectors,
            direc * dis, out hit
            ))
        {
            if (hit.transform.tag == "Enemy" && hit.transform.gameObject== false)
            {
                this.transform.position = sacarEnemigoDeScena.transform.position;


                Debug.DrawRay(
                    go_Character.transform.localPosition + gameManager.Script_Character.raycastVectors,
                    direc * dis, Color.red);

                // The enemy stays parked and the next step retries a little further out. For
                // example, from a base of 2 it grows by 0.1 per step until it passes 10, then
                // returns to 2.
                if (distanciaMinima > 10 || distanciaMinima < -10)
                {

                    distanciaMinima = distanciaEsquinve;
                }
                else
                {
                    distanciaMinima += 0.1f;
                }
            }
            else
            {
                Debug.DrawRay(
                    go_Character.transform.localPosition
                    + gameManager.Script_Character.raycastVectors,
                direc * dis, Color.blue);

                // For example, with the player at (4, 2, 0) and dis = -1.5, the enemy lands at
                // (2.5, 1, 0). The flags clear, so the dodge stops.
                this.transform.localPosition = gobjc + new Vector3(dis, 1, 0);

                golpeEspalda = false;
                golpeFrente = false;
                distanciaMinima = distanciaEsquinve;
            }


        }
        else
        {

            Debug.DrawRay(
                   go_Character.transform.localPosition + gameManager.Script_Character.raycastVectors,
                   direc * dis, Color.blue);

            this.transform.localPosition = gobjc + new Vector3(dis, 1, 0);

            golpeEspalda = false;
            golpeFrente = false;
            distanciaMinima = distanciaEsquinve;
        }

    }
}
