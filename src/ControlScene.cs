/*
 * On the first key press, plays a button sound and loads the Shop scene half a second later.
 */
using UnityEngine;

public class ControlScene : MonoBehaviour {

    public AudioClip sfxButton;
    bool oneshotSfx = false;

	// Update is called once per frame
	void Update () {
        if (Input.anyKeyDown && !oneshotSfx)
        {
            AudioSource.PlayClipAtPoint(sfxButton, Vector3.zero);
            Invoke("LoadScene", 0.5f);
            // Blocks repeat sounds and loads.
            oneshotSfx = true;
        }
	}

    void LoadScene()
    {
       Application.LoadLevel("Shop");
    }
}
