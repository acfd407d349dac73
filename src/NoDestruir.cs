/*
 * Keeps an FPS counter alive across scene loads and refreshes its text about ten times a second
 * with the average frame rate.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class NoDestruir : MonoBehaviour
{

    int frameCount = 0;
    float timeCount = 0.0f;
    private float refreshtime = 0.1f;
    public Text fpsText_Text;

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    private void FixedUpdate()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Counts frames until at least 0.1 s has passed, then shows frames divided by elapsed
        // time; for example, 6 frames in 0.1 s shows 60.00. The frame that does the calculation is
        // not itself counted.
        if (timeCount < refreshtime)
        {
            timeCount += Time.deltaTime;
            frameCount++;
        }
        else
        {
            float fps = frameCount / timeCount;
            frameCount = 0;
            timeCount = 0f;
            fpsText_Text.text = "FPS/ " + fps.ToString("n2");
        }
    }
 
}
