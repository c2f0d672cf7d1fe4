// The scene table: what each scene holds at start (engine scenes are not written as files).
using System;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Splash", () => {
			Root("GameStart", typeof(GameStart));
			Root("SplashEnd", typeof(SplashEnd));
			Root("NetworkManger", typeof(NetworkManger));	// kept across scenes, so made once
		});
		Engine.RegisterScene("loading", () => Root("loading", typeof(loading)));
		Engine.RegisterScene("UIPlayerSelect", MenuScene.Build);
		Engine.RegisterScene("GameScene", RunScene.Build);
	}

	/// A root object carrying the scripts, named as in the scene.
	public static GameObject Root(string name, params Type[] scripts)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	/// A child object carrying the scripts.
	public static GameObject Child(GameObject parent, string name, params Type[] scripts)
	{
		GameObject go = Root(name, scripts);
		go.transform.parent = parent.transform;
		return go;
	}
}
