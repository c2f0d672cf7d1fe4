using UnityEngine;

/// <summary>
/// When the splash fade ends, the "loading" scene loads.
/// </summary>
public class SplashEnd : MonoBehaviour {
    public TweenAlpha ac;
	// Use this for initialization
	void Start () {
        ac.SetOnFinished(LoadNext);
        // Cleared at startup, before anything that reads it.
        PlayerData.m_isBack = false;
	}

    void LoadNext()
    {
        Application.LoadLevel("loading");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
