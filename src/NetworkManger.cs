/*
 * Sends player requests to a web server as HTTP POST bodies and hands the parsed replies back
 * through delegates. Each public static entry point copies its arguments and callback onto the
 * single live instance and then starts the matching coroutine by name. The coroutine builds a
 * form-style body from that stored state and waits on a WWW request. On success it calls the
 * stored callback; on error it calls the shared static error delegate. Because the stored
 * callbacks are overwritten on each call, a second request of the same kind started before the
 * first finishes replaces the callback the first one will use. When no instance exists, the entry
 * points hide the UI waiting indicator instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System;

public class NetworkManger : MonoBehaviour {

	/// <summary>
	/// Set in Start and cleared in OnDestroy; the static entry points treat a null or destroyed
	/// instance as absent and make no request.
	/// </summary>
	public static NetworkManger inst = null;

	private OnNameResult on_name_result;
	public static OnNetworkError on_network_error;
	private OnScoreRanking on_ranking;
	private OnSignupStatus on_signuplst = null;
	private OnExchageCDKey on_exchagecdkey = null;
	private OnMailList on_mail_list = null;
	private OnScoreFeedback on_score_feedback = null;

	/// <summary>
	/// Holds the name given to SendName until SetName posts it, and NowName returns it; this
	/// private field hides the inherited Object.name.
	/// </summary>
	private string name = null;
	private string cdkey = null;

	/// <summary>
	/// Request parameters copied in by the static entry points and read by the coroutines; -1 means
	/// not yet set.
	/// </summary>
	private int current_sign = -1;
	private int current_socre = -1;
	private int current_game_type = -1;

	/// <summary>
	/// Every request appends its script name to this base URL.
	/// </summary>
	public static string host_domain = "http://rungame.example/rungame/";

	public delegate void OnSignup(int result);
	public delegate void OnNameResult(bool result);
	public delegate void OnSignupStatus(int[] signuplst);
	public delegate void OnScoreRanking(string jason);
	public delegate void OnNetworkError();
	public delegate void OnMailList(string jason);
	public delegate void OnExchageCDKey(ItemRecord[] itemlist);
	public delegate void OnScoreFeedback(int firstscore,int rank,int lastrank);

	private static void fixstring(string fix){
	}

	/// <summary>
	/// Passes the current Android activity to a static Java method and returns the channel string
	/// it gives back, so it depends on the Android Java bridge.
	/// </summary>
	public static string Readchannel(){

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
		// The using block disposes the activity reference once the Java call returns.
		using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
			AndroidJavaClass jc2 = new AndroidJavaClass("com.drarilix.draderel.unitypay");
			return jc2.CallStatic<string> ("Readchannel",jo);
		}

	}

	/// <summary>
	/// Loads player data, keeps the screen awake, registers this object as the shared instance,
	/// then starts analytics with the channel ID and configures sharing.
	/// </summary>
	void Start () {

		PlayerData.LoadActorList ();

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	
		inst = this;

		// Keeps inst valid across scene loads, so requests started from any scene find it.
		GameObject.DontDestroyOnLoad (gameObject);
		string channelID = Readchannel();
		Debug.Log (channelID);

		Umeng.Analytics.StartWithAppKeyAndChannelId ("YOUR_UMENG_APP_KEY", channelID);
		Umeng.Analytics.SetLogEnabled (true);

		Social.OpenLog (true);
		Social.SetAppKey ("YOUR_SOCIAL_APP_KEY");
		Social.SetWechatAppId ("YOUR_WECHAT_APP_ID");
		Social.SetTargetUrl ("http://rungame.example/rungame/wechat.php?title=draderel");

	}

	void OnDestroy () {
		inst = null;
	}

	void Update () {}

	/// <summary>
	/// Any reachability above NotReachable counts as connected; this does not check that the server
	/// answers.
	/// </summary>
	public static bool CheckNetworkconnection(){
		if (Application.internetReachability > NetworkReachability.NotReachable) {
			return true;
		} else {
			return false;
		}
	}
	/// <summary>
	/// Posts the player name and current_game_type, then passes the trimmed raw reply to
	/// on_ranking; an empty PlayerData.name sends nothing.
	/// </summary>
	IEnumerator Ranking(){

		if (PlayerData.name != string.Empty) {

			// With name "bob" and type 2 the body is "un=bob&&type=2".
			string data = "un=" + PlayerData.name + "&&type=" + current_game_type.ToString();

			byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);

			string page = host_domain + "ranking.php";
			WWW www = new WWW (page,bs);
			Debug.Log (data);
			// Yielding the WWW object suspends the coroutine until the request completes or fails.
			yield return www;			
			if (www.error == null) {
				string str = www.text.Trim();
				Debug.Log (str);
				if (on_ranking != null) {
					on_ranking (str);
				}
			} else {
				if (on_network_error != null) {
					on_network_error ();
				}			
			}
		}


	}

	/// <summary>
	/// Hashes the UTF-8 bytes of input and returns the 16-byte digest as 32 hex characters; X2
	/// writes each byte as two uppercase digits, which ToLower then folds to lowercase.
	/// </summary>
	public string MD5Encode(string input)//MD5加密
	{
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] inputByte = Encoding.UTF8.GetBytes(input);
		byte[] outputByte = md5.ComputeHash(inputByte);
		StringBuilder ret = new StringBuilder();
		for(int i = 0; i<outputByte.Length; i++)
		{
			ret.Append(outputByte[i].ToString("X2"));
		}
		return ret.ToString().ToLower();
	}


	IEnumerator PostScore(){
		if (PlayerData.name != string.Empty) {
			// The key is the MD5 of the device identifier followed by the score, lowercased first;
			// device id "ABC" with score 150 hashes "abc150".
			string key = SystemInfo.deviceUniqueIdentifier + current_socre.ToString();
			key = key.ToLower();
			string data = "un=" + PlayerData.name + "&&type=" + current_game_type + "&&sc=" + current_socre.ToString() + "&&key=" + MD5Encode(key);
			
			byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
			
			string page = host_domain + "post_score.php";
			WWW www = new WWW (page,bs);

			yield return www;		
			Debug.Log (page);
			Debug.Log (data);

			if (www.error == null) {
				string str = www.text.Trim();
				if (on_score_feedback != null) {
					// The reply must hold three '#'-separated integers: for "5#7#1200" the
					// callback gets firstscore 1200, rank 5 and lastrank 7. Any other part count
					// skips the callback, and a non-integer part makes int.Parse throw.
					string[] strlst = str.Split('#');
					Debug.Log (str);
					if(strlst.Length == 3)
						on_score_feedback(int.Parse(strlst[2]),int.Parse(strlst[0]),int.Parse(strlst[1]));
				}

			} else {
				if (on_network_error != null) {
					on_network_error ();
				}
			}
		}
		
	}
	/// <summary>
	/// Posts the pending name with the device identifier; a reply of exactly "0" reports false, and
	/// any other reply, including an empty one, reports true.
	/// </summary>
	IEnumerator SetName(){
		
		if (name != string.Empty) {

			string data = "un=" + name + "&&dev_id=" + SystemInfo.deviceUniqueIdentifier;

			byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
	
			string page = host_domain + "setname.php";
			WWW www = new WWW (page,bs);
			
			yield return www;			
			if (www.error == null) {
				if (on_name_result != null) {
					string str = www.text.Trim ();
					if ( str== "0")
						on_name_result (false);
					else
						on_name_result (true);
				}
			} else {
				if (on_network_error != null) {
					on_network_error ();
				}
			}
		}
	}

	/// <summary>
	/// Fetches the sign-up list as comma-separated integers and passes the array, or null for an
	/// empty reply, to on_signuplst.
	/// </summary>
	IEnumerator SignupStatus(){
		
		if (PlayerData.name != string.Empty) {
			string data = "un=" + PlayerData.name;
            
			byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
			
			string page = host_domain + "request_signup_status.php";
			WWW www = new WWW (page,bs);
			
			yield return www;
			
			
			if (www.error == null) {
				string str = www.text.Trim();

				if (str != string.Empty) {
					string[] lst = str.Split(',');
					int[] signuplst = new int[lst.Length];
					for(int i = 0 ; i < lst.Length ; i ++){
						// The first entry that fails to parse becomes -1 and parsing stops, so
						// later slots stay 0; "1,x,3" gives [1,-1,0].
						if(!int.TryParse(lst[i],out signuplst[i])){
							signuplst[i] = -1;
							break;
						}
					}
					on_signuplst(signuplst);
				} else {
					on_signuplst(null);
				}
			} else {
				if (on_network_error != null) {
					on_network_error ();
				}				
			}
		}
	}

	/// <summary>
	/// Sends the chosen index in current_sign and parses the reply exactly as SignupStatus does,
	/// through the same on_signuplst callback.
	/// </summary>
	IEnumerator Signup(){
		if (PlayerData.name != string.Empty) {
			string data = "un=" + PlayerData.name + "&&sn=" + current_sign;
			
			byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
			
			string page = host_domain + "signup.php";
			WWW www = new WWW (page,bs);
			
			yield return www;
			
			
			if (www.error == null) {
				string str = www.text.Trim();
				
				if (str != string.Empty) {
					string[] lst = str.Split(',');
					int[] signuplst = new int[lst.Length];
					for(int i = 0 ; i < lst.Length ; i ++){
						if(!int.TryParse(lst[i],out signuplst[i])){
							signuplst[i] = -1;
							break;
						}
					}
					on_signuplst(signuplst);
				} else {
					on_signuplst(null);
				}
			} else {
				if (on_network_error != null) {
					on_network_error ();
				}
			}
		}
	}

	/// <summary>
	/// Redeems the stored key; the reply lists items separated by commas, each written as id:count.
	/// </summary>
	IEnumerator ExchangeCDKey(){
		if (cdkey != string.Empty) {
			string data = "key=" + cdkey;
			
			byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
			
			string page = host_domain + "cdkey.php";
			WWW www = new WWW (page,bs);
			
			yield return www;
			
			
			if (www.error == null) {
				string str = www.text.Trim();
				
				if (str != string.Empty) {
					string[] lstitem = str.Split(',');
                     
					int[] tasklst = new int[lstitem.Length];
					ItemRecord[] itemlist = new ItemRecord[lstitem.Length];
					for(int i = 0 ; i < lstitem.Length ; i ++){
						// Only the first two ':' fields are read. An unparsable id becomes -1, an
						// unparsable count becomes 0, and fields that are absent keep the new
						// ItemRecord's values; "3:10,7:x" yields ids 3 and 7 with counts 10 and 0.
						string[] record = lstitem[i].Split(':');
						ItemRecord itemr = new ItemRecord();
						for(int j = 0 ; j < record.Length ; j ++){
							if(j == 0){
								if(!int.TryParse(record[j],out itemr.m_id)){
									itemr.m_id = -1;
								}
							}else if(j == 1){ 
								if(!int.TryParse(record[j],out itemr.m_num)){
									itemr.m_num = 0;
								}
							}
						}
						itemlist[i] = itemr;
					}
					on_exchagecdkey(itemlist);
				} else {
					on_exchagecdkey(null);
				}
			} else {
				if (on_network_error != null) {
					on_network_error ();
				}
			}
		}
	}

	/// <summary>
	/// Passes the trimmed reply text, unparsed, to on_mail_list.
	/// </summary>
	IEnumerator GetMail(){
		if (PlayerData.name != string.Empty) {

			string data = "un=" + PlayerData.name;
			
			byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
			
			string page = host_domain + "get_info.php";
			WWW www = new WWW (page,bs);
			
			yield return www;			
			if (www.error == null) {
				string str = www.text.Trim();				
				if (on_mail_list != null) {
					on_mail_list (str);
				}				
			} else {
				if (on_network_error != null) {
					on_network_error ();
				}
			}
		}
		
	}

	/// <summary>
	/// Without an instance no request is made and the callback is never called; only the waiting
	/// indicator is hidden.
	/// </summary>
	public static void SendName(string name,OnNameResult callback){

		if (inst) {
			inst.on_name_result = callback;
			inst.name = name;
			// Coroutines are started by method-name string, so renaming a coroutine means updating
			// this string too.
			inst.StartCoroutine ("SetName");
		} else {
			if(UIManage.instance != null){
				UIManage.instance.ShowWaiting(false);
			}			
		}
		
	}	
	/// <summary>
	/// Returns the last name passed to SendName, or "" when no instance exists.
	/// </summary>
	public static string NowName(){
		if (inst) {
			return inst.name;
		} else {
			return "";
		}
	}

	/// <summary>
	/// A type of -1 is refused like a missing instance, since -1 is the unset value of
	/// current_game_type.
	/// </summary>
	public static void PostScore(int score,int type,OnScoreFeedback ranking){
		if (inst && type != -1) {
			inst.current_game_type = type;
			inst.current_socre = score;
			inst.on_score_feedback = ranking;
			inst.StartCoroutine ("PostScore");
			
		}else{
			if(UIManage.instance != null){
				UIManage.instance.ShowWaiting(false);
			}	
		}
	}

	public static void RequestSignupStatus(OnSignupStatus statues){
		if (inst) {
			inst.on_signuplst = statues;
			inst.StartCoroutine("SignupStatus");
			
		}else{
			if(UIManage.instance != null){
				UIManage.instance.ShowWaiting(false);
			}	
		}
	}
	
	public static void SignupOnSignup(OnSignupStatus sg,int signupindex){
		if (inst) {
			inst.on_signuplst = sg;
			inst.current_sign = signupindex;
			inst.StartCoroutine("Signup");
		}else{
			if(UIManage.instance != null){
				UIManage.instance.ShowWaiting(false);
			}	
		}
	}

	public static void GetMail(OnMailList ml){
		if (inst) {
			inst.on_mail_list = ml;
			inst.StartCoroutine("GetMail");
		}else{
			if(UIManage.instance != null){
				UIManage.instance.ShowWaiting(false);
			}	
		}
	}
	public static void Ranking(int type,OnScoreRanking scn){
		if (inst && type != -1) {
			inst.current_game_type = type;
			inst.on_ranking = scn;
			inst.StartCoroutine ("Ranking");
		}else{
			if(UIManage.instance != null){
				UIManage.instance.ShowWaiting(false);
			}	
		}
	}

	/// <summary>
	/// A null key is refused here; an empty key starts the coroutine, which then sends nothing and
	/// calls no callback.
	/// </summary>
	public static void ExchageCDKey(string cdkey,OnExchageCDKey exchange){
		if (inst && cdkey != null) {
			inst.cdkey = cdkey;
			inst.on_exchagecdkey = exchange;
			inst.StartCoroutine("ExchangeCDKey");
		}else{
			if(UIManage.instance != null){
				UIManage.instance.ShowWaiting(false);
			}	
		}
	}
}
