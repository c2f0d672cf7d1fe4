using UnityEngine;
/// <summary>
/// Single shared dialog. One prefab instance is reused, so opening a new dialog replaces the
/// callbacks of the one before it.
/// </summary>
public class UIMessageBox : MonoBehaviour {
	public delegate void VoidDelegate();
	private GameObject m_MessageObj;
	public GameObject m_camera;

	public VoidDelegate onOK = null;
	public VoidDelegate onDefine = null;
	public VoidDelegate onCancel = null;

	static public UIMessageBox instance = null;
	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// 显示提示，只有一个确定按钮。
	public void ShowMessageOK(string content,VoidDelegate voidDel = null)
	{
		if (m_MessageObj == null) {
			m_MessageObj = NGUITools.AddChild(m_camera,Resources.Load<GameObject>("Prefabs/UI/MessageBox"));
		}
		if (UIManage.instance) {
			// The dialog registers this component's object, not the prefab instance, so the back
			// key's SendMessage reaches OnReturn here.
			UIManage.instance.AddUIOpen(instance.gameObject);		
		} else if (UIPlayManage.instance) {
			UIPlayManage.instance.AddUIOpen(instance.gameObject);				
		}
		MessageBox tmp = m_MessageObj.GetComponent<MessageBox>();
		// The label is toggled off and on, which makes NGUI rebuild it with the new text.
		tmp.m_txtContent.SetActive (false);
		tmp.m_txtContent.GetComponent<UILabel>().text = content;
		tmp.m_txtContent.SetActive (true);
		m_MessageObj.SetActive (true);
		tmp.m_btnOk.SetActive (true);
		tmp.m_btnDefine.SetActive (false);
		tmp.m_btnCancel.SetActive(false);
		tmp.onOK = this.OnOk;
		this.onOK = voidDel;
		this.onCancel = null;
	}

	// 显示提示，有确定和取消两个按钮。
	public void ShowMessageBoxOKCancel(string content,string strOk,string strCancel,VoidDelegate voidDefine = null,VoidDelegate voidCancel = null)
	{
		if (m_MessageObj == null) {
			m_MessageObj = NGUITools.AddChild(m_camera,Resources.Load<GameObject>("Prefabs/UI/MessageBox"));
		}
		if (UIManage.instance) {
			UIManage.instance.AddUIOpen(instance.gameObject);		
		} else if (UIPlayManage.instance) {
			UIPlayManage.instance.AddUIOpen(instance.gameObject);				
		}
		MessageBox tmp = m_MessageObj.GetComponent<MessageBox>();
		tmp.m_txtContent.SetActive (false);
		tmp.m_txtContent.GetComponent<UILabel>().text = content;
		tmp.m_txtContent.SetActive (true);
		tmp.m_txtDefine.GetComponent<UISprite>().spriteName = strOk;
		tmp.m_txtCancel.GetComponent<UISprite>().spriteName = strCancel;
		m_MessageObj.SetActive (true);
		tmp.m_btnOk.SetActive (false);
		tmp.m_btnDefine.SetActive (true);
		tmp.m_btnCancel.SetActive(true);
		tmp.onDefine = this.OnDefine;
		tmp.onCancel = OnCancel;
		this.onDefine = voidDefine;
		this.onCancel = voidCancel;
		this.onOK = null;
	}

	/// <summary>
	/// Each callback is cleared before it runs, so a second click cannot fire it twice and a
	/// dialog that the callback opens keeps its own callback.
	/// </summary>
	void OnOk()
	{
		m_MessageObj.SetActive (false);
		if (onOK != null) {
			VoidDelegate ok = onOK;
			onOK = null;
			ok();
		}
	}

	void OnDefine()
	{
		m_MessageObj.SetActive (false);
		if (onDefine != null) {
			VoidDelegate define = onDefine;
			onDefine = null;
			define();
		}
	}

	void OnCancel()
	{
		m_MessageObj.SetActive (false);
		if (onCancel != null) {
			VoidDelegate cancel = onCancel;
			onCancel = null;
			cancel();
		}
	}

	/// <summary>
	/// The back key counts as cancel for confirm dialogs and as OK for single-button dialogs,
	/// because each show fills its own callbacks and clears the other kind's; a dialog that the
	/// cancel callback opens stays open.
	/// </summary>
	void OnReturn()
	{
		m_MessageObj.SetActive(false);
		if(onCancel!=null)
		{
			VoidDelegate cancel = onCancel;
			onCancel = null;
			cancel();
		}
		else if(onOK!=null)
		{
			VoidDelegate ok = onOK;
			onOK = null;
			ok();
		}
	}
}
