/*
 * Spins a pickup's model around its vertical axis; Reset turns it back when the pickup is pooled.
 */
using UnityEngine;

public class ItemRotate : MonoBehaviour {
	private float m_speed = 180f;
	private float m_angle;

	void Update () {
		m_angle = (m_angle + m_speed * Time.deltaTime) % 360f;
		transform.localRotation = Quaternion.Euler(0, m_angle, 0);
	}

	public void Reset () {
		m_angle = 0;
		transform.localRotation = Quaternion.identity;
	}
}
