// The scene table: what each scene holds at start (engine scenes are not written as files).
using System;
using System.Collections.Generic;
using System.Linq;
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

	/// The actor level-up panel (menu and run): two stat rows and six hearts on each side.
	public static void Levelup(UILevelup lv)
	{
		foreach (LevelUpPanel side in new[] { lv.m_lvBefore, lv.m_lvAfter }) {
			Engine.SetListSize(side, "m_txtInfo", 2);
			Engine.SetListSize(side.m_hp, "m_heartIcon", 6);
			Hearts(side.m_hp.m_heartIcon);
		}
	}

	/// Each heart lights its sprite while its toggle is on (NGUI's active sprite).
	public static void Hearts(IEnumerable<GameObject> icons)
	{
		foreach (GameObject icon in icons) {
			UIToggle toggle = Add<UIToggle>(icon);
			GameObject heart = Child(icon, "heart", typeof(UISprite));
			heart.GetComponent<UISprite>().spriteName = "icon_heart";
			heart.SetActive(false);
			toggle.onChange.Add(new EventDelegate(() => heart.SetActive(toggle.value)));
		}
	}

	/// The level-up panel (menu and run): the level row and three stat rows, whose title, old value, arrow
	/// and new value fade in one after another (each fade's end starts the next), then the next row; they
	/// rest hidden.
	public static void Upgrade(UpgradeShow up)
	{
		Engine.SetListSize(up, "m_info", 3);
		NumAddPanel[] rows = up.m_info.Prepend(up.m_level).Select(Add<NumAddPanel>).ToArray();
		for (int i = 0; i < rows.Length; i++) {
			Fade(rows[i].m_title, rows[i].SetTitleFinish);
			Fade(rows[i].m_num1, rows[i].SetNum1Finsh);
			Fade(rows[i].m_arrow.transform, rows[i].SetArrowFinsh);
			Fade(rows[i].m_num2, i + 1 < rows.Length ? rows[i + 1].StartEffect : null);
			rows[i].ClearEffect();
		}

		void Fade(Component c, EventDelegate.Callback next)
		{
			TweenAlpha fade = Add<TweenAlpha>(c);
			fade.from = 0f;
			fade.enabled = false;
			if (next != null) fade.onFinished.Add(new EventDelegate(next));
		}
	}

	/// The script on an object: the one it has, else added (as the scene's object carries it).
	public static T Add<T>(GameObject go) where T : Component => Program.Has<T>(go) ?? go.AddComponent<T>();
	public static T Add<T>(Component c) where T : Component => Add<T>(c.gameObject);
}
