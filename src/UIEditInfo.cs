/*
 * Name entry panel. The label starts with a random name. Confirming checks the network, validates
 * the characters and sends the name to the server. The callback either stores the accepted name
 * and moves on to registration, or clears it. Closing returns to the welcome screen and clears the
 * name.
 */
using UnityEngine;

public class UIEditInfo : MonoBehaviour 
{
	public GameObject m_btnClose = null;
	public GameObject m_btnDefine = null;
	public GameObject m_txtName = null;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_btnClose).onClick = OnClose;
		UIEventListener.Get(m_btnDefine).onClick = OnDefine;
		m_txtName.GetComponent<UILabel>().text = RandomName.GetName();
	}	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Each character must be in the CJK range, a digit, an ASCII letter or a hyphen. For example,
	/// ab-3 passes, while a b fails at the space (code 32).
	/// </summary>
	public static bool isLegalName(string str)     
	{     
		char[] chs=str.ToLower().ToCharArray();     
		for (int i=0;i<chs.Length;i++) 
		{      
				int k=System.Convert.ToInt32(chs[i]); 
				if(!IsChineseLetter(k))
				{
					if(k < 48 || k > 57)     
					{     
						if (k < 97 || k >122) 
						{   
							if (k < 65 || k > 90)
							{
								if(k != '-')
								{
									return false;
								}
							}
						} 
					}
				}			
		 }     
		 return true;     
	} 
	
	/// <summary>
	/// Parses the hex bounds into U+4E00 and U+9FFF on each call; both bounds are inclusive.
	/// </summary>
	protected static bool IsChineseLetter(int code) 
	{ 
         int iCodeStart = System.Convert.ToInt32("4e00",16); 
         int iCodeEnd = System.Convert.ToInt32("9fff",16); 
         if (code >= iCodeStart && code <= iCodeEnd) 
         { 
             return true;    
         }
 
         return false;    

  	} 

	
	private void OnClose(GameObject obj)
	{
		OnReturn();
	}
	/// <summary>
	/// When offline, the stored player name is cleared as well as showing the network message.
	/// </summary>
	private void OnDefine(GameObject obj)
	{		
		string text = m_txtName.GetComponent<UILabel>().text;
		bool isLink = NetworkManger.CheckNetworkconnection();
		if(isLink)
		{
			// Empty names are rejected even though isLegalName returns true for them.
			if(isLegalName(text) && !(text.Equals(string.Empty)))
			{
				UIManage.instance.ShowWaiting(true);
				NetworkManger.SendName(text,SendNameCallback);
			}
			else 
			{
				UIMessageBox.instance.ShowMessageOK(Localization.Get("nameerror"),null);
			}
		}
		else
		{
			UIMessageBox.instance.ShowMessageOK(Localization.Get("network"),null);
			PlayerData.name = string.Empty;
		}

	}
	/// <summary>
	/// The waiting overlay is hidden in both cases. On success, the name is taken from
	/// NetworkManger.NowName() rather than from the typed text.
	/// </summary>
	private void SendNameCallback(bool isSuccess)
	{
		UIManage.instance.ShowWaiting(false);
		if(isSuccess)
		{
			PlayerData.name = NetworkManger.NowName();
			UIManage.instance.ShowRegister();
		}
		else
		{
			PlayerData.name = string.Empty;
			UIMessageBox.instance.ShowMessageOK(Localization.Get("nameRepeat"),null);
		}
	}
	public void OnReturn()
	{
		UIManage.instance.ShowWelcome();
		PlayerData.name = string.Empty;
	}
}
