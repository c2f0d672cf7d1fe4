/*
 * Records the target scene name, then opens the loading scene that loads it.
 */
using UnityEngine;

public class Globe{

    public static bool isloading = false;
	static public string loadName = "UIPlayerSelect";
	static public void LoadLevel (string scenename)
	{
		loadName = scenename;
		
		Application.LoadLevel("loading");
	}
}
