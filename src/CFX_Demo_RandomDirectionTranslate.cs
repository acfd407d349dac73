/*
 * Moves the object each frame along a direction fixed at start, optionally adding Physics.gravity
 * as extra movement, both in local space by default.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public float speed = 30;
    public bool gravity = false;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;

    Vector3 dir;

    // Use this for initialization
    void Start()
    {
        // Three random angles are treated as a vector, normalized, masked per component by axis,
        // then offset by baseDir; with axis zero only baseDir remains.
        dir = new Vector3(Random.Range(0, 360f), Random.Range(0, 360f), Random.Range(0, 360f)).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);
        if (gravity)
            transform.Translate(Physics.gravity * Time.deltaTime);
    }
}
