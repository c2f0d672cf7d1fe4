// Stand-in for NGUI's UISlider: a value from 0 to 1; onChange runs when it changes on an active slider.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	public float value {
		get { return mValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			if (enabled && gameObject.activeInHierarchy) EventDelegate.Execute(onChange);
		}
	}
}
