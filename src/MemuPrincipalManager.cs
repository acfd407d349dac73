using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MemuPrincipalManager : MonoBehaviour
{

    public GameObject canvasOpciones;
    
    private void Awake()
    {
        // The clone's Awake runs at once, before Start removes it. So whatever the prefab does on
        // Awake happens once at menu load without leaving the canvas on screen.
        Instantiate(canvasOpciones);
    }

    // Start is called before the first frame update
    void Start()
    {
        Destroy(GameObject.Find(canvasOpciones.name + "(Clone)"));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
