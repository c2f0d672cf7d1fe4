using UnityEngine;

public class SetFPS : MonoBehaviour {
	
	//Target FPS?
	public int fpsTarget;

	// Use this for initialization
	void Start () {
		// Applied once at start; later edits to fpsTarget in the inspector have no effect.
		Application.targetFrameRate = fpsTarget;
	}
}
