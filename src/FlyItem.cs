using UnityEngine;

/// <summary>
/// Holds only scene references for a count label and a piece object; there is no logic.
/// </summary>
public class FlyItem : MonoBehaviour {

    public UILabel number_;
    public GameObject chip_;
	// Use this for initialization
	void Start () {
	
	}
}
