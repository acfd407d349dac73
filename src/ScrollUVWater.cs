using UnityEngine;

/// <summary>
/// Scrolls the first material's main texture by AnimatRate units per second.
/// </summary>
public class ScrollUVWater : MonoBehaviour {
	public Vector2 AnimatRate = new Vector2(0.0f, 0.0f);
	
	private Vector2 UVOffs = Vector2.zero;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The offset accumulates every frame and is never wrapped back into 0–1.
		UVOffs += (AnimatRate * Time.deltaTime);
		GetComponent<Renderer>().materials[0].SetTextureOffset ("_MainTex", UVOffs);
		
	}
}
