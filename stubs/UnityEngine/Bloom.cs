// Stand-in for Standard Assets' Bloom camera image effect: keeps its settings; there is no image to filter.
using UnityEngine;

public class Bloom : MonoBehaviour {
	public float bloomThreshhold = 0.5f;
}
