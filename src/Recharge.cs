/*
 * Starts a native in-app payment through the Android Java bridge and reports its outcome to C#
 * callbacks. Start initializes the payment plugin, and CallRecharge stores the callbacks and the
 * point id before launching the purchase. rechargesuccess and rechargefailed log the result, run
 * the matching callback and reset oldPoint to -1, so only one purchase is pending at a time.
 */
using UnityEngine;

public class Recharge : MonoBehaviour {

	public delegate bool RechargeCallback(string id);
	public static Recharge instance = null;

	private RechargeCallback callback_ = null;
	private RechargeCallback callback_failed_ = null;

	/// <summary>
	/// Amounts reported to analytics, indexed by point id; ids at or past the array length are not
	/// reported, so id 10 reports 29 and id 11 reports nothing.
	/// </summary>
	private double[] pay_money = new double[] { 8f, 10f, 10f, 20f, 2f, 5f, 8f, 10f, 15f, 30f, 29f } ;
	private static int oldPoint = -1;

	// Use this for initialization
	void Start () {
	
		instance = this;
		Debug.Log ("wow pay init1");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
		using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
			Debug.Log ("wow pay init2");
			AndroidJavaClass jc2 = new AndroidJavaClass("com.drarilix.draderel.unitypay");
			jc2.CallStatic("InitPay",jo);
		}

	}

	void OnDestroy () {
		instance = null;
	}


	/// <summary>
	/// The callbacks are replaced even when a pending purchase causes the call to be refused, so
	/// that purchase's result reaches the newer callbacks. The method returns -1 when busy or when
	/// the Java call throws, and otherwise returns the native result.
	/// </summary>
	public int CallRecharge(int pointid,RechargeCallback callback,RechargeCallback onfailed = null){
		try{
			callback_ = callback;
			callback_failed_ = onfailed;

			if(oldPoint != -1)
				return -1;
			else
				oldPoint = pointid;
			Debug.Log ("wow pay2");
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
				Debug.Log ("wow pay2");
				AndroidJavaClass jc2 = new AndroidJavaClass("com.drarilix.draderel.unitypay");
				return jc2.CallStatic<int>("Recharge",pointid,jo);
			}
		}catch(System.Exception e){
			Debug.Log(e.Message);
		}
		return -1;
	}

	private void rechargesuccess(string str){
		Debug.Log ("rechargesuccess " + str);
		if(oldPoint < pay_money.Length){
			Umeng.GA.Pay(pay_money[oldPoint],Umeng.GA.PaySource.Source9,1);
		}
		if (callback_ != null) {
			callback_(str);
		}
		oldPoint = -1;
	}

	private void rechargefailed(string str){

		Umeng.Analytics.Event ("Buy failed");
		Debug.Log ("rechargefailed " + str);
		if (callback_failed_ != null) {
			callback_failed_(str);
		}
		oldPoint = -1;
	}

}
