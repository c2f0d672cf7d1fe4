// Stand-in for NGUI's UITweener: a tween played once, advanced each frame by unscaled time, applied through Sample.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mWait;
	float mFactor;
	float mDirection = 1f;

	float amountPerDelta { get { return duration > 0f ? mDirection / duration : mDirection * 1000f; } }

	void Update() {
		float dt = Time.unscaledDeltaTime;
		if (!mStarted) { mStarted = true; mWait = delay; }
		if (mWait > 0f) { mWait -= dt; return; }
		mFactor += amountPerDelta * dt;
		if (duration == 0f || mFactor > 1f || mFactor < 0f) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
			// The finished list runs once; callbacks may set a new list, the old callbacks stay on it.
			List<EventDelegate> done = onFinished;
			onFinished = new List<EventDelegate>();
			EventDelegate.Execute(done);
			foreach (EventDelegate ed in done) EventDelegate.Add(onFinished, ed);
		} else Sample(mFactor);
	}

	// The delay counts again when a disabled tween is enabled.
	void OnDisable() { mStarted = false; }

	public void Play(bool forward) {
		mDirection = forward ? 1f : -1f;
		if (!enabled) { enabled = true; mStarted = false; }
		Sample(mFactor);
	}

	// Plays the other way: backwards once it has moved, forwards from the start.
	public void Toggle() {
		mDirection = mFactor > 0f ? -mDirection : 1f;
		enabled = true;
	}

	public void ResetToBeginning() {
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor);
	}

	public void SetOnFinished(EventDelegate.Callback del) {
		onFinished.Clear();
		EventDelegate.Add(onFinished, del);
	}

	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
	public void RemoveOnFinished(EventDelegate del) { EventDelegate.Remove(onFinished, del); }

	// Applies the value at factor f (0 = from, 1 = to).
	protected abstract void Sample(float f);

	// Gets or adds the tween on go and starts it forwards from the beginning.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}
}

// Stand-in for NGUI's TweenAlpha: fades the widget on its object (adds a plain UIWidget, NGUI's panel, if none).
public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	UIWidget target {
		get {
			UIWidget[] w = GetComponents<UIWidget>();
			return w.Length > 0 ? w[0] : gameObject.AddComponent<UIWidget>();
		}
	}

	public float value { get { return target.alpha; } set { target.alpha = value; } }

	protected override void Sample(float f) { value = Mathf.Lerp(from, to, f); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f) { comp.Sample(1f); comp.enabled = false; }
		return comp;
	}
}

// Stand-in for NGUI's TweenPosition: moves its object's local (or world) position.
public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	public Vector3 value {
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void Sample(float f) { value = from * (1f - f) + to * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		if (duration <= 0f) { comp.Sample(1f); comp.enabled = false; }
		return comp;
	}
}

// Stand-in for NGUI's TweenRotation: turns its object between two sets of Euler angles.
public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(from * (1f - f) + to * f); }
}

// Stand-in for NGUI's TweenScale: scales its object.
public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f) { transform.localScale = from * (1f - f) + to * f; }
}
