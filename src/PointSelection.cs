/*
 * Draws a sphere gizmo in the chosen color at this object's position.
 */
using UnityEngine;

public class PointSelection : MonoBehaviour {
	
	public Color color;
	
	public void OnDrawGizmos() {
		Gizmos.color = color;
		Gizmos.DrawSphere(transform.position, 0.1f);
	}
}
