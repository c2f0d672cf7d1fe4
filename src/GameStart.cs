/*
 * Calls SceneData.Init once when the object starts.
 */
using UnityEngine;

public class GameStart : MonoBehaviour {


	// Use this for initialization
	void Start () {
        SceneData.Init();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
