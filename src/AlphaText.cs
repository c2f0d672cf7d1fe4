/*
 * Pulses a grey GUI texture's alpha along a sine wave.
 */
using UnityEngine;

public class AlphaText : MonoBehaviour {

    public float speedFade;
    float count = 0;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        count += speedFade * Time.deltaTime;
        // Alpha spans -0.5 to 0.5; speedFade sets the rate.
        this.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, Mathf.Sin(count) * 0.5f); 
	}
}
