/*
 * Shows one row in the mailbox with a countdown to the mail's expiry. Clicking the row passes the
 * row itself to UIManage.ViewMail.
 */
using UnityEngine;

public class Mailinstance : MonoBehaviour
{
	public int id_ = -1;
	public UILabel 		title_;
	public System.TimeSpan time_out_val = new System.TimeSpan();
	public UILabel time_out_;
	public int item_num;
	public int reward_item =-1;
	public int rewardcoin;
	public int rewardmoney;
	public string content;
	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(gameObject).onClick = OnView;
    }
    void Update()
    {
		// Subtracts the frame time converted to ticks, so the countdown runs in real play time.
		time_out_val = time_out_val -new System.TimeSpan((long)(Time.deltaTime*10000000.0f));
		string time_s = "";
		// Builds "h:m:s", dropping leading zero parts without padding. For example, 3,665 seconds
		// shows "1:1:5" and 90 seconds shows "1:30".
		if(time_out_val.Hours >0)
		{
			time_s =time_s+time_out_val.Hours+":";
		}
		if(time_out_val.Hours >0 || time_out_val.Minutes>0)
		{
			time_s =time_s+time_out_val.Minutes+":";
		}
		// Once the span goes negative, the label shows "0".
		if(time_out_val.Seconds<0)
			time_s = "0";
		else
			time_s +=time_out_val.Seconds;
		time_out_.text = time_s;
    }
    void OnView(GameObject obj)
	{
		UIManage.instance.ViewMail(this);
	}
}
