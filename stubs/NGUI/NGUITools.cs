// Stand-in for NGUI's NGUITools: helpers that add children and widgets and find the camera of a layer.
using UnityEngine;

public static class NGUITools {
	// A copy of prefab under parent at its origin, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// A new child "Sprite" of go with a 100x100 sprite (no atlas data here) drawn above the widgets already under go.
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName) {
		GameObject child = new GameObject("Sprite");
		child.layer = go.layer;
		child.transform.parent = go.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		child.transform.localScale = Vector3.one;
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, w.depth);
		UISprite sprite = child.AddComponent<UISprite>();
		sprite.depth = depth + 1;
		sprite.spriteName = spriteName;
		return sprite;
	}

	// A camera that draws the layer (cullingMask): first one standing on that layer, as NGUI's UI camera
	// does, then the main camera, then any other.
	public static Camera FindCameraForLayer(int layer) {
		int mask = 1 << layer;
		Camera any = null;
		foreach (Camera cam in Camera.allCameras) {
			if ((cam.cullingMask & mask) == 0) continue;
			if (cam.gameObject.layer == layer) return cam;
			if (any == null) any = cam;
		}
		Camera main = Camera.main;
		return main != null && (main.cullingMask & mask) != 0 ? main : any;
	}
}
