/*
 * Spawns enemies at its own position after a random delay and restarts the delay after each spawn.
 * It pauses while Stop is set or the player is dead.
 */
using UnityEngine;

public class SpawnerEnemy : MonoBehaviour
{
    public GameObject[] enemigos;
    [Range(1, 100)]
    public int tiempoMinomo;
    [Range(1, 100)]
    public int tiempoMaximo;
    float tiempoSpawn;
    float tiempoPasado;
    public int numeroSize;



    GameManager gameManager;
    int numEnemigo;

    bool stop = false;
    public bool Stop
    {
        get { return stop; }
        set { stop = value; }
    }

    public bool OniSpawn;
    
    
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        
        // Integer Random.Range excludes its maximum, so the delay is a whole number of seconds
        // from tiempoMinomo to tiempoMaximo minus 1; equal bounds give exactly that value. The
        // first spawn waits one full delay.
        tiempoSpawn = Random.Range(tiempoMinomo, tiempoMaximo);
        tiempoPasado = tiempoSpawn;
        
    }
    

    // Update is called once per frame
    void Update()
    {
        if (!stop && !gameManager.Anim_Character.GetBool("IsDead"))
        {
            tiempoPasado -= Time.deltaTime;

            if (tiempoPasado <= 0)
            {

                // In this mode only the first prefab spawns, and only while no copy of it exists.
                // Until then the timer stays at or below zero, so a new one spawns on the first
                // frame after the copy is gone.
                if (OniSpawn && !GameObject.Find(enemigos[0].name + "(Clone)"))
                {
                    Instantiate(enemigos[0], transform.position, transform.rotation);
                    tiempoSpawn = Random.Range(tiempoMinomo, tiempoMaximo);
                    tiempoPasado = tiempoSpawn;
                }
                else if (!OniSpawn)
                {
                    // Picks from the first numeroSize prefabs, with the upper bound excluded; a
                    // numeroSize larger than the array length can throw.
                    Instantiate(enemigos[Random.Range(0, numeroSize)], transform.position, transform.rotation);
                    tiempoSpawn = Random.Range(tiempoMinomo, tiempoMaximo);
                    tiempoPasado = tiempoSpawn;
                }
            }
        }
    }


    


}
