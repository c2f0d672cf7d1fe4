/*
 * A dialog that routes its OK, Define and Cancel buttons to delegates the caller assigns. A button
 * whose delegate is null does nothing, not even play its sound.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour 
{
	public GameObject m_btnDefine;
	public GameObject m_btnCancel;
	public GameObject m_txtDefine;
	public GameObject m_txtCancel;
	public GameObject m_btnOk;

	public GameObject m_txtContent;
	/// <summary>
	/// Activated in Start.
	/// </summary>
	public GameObject m_sheild;

	public delegate void VoidDelegate();
	public VoidDelegate onOK = null; 
	public VoidDelegate onDefine = null; 
	public VoidDelegate onCancel = null; 

	// Use this for initialization
	void Start () {
		UIEventListener.Get(m_btnCancel).onClick = OnCancel;
		UIEventListener.Get(m_btnDefine).onClick = OnDefine;
		UIEventListener.Get(m_btnOk).onClick = OnOK;
		m_sheild.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnOK(GameObject obj)
	{
		if(obj == m_btnOk)
		{
			if(onOK != null)
			{
				SoundManager.instance.PlayingSound("ok");
				onOK();
			}

		}
	}

	void OnDefine(GameObject obj)
	{
		if(obj == m_btnDefine)
		{
			if(onDefine != null)
			{
				SoundManager.instance.PlayingSound("ok");
				onDefine();
			}
			
		}
	}

	void OnCancel(GameObject obj)
	{
		if(obj == m_btnCancel)
		{
			if(onCancel != null)
			{
				SoundManager.instance.PlayingSound("back");
				onCancel();
			}
			
		}
	}
}
