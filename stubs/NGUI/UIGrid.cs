// Stand-in for NGUI's UIGrid: lays its active children out in one horizontal line of cells, in child order.
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update() {
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition() {
		int x = 0;
		foreach (Transform t in transform) {
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
		}
	}
}
