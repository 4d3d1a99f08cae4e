/*
 * An Android bridge kept on a persistent GameObject made on first access; it calls methods on the
 * current Unity activity. startPay posts an order form to the configured order URL in a coroutine.
 * Only if the reply is exactly ok does it call the activity's startPay, with the same order id.
 */
using UnityEngine;
using System.Collections;


public class SDKJalvoliaProxy:MonoBehaviour
{
	private static SDKJalvoliaProxy mInstance=null;
	public static SDKJalvoliaProxy instance
	{
		get
		{
			if(mInstance==null)
			{
				GameObject g = new GameObject("SDKJalvoliaProxy");
				mInstance = g.AddComponent<SDKJalvoliaProxy>();
			}
			return mInstance;
		}
	}

	private void Awake() {
		DontDestroyOnLoad (this);
	}


	public void quitApp()
	{
		Debug.Log("quitJalvoliaApp");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call ("quitApp");
	}

	public  void startPay(string goodsId,string goodsInfo,double amount,double paid_amount,string uid){
		StartCoroutine (processPay( goodsId, goodsInfo, amount, paid_amount, uid));
	}




	IEnumerator processPay( string goodsId,string goodsInfo,double amount,double paid_amount,string uid)
	{

		Debug.Log ("processPayJalvolia");
		// A GUID string is 36 characters in 8-4-4-4-12 groups. The first 31 keep the first four
		// groups, their hyphens and 7 of the last 12 hex digits.
		string orderId = System.Guid.NewGuid().ToString().Substring(0,31);

		WWWForm form = new WWWForm();
		form.AddField("transaction_id", orderId);
		form.AddField("amount", amount.ToString());
		form.AddField("paid_amount", paid_amount.ToString());
		form.AddField("uid", uid);
		form.AddField("game_id", AssetsHelper.Instance.SvConfig.platformCf.appKey);
		form.AddField("package_id", goodsId);
		form.AddField("sku_unit", AssetsHelper.Instance.SvConfig.platformCf.sku_unit.ToString());
		form.AddField("site_id", ((int)AssetsHelper.Instance.SvConfig.platformCf.site_id).ToString());
		form.AddField("custom_parameters", "uin=" +PlayerManager.instance.Player.DT_ID);
		WWW www = new WWW(AssetsHelper.Instance.SvConfig.platformCf.order_url, form);
		yield return www;
		if (www.isDone && www.text == "ok") {
			startRealPay(paid_amount,orderId);
		}
	}

	public void startRealPay(double paid_amount,string orderId)
	{
		Debug.Log ("startJalvoliaPay! fee:" + paid_amount + " , orderId:" + orderId);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// paid_amount is truncated, so 6.9 is sent as 6.
		jo.Call ("startPay", (int)paid_amount,orderId);
	}
}
