/*
 * Drives the mailbox screen and the background mail check. Start shows mails cached in PlayerData.
 * It then requests the server list, and OnMailList rebuilds one Mailinstance row per mail. The
 * static all_mail list holds the parsed mails; RemoveMail deletes from it and re-serializes it
 * into PlayerData.mails. Check_Mail merges the saved and fetched mails into PlayerPrefs under
 * "mailj" and updates the mail indicator without opening the screen.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
public class MailSystem : MonoBehaviour 
{
	#region 单例
	/// <summary>
	/// Set in Start and cleared in OnDestroy, so it is non-null only while the mailbox screen
	/// exists.
	/// </summary>
	public static MailSystem instance = null;
	#endregion 
	
	#region public var in unity_client
	public GameObject close_;
	public GameObject no_mail_;
	List<Mailinstance> mail_list = new List<Mailinstance>();
	
	#endregion
	#region GLOB VAR
	public static MailList all_mail = new MailList();
	#endregion
	void Start () 
	{
        // Shows the cached mails first, so the list is filled even when the network request below
        // cannot be made.
        if (PlayerPrefs.GetString("mailj", string.Empty) != string.Empty)
        {
            OnMailList(PlayerData.mails);
        }
		instance = this;
		
		UIEventListener.Get(close_).onClick = OnClose;
		if(NetworkManger.CheckNetworkconnection())
		{
			NetworkManger.GetMail(new NetworkManger.OnMailList(OnMailList));
		}
		else
		{
			UIMessageBox.instance.ShowMessageOK(Localization.Get("network"), null);
		}
	}
	public static void Check_Mail()
	{
		if(NetworkManger.CheckNetworkconnection())
		{
			NetworkManger.GetMail(new NetworkManger.OnMailList(check_mail));
		}
	}
	/// <summary>
	/// Uses all_mail only as a scratch buffer: it fills it from the saved string and the server
	/// reply, saves the result, then clears it.
	/// </summary>
	static void check_mail(string json)
    {
        if (PlayerPrefs.GetString("mailj", string.Empty) != string.Empty)
        {
            MailList old = SimpleJson.SimpleJson.DeserializeObject<MailList>(PlayerPrefs.GetString("mailj", string.Empty));
            all_mail.AddRange(old);
        }

		if(json != string.Empty)
		{
			
			MailList ml =SimpleJson.SimpleJson.DeserializeObject<MailList>(json);
			all_mail.AddRange(ml);
		}
		string many_mail = SimpleJson.SimpleJson.SerializeObject(all_mail).Trim();
		PlayerPrefs.SetString("mailj",many_mail);
		Debug.Log(many_mail);
		UIManage.instance.UpdateMailPot();
		all_mail.Clear();
	}

	void OnDestroy()
	{
		instance = null;
	}
	
	void Update () 
	{
	
	}
	/// <summary>
	/// Clears the rows, then adds the parsed server mails to all_mail and creates a row for every
	/// entry in all_mail.
	/// </summary>
	void OnMailList(string json)
	{
		ClearAllUI();
		if(json != string.Empty)
		{
			
			MailList ml =SimpleJson.SimpleJson.DeserializeObject<MailList>(json);
			all_mail.AddRange(ml);
		}
		foreach( CMail m in all_mail)
		{
	         
			AddOne(m);
		}

		PlayerData.mails = SimpleJson.SimpleJson.SerializeObject(all_mail);
		Debug.Log(PlayerData.mails);
	}
	
	void AddOne(CMail m)
	{
		AddOne(m.id,m.title,m.message,m.time_out,m.item_id,m.item_number,m.coin,m.diamond);
	}
	public void AddOne(int id,string title, string content,float timeout,int rewarditem,int item_num,int rewardcoin,int rewardmoney)
    {
		GameObject mail_inst = Resources.Load("Prefabs/UI/mail_inst") as GameObject;
		Mailinstance mailboxInst = NGUITools.AddChild(this.gameObject, mail_inst).GetComponent<Mailinstance> ();
		mailboxInst.id_ = id;
		mail_list.Add(mailboxInst);

		mailboxInst.title_.text = title;

		// Converts seconds to ticks, 10,000,000 per second. For example, 60 gives 600,000,000
		// ticks, which is one minute.
		mailboxInst.time_out_val = new System.TimeSpan((long)(timeout*10000000.0f));

		mailboxInst.reward_item = rewarditem;

		mailboxInst.item_num = item_num;

		mailboxInst.rewardcoin = rewardcoin;
		
		mailboxInst.rewardmoney = rewardmoney;
		
		mailboxInst.content = content;
		//to Grid
		GetComponent<UIGrid> ().repositionNow = true;
		if (mail_list.Count > 0) 
			no_mail_.SetActive (false);
		else
			no_mail_.SetActive (true);

	}
	public void ClearAllUI()
	{
		foreach( Mailinstance m in mail_list)
		{
			Destroy(m.gameObject);
		}
		mail_list.Clear();
		// The list was just cleared, so this branch always shows the "no mail" hint.
		if (mail_list.Count > 0) 
			no_mail_.SetActive (false);
		else
			no_mail_.SetActive (true);
	}
	public void RemoveMail(Mailinstance rm)
	{
        foreach (CMail one in all_mail)
        {
            if (one.id == rm.id_)
            {
                // The break is required: removing from all_mail while its foreach continued would
                // throw on the next iteration.
                all_mail.Remove(one);
                break;
            }
        }
        PlayerData.mails = SimpleJson.SimpleJson.SerializeObject(all_mail);
        mail_list.Remove(rm);
		Destroy (rm.gameObject);
		GetComponent<UIGrid>().repositionNow = true;
		if (mail_list.Count > 0) 
			no_mail_.SetActive (false);
		else
			no_mail_.SetActive (true);
		UIManage.instance.UpdateMailPot();
	}
	void OnClose(GameObject obj){
		UIManage.instance.ShowMailbox(false);
	}
	void OnReturn()
	{
		UIManage.instance.ShowMailbox(false);
	}
}
