/*
 * Holds the play scene's shared state. On Start it finds the player, the score text and the life
 * panel by tag. Each physics step it shows the score, and when the enemy hit count reaches three
 * it starts game over once. Public properties expose the score, hit count, character animator and
 * enemy and spawn lists to other components, and this class reacts to the values they hold. Escape
 * toggles a pause canvas and freezes time, and two ultimate-charge images stay dark until their
 * fill reaches full.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    GameObject go_Character;
    int int_Score;
    Text text_Score;
    CharacterScript script_Character;

    Animator anim_Character;

    GameObject go_panelVidasCharacter;

    /// <summary>
    /// imagenesDeLaVida fills only the first three slots, so the serialized array needs at least
    /// three elements.
    /// </summary>
    [SerializeField] private Image[] images_VidasCharacter;
    /// <summary>
    /// Counts hits on the player; three or more ends the run. Nothing in this class resets it.
    /// </summary>
    int toquesDelEnemigo = 0;

    [SerializeField] GameObject go_PanelGameOver;
    Text text_ScoreGameOver;
    public GameObject canvasEsc;

    GameObject[] enemyList;
    List<GameObject> enemyListAreaR;
    List<GameObject> enemyListAreaL;
    GameObject[] spawnList;

    public GameObject habilidadWareaR;
    public GameObject habilidadWareaL;

    public Image imgCargaUltiW;
    public Image imgCargaUltiS;

    Color imgCargaUltiWColor;
    Color imgCargaUltiSColor;
    
    #region Getters&Setters
   public int Score{

        set { int_Score = value; }
        get { return int_Score; }
    }
    public CharacterScript Script_Character
    {
        get { return script_Character; }
        set { script_Character = value; }
    }
    
    public Animator Anim_Character
    {
        set { anim_Character = value; }
        get { return anim_Character; }
    }
    
    public Image[] Images_VidasCharacter
    {
        set { images_VidasCharacter = value; }
        get { return images_VidasCharacter; }
    }
    
    public int ToquesDelEnemigo
    {
        set { toquesDelEnemigo = value; }
        get { return toquesDelEnemigo; }
    }


    public GameObject Go_PanelGameOver
    {
        set { go_PanelGameOver = value; }
        get { return go_PanelGameOver; }
    }

    
    public GameObject Go_Character
    {
        set { go_Character = value; }
        get { return go_Character; }
    }

    public GameObject[] EnemyList
    {
        set { enemyList = value; }
        get { return enemyList; }
    }
    
    public GameObject[] SpawnList
    {
        set { spawnList = value; }
        get { return spawnList; }
    }
    
    
    public List<GameObject> EnemyListAreaR
    {
        set { enemyListAreaR = value; }
        get { return enemyListAreaR; }
    }
    
    public List<GameObject> EnemyListAreaL
    {
        set { enemyListAreaL = value; }
        get { return enemyListAreaL; }
    }
    #endregion
    
    
    
    // Start is called before the first frame update
    void Start()
    {
        int_Score = 0;
        go_Character = GameObject.FindWithTag("Player");
        anim_Character = go_Character.GetComponent<Animator>();
        go_panelVidasCharacter = GameObject.FindWithTag("PanelVidasCharacterTag");
        script_Character = go_Character.GetComponent<CharacterScript>();
        text_Score = GameObject.FindWithTag("Score").GetComponent<Text>();
        
        // The game-over score Text is the first child of the first child of the panel; the panel
        // is then hidden until death.
        text_ScoreGameOver = go_PanelGameOver.transform.GetChild(0)
            .transform.GetChild(0).GetComponent<Text>();
        go_PanelGameOver.SetActive(false);
        
        // The starting colours are stored so Update can restore them when a charge bar fills.
        imgCargaUltiWColor = imgCargaUltiW.color;
        imgCargaUltiSColor = imgCargaUltiS.color;

        // Both bars start black and empty.
        imgCargaUltiW.color = new Color(0f,0f,0f,60f);
        imgCargaUltiS.color = new Color(0f,0f,0f,60f);
        
        imgCargaUltiW.fillAmount = 0f;
        imgCargaUltiS.fillAmount = 0f;
        
        imagenesDeLaVida();


    }

    float tiempoGameOver = 1f;
    
    void FixedUpdate()
    {
        // The text is rewritten every physics step, not only when the score changes.
        text_Score.text = int_Score.ToString();

        // The IsDead check makes this branch run once. The first time it sets the animator bool,
        // so later steps skip it.
        if (toquesDelEnemigo >= 3 && !anim_Character.GetBool("IsDead"))
        {   
            go_PanelGameOver.SetActive(true);
            anim_Character.SetBool("IsDead", true);
            anim_Character.SetTrigger("IsDeadTri");
     
            text_ScoreGameOver.text = int_Score.ToString();
        }

        
        
    }
    

    void Update()
    {
        // Escape opens the pause canvas and stops time only when no pause canvas exists and the
        // player is alive. A second Escape closes it and resumes time, unless an options canvas is
        // open over it. After death Escape does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!GameObject.Find(canvasEsc.name + "(Clone)") && !anim_Character.GetBool("IsDead"))
            {
                Instantiate(canvasEsc);
                Time.timeScale = 0f;
            }
            else if (GameObject.Find(canvasEsc.name + "(Clone)") && !anim_Character.GetBool("IsDead") 
                    && !GameObject.Find("CanvasOpciones(Clone)"))
            {
                Destroy(GameObject.Find(canvasEsc.name + "(Clone)"));
                Time.timeScale = 1f;
            }
        }

        // Once a charge image is full it gets its stored colour back. Only Start turns it black,
        // so it stays coloured after that.
        if (imgCargaUltiW.fillAmount >= 1f)
        {
            imgCargaUltiW.color = imgCargaUltiWColor;
        }
        
        if (imgCargaUltiS.fillAmount >= 1f)
        {
            imgCargaUltiS.color = imgCargaUltiSColor;
        }

    }
    
    /// <summary>
    /// Needs the life panel to have at least three children, in order; each child must carry an
    /// Image.
    /// </summary>
    void imagenesDeLaVida(){
        images_VidasCharacter[0] = go_panelVidasCharacter.transform.GetChild(0).
            GetComponent<Image>();
        images_VidasCharacter[1] = go_panelVidasCharacter.transform.GetChild(1).
            GetComponent<Image>();
        images_VidasCharacter[2] = go_panelVidasCharacter.transform.GetChild(2).
            GetComponent<Image>();
    }
}
