// Stand-in for NGUI's UIWidget, UILabel, UISprite and UIAtlas: widgets keep their state, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public float alpha { get { return color.a; } set { color.a = value; } }

	// Shown when enabled, active and not faded out: the alpha seen is this alpha times that of every
	// widget on this object and its parents (a widget on a parent also stands in for NGUI's panel alpha).
	public bool isVisible {
		get {
			float a = 1f;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (UIWidget w in t.gameObject.GetComponents<UIWidget>()) a *= w.alpha;
			return enabled && gameObject.activeInHierarchy && a > 0.001f;
		}
	}

	// No atlas sizes here: rounds position and scale to whole units as NGUI does.
	public virtual void MakePixelPerfect() {
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
		Vector3 s = transform.localScale;
		transform.localScale = new Vector3(Mathf.Round(s.x), Mathf.Round(s.y), 1f);
	}
}

public class UILabel : UIWidget {
	string mText = "";
	public int fontSize = 16;

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget {
	float mFill = 1f;
	public string spriteName;

	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

public class UIAtlas : MonoBehaviour {
}
