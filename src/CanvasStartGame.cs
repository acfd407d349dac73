using UnityEngine;

public class CanvasStartGame : MonoBehaviour
{
    Animator anim;
    public string nombreAnim;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();


    }
    // Update is called once per frame
    void Update()
    {

        // Destroys the banner as soon as layer 0 leaves the named state.
        if (!(anim.GetCurrentAnimatorStateInfo(0).IsName(nombreAnim)))
        {
            Destroy(gameObject);

        }
    }
}
