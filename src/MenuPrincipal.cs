/*
 * Button handlers for the main and pause menus. They load scenes, toggle the options and credits
 * canvases, quit the application, and close the menu object while setting the right time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuPrincipal : MonoBehaviour
{

    public GameObject verificarSalir;

    public GameObject canvasOpciones;

    GameManager gameManager;

    public GameObject canvasCreditos;
    
    private void Awake()
    {
        // Any scene using this needs an object tagged GameManager, or Awake throws.
        gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    public void cargarPartida(){
        // The time scale is reset here because a pause may have set it to 0, and Time.timeScale
        // keeps its value across scene loads.
        SceneManager.LoadScene(1);
        Time.timeScale = 1f;
    }

    public void opcionesDelJuego(){
        // Works as a toggle: it opens a copy when no clone exists and otherwise destroys the
        // existing one.
        if (!GameObject.Find(canvasOpciones.name + "(Clone)"))
        {
            Instantiate(canvasOpciones);
        }
        else if(GameObject.Find(canvasOpciones.name + "(Clone)"))
        {
            Destroy(GameObject.Find(canvasOpciones.name + "(Clone)"));
        }
    }

    public void Creditos()
    {
        
    }

    public void cargarMenuPrincipal(){
        SceneManager.LoadScene(0);
        Time.timeScale = 1f;
    }

    public void salirEscritorio(){
        Application.Quit();
    }
    
    public void salirMenuPrincipal(){
        SceneManager.LoadScene(0);
        Time.timeScale = 1f;

    }

    public void salirRecordar()
    {
        Instantiate(verificarSalir);
    }
    
    
    public void volver(){
        Time.timeScale = 1f;
        Destroy(gameObject);
    }
    
    /// <summary>
    /// When the GameManager has a pause canvas prefab assigned, closing this menu keeps time frozen
    /// unless the player is dead. Without one, time resumes.
    /// </summary>
    public void volverTime0(){
        if (gameManager.canvasEsc)
        {
            if (gameManager.Anim_Character.GetBool("IsDead"))
            {
                Time.timeScale = 1f;
            }
            else
            {
                Time.timeScale = 0f;
            }
        }
        else
        {
            Time.timeScale = 1f;
        }
        
        Destroy(gameObject);
    }

    public void activarCanvas()
    {
        // Shows or hides the credits canvas in place rather than creating a copy.
        if (canvasCreditos.activeSelf)
        {
            canvasCreditos.SetActive(false);
        }
        else if (!canvasCreditos.activeSelf)
        {
            canvasCreditos.SetActive(true);
        }
    }
}
