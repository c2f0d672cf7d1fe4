/*
 * Shows only the character whose index is saved under SelectPlayer.
 */
using UnityEngine;

public class TitleCharacter : MonoBehaviour {

    public GameObject[] players;

	// Use this for initialization
	void Start () {
        for (int i = 0; i < players.Length; i++)
        {
            players[i].SetActive(false);
        }
 
        // A missing key yields index 0.
        players[PlayerPrefs.GetInt("SelectPlayer")].SetActive(true);
	}
}
