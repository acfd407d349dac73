/*
 * Runs the mace-carrying enemy from Update. While it is not stopped and the player lives, it casts
 * a ray forward. On the player it attacks, switching to the "GolpeFuerte" strike when two random
 * rolls in 0..499 match. On something else, or on nothing, it walks, and the mace is untagged on
 * both the blocked path and the stopped path. The rolls are redrawn every tiempoRefrescarUlti
 * seconds and after each strong strike. The mace hurts the player only between onTag and offTag,
 * which this file does not call. "Arma" hits while CharacterScript.Damage is on cost a life, park
 * the enemy off-scene and make it dodge like EnemyScript. The enemy is destroyed at zero lives.
 */
using UnityEngine;
using UnityEngine.UI;

public class OniScript : MonoBehaviour
{
    GameManager gameManager;

    public Vector3 raycastVectores;

    public float raycastDistancia;

    public LayerMask laterMask;

    Animator anim;

    Rigidbody rig;

    public float velocidad;


    GameObject go_CanvasAvisoAtaqueEnemigo;
    GameObject go_CanvasVidasEnemigo;


    GameObject sacarEnemigoDeScena;


    public GameObject panelVidas;

    /// <summary>
    /// Lives remaining. lineas can lower it too, and the icon at index vidas - 1 is greyed on each
    /// loss.
    /// </summary>
    public int vidas;
    public GameObject iconoVida;

    float tiempoDeAtaque;

    float tiempoPasado;


    public float tiempoDeAtaqueMinimo;
    public float tiempoDeAtaqueMaximo;

    bool golpeFrente;
    bool golpeEspalda;

    float distanciaMinima;

    GameObject go_Character;

    public float distanciaEsquinve;

    /// <summary>
    /// Score for a hit that leaves at least one life. The killing hit adds nothing.
    /// </summary>
    public int puntos;

    /// <summary>
    /// Both rolls start at 0, so they match and the first sight of the player before any refresh
    /// brings the strong strike. Each later refresh gives two draws from 500 values, which match
    /// with chance 1 in 500.
    /// </summary>
    int randonAtaqueUlti1;

    int randonAtaqueUlti2;

    public float tiempoRefrescarUlti;

    /// <summary>
    /// Countdown to the next roll refresh. It runs even while the enemy is stopped.
    /// </summary>
    float tiempoRefrescarUltiSave;

    /// <summary>
    /// Its tag decides whether CharacterScript counts contact as a hit: "MazoTag" hurts, "Untagged"
    /// does not.
    /// </summary>
    public GameObject go_mazo;

    bool stop;

    AudioSource audioGolpes;
    public AudioClip[] golpes;


    public bool Stop { get => stop; set => stop = value; }
    public Rigidbody Rig { get => rig; set => rig = value; }



    // Start is called before the first frame update
    void Start()
    {

        anim = GetComponent<Animator>();
        rig = GetComponent<Rigidbody>();
        gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();

        go_CanvasAvisoAtaqueEnemigo = this.transform.GetChild(1).gameObject;
        go_CanvasVidasEnemigo = this.transform.GetChild(0).gameObject;


        distanciaMinima = distanciaEsquinve;




        go_Character = GameObject.FindWithTag("Player");
        crearIconosVida(vidas);



        go_CanvasAvisoAtaqueEnemigo.SetActive(false);

        audioGolpes = GetComponent<AudioSource>();

        sacarEnemigoDeScena = GameObject.FindWithTag("SacarEnemigoDeScenaTag");
        tiempoDeAtaque = Random.Range(tiempoDeAtaqueMinimo, tiempoDeAtaqueMaximo);
        tiempoPasado = tiempoDeAtaque;

        tiempoRefrescarUltiSave = tiempoRefrescarUlti;



    }

