/*
 * The path of a floor: its waypoints in order, first where the floor starts, last where it ends.
 * When none are assigned, the path's children are its waypoints, and a path without children is
 * the one point where it stands.
 */
using UnityEngine;

public class PathManager : MonoBehaviour {
	public Transform[] waypoints;

	void Awake () {
		if (waypoints == null || waypoints.Length == 0) {
			waypoints = new Transform[System.Math.Max(1, transform.childCount)];
			waypoints[0] = transform;
			for (int i = 0; i < transform.childCount; i++) {
				waypoints[i] = transform.GetChild(i);
			}
		}
	}
}
