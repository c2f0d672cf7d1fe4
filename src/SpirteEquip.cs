using UnityEngine;

/// <summary>
/// Holds only references set in the inspector; it has no behaviour of its own.
/// </summary>
public class SpirteEquip : MonoBehaviour {

    public GameObject m_PanelBack;
    public GameObject m_BtnMetal;

    public GameObject m_FuncDesc1;
    public GameObject m_FuncDesc2;

    public GameObject m_Icon;
    public GameObject m_Prompt;
    public GameObject m_IsWarm;
    public GameObject m_NumLabel;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
