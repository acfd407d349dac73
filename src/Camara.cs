using UnityEngine;

public class Camara : MonoBehaviour
{
    GameObject go_Character;
    public Vector3 ajusteDeCameraV3;
    // Use this for initialization
    void Start()
    {
        go_Character = GameObject.Find("Character");
    }
    // Update is called once per frame
    void Update()
    {
        // Follows Character every frame at a fixed offset, with no smoothing or lag.
        transform.position = go_Character.transform.position + ajusteDeCameraV3;
    }
}
