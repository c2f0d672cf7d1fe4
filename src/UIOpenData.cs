/*
 * Holds one UI GameObject reference in m_uiObj.
 */
using UnityEngine;

public class UIOpenData {
	public GameObject m_uiObj;
}
