// Stand-in for NGUI's UIButton: an enabled button runs its onClick list when clicked; its sprite shows normalSprite.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();
	string mNormal;

	// A disabled button takes no clicks (NGUI turns off its collider; here the component itself).
	public bool isEnabled { get { return enabled; } set { enabled = value; } }

	// The button's sprite shows the normal sprite while the button is not held down.
	public string normalSprite {
		get { return mNormal; }
		set {
			mNormal = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	public string pressedSprite { get; set; }

	void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}
