/*
 * Starts loading build scene 2 asynchronously as soon as the object starts, and updates the slider
 * from the load progress every frame until the load finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class CargarScena : MonoBehaviour
{
    float CargaFalsa = 2f;
    public Slider slider;
    public GameObject negro;

    void Update()
    {
		;
    }


    void Start()
    {
        LoadLevel(2);
    }
    public void LoadLevel(int sceneIndex)
    {
        StartCoroutine(LoadAsynchronusly(sceneIndex));
    }
    IEnumerator LoadAsynchronusly(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);

        while (!operation.isDone)
        {
            // Dividing by 0.9 and clamping maps progress to 0 to 1; for example 0.45 becomes 0.5,
            // and 0.9 or above shows a full slider.
            float Progrees = Mathf.Clamp01(operation.progress / 0.9f);
            Debug.Log(Progrees);
            slider.value = Progrees;
            yield return null;



        }

    }
}
