/*
 * Keeps the player's coin total between sessions by storing it in PlayerPrefs.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static void SaveCoin(int coin)
    {
        PlayerPrefs.SetInt("Coin", coin);
    }

    public static int LoadCoin()
    {
        // Returns 0 when no coin total has been saved yet.
        return PlayerPrefs.GetInt("Coin");
    }
}
