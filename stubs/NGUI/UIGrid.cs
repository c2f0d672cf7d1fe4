// Stand-in for NGUI's UIGrid: lays its active children out in cells, in child order.
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update() {
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	// Horizontal: x grows by cellWidth, a new row every maxPerLine (0 = one line) goes down by cellHeight.
	public void Reposition() {
		int x = 0, y = 0;
		foreach (Transform t in transform) {
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}
