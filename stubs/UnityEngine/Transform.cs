// Stand-in for UnityEngine.Transform: position/rotation/scale in a parent-child hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 position {
			get => parentT == null ? lp : parentT.TransformPoint(lp);
			set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation {
			get => parentT == null ? lr : parentT.rotation * lr;
			set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		/// <summary>
		/// Multiplies the local scales down the chain and ignores rotations between levels, unlike
		/// Unity, which derives lossyScale from the whole world matrix, so the two differ under a
		/// rotated parent with non-uniform scale.
		/// </summary>
		public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) => Div(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		public Vector3 InverseTransformDirection(float x, float y, float z) => Quaternion.Inverse(rotation) * new Vector3(x, y, z);
		static Vector3 Div(Vector3 a, Vector3 s) => new Vector3(s.x != 0 ? a.x / s.x : 0, s.y != 0 ? a.y / s.y : 0, s.z != 0 ? a.z / s.z : 0);

		public void Translate(Vector3 t) { position += rotation * t; }

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
		/// <summary>
		/// Walks a snapshot of the children, so reparenting during a foreach skips none, unlike
		/// Unity's enumerator, which reads the live child list by index.
		/// </summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void SetParent(Transform p, bool worldPositionStays) {
			if (p != null && p.destroyed) p = null;
			if (p == parentT) return;
			if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot parent a transform under its own child."); return; }
			Vector3 wp = position, wsc = lossyScale; Quaternion wr = rotation;
			bool was = go.Live;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays) {
				rotation = wr; position = wp;
				ls = p == null ? wsc : Div(wsc, p.lossyScale);
			}
			if (was && !go.Live) Engine.Deactivated(go);
			else if (!was && go.Live) Engine.Activated(go);
		}
		public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null, true); }

		// Child by name.
		public Transform Find(string n) => children.Find(c => c.go.name == n);
		internal void CopyLocal(Transform o) { lp = o.lp; lr = o.lr; ls = o.ls; }
	}
}
