/*
 * The path of a floor: its children are its waypoints in order, first where the floor starts, last
 * where it ends.
 */
using UnityEngine;

public class PathManager : MonoBehaviour {
	public Transform[] waypoints;

	void Awake () {
		waypoints = new Transform[transform.childCount];
		for (int i = 0; i < waypoints.Length; i++) {
			waypoints[i] = transform.GetChild(i);
		}
	}
}
