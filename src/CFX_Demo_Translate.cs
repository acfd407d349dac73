/*
 * Picks a random local orientation at start, then moves the object along axis in its own local
 * space at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour {
	
	public float speed = 30;
    public Vector3 rotation = Vector3.forward;
    public bool gravity = false;
    public Vector3 axis = Vector3.forward;

    Vector3 dir;
	
	// Use this for initialization	
	void Start () {
        dir = new Vector3(Random.Range(0, 360f), Random.Range(0, 360f), Random.Range(0, 360f));
        // Scale keeps only the angles whose rotation component is nonzero; with the default
        // forward only the Z angle survives.
        dir.Scale(rotation);
        transform.localEulerAngles = dir;

    }
	
	// Update is called once per frame
	void Update () {
		transform.Translate( axis * speed * Time.deltaTime, Space.Self);		
		
	}
}