    // Update is called once per frame
    void Update()
    {

        tiempoRefrescarUltiSave -= Time.deltaTime;

        // Destroy takes effect at the end of the frame, so the rest of Update still runs this
        // frame.
        if (vidas <= 0)
        {
            Destroy(this.gameObject);

        }




        // Once the timer runs out both rolls are redrawn and the timer reset.
        if (tiempoRefrescarUltiSave <= 0)
        {
            randonAtaqueUlti1 = Random.Range(0, 500);
            randonAtaqueUlti2 = Random.Range(0, 500);

            tiempoRefrescarUltiSave = tiempoRefrescarUlti;
        }



        // Stopping or a dead player cancels walk and attack. The block below is the opposite case,
        // and the final else untags the mace.
        if (stop || gameManager.Anim_Character.GetBool("IsDead"))
        {
            anim.SetBool("Caminar", false);
            anim.SetBool("IsAtaque", false);
        }
        if (!stop && !gameManager.Anim_Character.GetBool("IsDead"))
        {



            Debug.DrawRay(this.transform.position + raycastVectores, this.transform.forward);


            RaycastHit hit;
            if (Physics.Raycast(

        this.transform.position + raycastVectores,
        this.transform.forward, out hit,
        raycastDistancia,
         laterMask
        ))
            {
                if (hit.transform.gameObject.tag == "Player")
                {
                    // Checks the player's own Animator, in addition to the GameManager check
                    // above.
                    if (!go_Character.GetComponent<Animator>().GetBool("IsDead"))
                    {

                        Debug.DrawRay(this.transform.position + raycastVectores, this.transform.forward * raycastDistancia, Color.red);


                        if (randonAtaqueUlti1 == randonAtaqueUlti2)
                        {
                            anim.SetBool("Caminar", false);
                            anim.SetBool("IsAtaque", false);
                            anim.SetTrigger("GolpeFuerte");
                            // Rerolls after a strong strike, so the next one needs either a fresh
                            // match after a refresh or equal rolls by chance here.
                            randonAtaqueUlti1 = Random.Range(0, 500);
                            randonAtaqueUlti2 = Random.Range(0, 500);

                        }
                        else
                        {

                            anim.SetBool("Caminar", false);
                            anim.SetBool("IsAtaque", true);
                        }




                        go_CanvasAvisoAtaqueEnemigo.SetActive(true);
                    }
                    else if (hit.transform.gameObject.name != this.gameObject.name)
                    {

                        anim.SetBool("Caminar", false);
                        anim.SetBool("IsAtaque", false);
                    }


                }
                else
                {
                    // Ignores a hit on an object with this enemy's own name. Otherwise it walks
                    // and disarms the mace.
                    if (hit.transform.gameObject.name != this.gameObject.name)
                    {
                        anim.SetBool("Caminar", true);
                        go_mazo.tag = "Untagged";
                        go_CanvasAvisoAtaqueEnemigo.SetActive(false);
                    }

                }


            }
            else
            {
                anim.SetBool("Caminar", true);
                anim.SetBool("IsAtaque", false);
                go_CanvasAvisoAtaqueEnemigo.SetActive(false);
            }

            // As in the basic enemy, the dodge repeats every frame until enemigoTP manages a
            // landing.
            if (golpeFrente)
            {
                enemigoTP(distanciaMinima, Vector3.right);
            }


            if (golpeEspalda)
            {
                enemigoTP(-distanciaMinima, Vector3.right);
            }
            var vector = Quaternion.LookRotation(gameManager.Go_Character.transform.position - this.transform.position);
            vector.x = 0;
            vector.z = 0;
            // Slerp clamps its factor to 1. At 60 fps the factor is about 1.67, so the enemy faces
            // the player at once.
            transform.rotation = Quaternion.Slerp(transform.rotation, vector, Time.deltaTime * 100f);
            Vector3 pos = new Vector3(this.transform.position.x, this.transform.position.y, 0);
            pos.y = this.transform.position.y;
            // Keeps x and y and pins z to 0.
            this.transform.position = pos;

        }
        else
        {
            anim.SetBool("Caminar", false);
            go_mazo.tag = "Untagged";
        }



        Quaternion rotation2 = Quaternion.LookRotation(-Vector3.forward);
        rotation2.x = 0;
        rotation2.z = 0;

        go_CanvasAvisoAtaqueEnemigo.transform.rotation = rotation2;
        go_CanvasVidasEnemigo.transform.rotation = rotation2;



    }

    void crearIconosVida(int vida)
    {
        for (int i = 0; i < vida; i++)
        {
            Instantiate(iconoVida, panelVidas.transform.position, Quaternion.identity).gameObject.transform.parent = panelVidas.transform;

        }
    }

    private void OnTriggerEnter(Collider other)
    {



        if (other.gameObject.tag == "Arma")

        {

            if (gameManager.Script_Character.Damage)
            {

                // Destroy is deferred to the end of the frame, so a hit at 0 lives returns at once.
                if (vidas <= 0) { Destroy(this.gameObject); return; }

                // Greys the icon for the life being lost, then lowers the count.
                this.panelVidas.transform.GetChild(vidas - 1).GetComponent<Image>().color = new Color(0, 0, 0, 100);
                vidas--;



                // Parks the enemy off-scene before the dodge picks where it reappears.
                this.transform.position = sacarEnemigoDeScena.transform.position;

                tiempoDeAtaque = Random.Range(tiempoDeAtaqueMinimo, tiempoDeAtaqueMaximo);
                tiempoPasado = tiempoDeAtaque;

                anim.SetTrigger("Dano");
                if (vidas > 0)
                {
                    gameManager.Score += puntos;
                    jumpEnemy();
                }
            }

        }



    }


    void jumpEnemy()
    {
        // Random.Range(0, 2) gives 0 (back) or 1 (front).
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



    void enemigoTP(float dis, Vector3 direc)
    {
        Vector3 gobjc = go_Character.transform.localPosition;
        gobjc.y = 0;

        RaycastHit hit;
        // Ray from the player's offset point toward the chosen side, with no length limit. The
        // sign of dis picks the side.
        if (Physics.Raycast(
        go_Character.transform.localPosition + gameManager.Script_Character.raycastVectors,
            direc * dis, out hit
            ))
        {
            if (hit.transform.tag == "Enemy" && hit.transform.gameObject == false)
            {
                this.transform.position = sacarEnemigoDeScena.transform.position;


                Debug.DrawRay(
                    go_Character.transform.localPosition + gameManager.Script_Character.raycastVectors,
                    direc * dis, Color.red);

                // Widens the search by 0.1 per frame while blocked and returns to
                // distanciaEsquinve once past ±10.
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

                // Lands half a unit up beside the player, then pushes back along its own backward
                // axis with force 90.
                this.transform.localPosition = gobjc + new Vector3(dis, 0.5f, 0);
                rig.AddForce(-this.transform.forward * 90);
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

            this.transform.localPosition = gobjc + new Vector3(dis, 0.5f, 0);
            rig.AddForce(-this.transform.forward * 90);
            golpeEspalda = false;
            golpeFrente = false;
            distanciaMinima = distanciaEsquinve;
        }

    }

    /// <summary>
    /// onTag arms the mace and offTag disarms it. Between the two, CharacterScript treats mace
    /// contact as a hit on the player.
    /// </summary>
    void onTag()
    {
        go_mazo.tag = "MazoTag";

    }

    void offTag()
    {
        go_mazo.tag = "Untagged";

    }

    public void activatrSonido(int golpeInt)
    {

        // golpeInt must be a valid index into golpes.
        audioGolpes.PlayOneShot(golpes[golpeInt]);
    }
}
