/*
 * Bridges the game to Android code: each SDK method gets
 * com.unity3d.player.UnityPlayer.currentActivity and calls the Java method of the same name on it.
 * The component lives on a GameObject made on first access to instance and kept across scene
 * loads. Paying takes two steps. pay runs a coroutine that posts an order form keyed by a fresh
 * GUID to the configured order URL. Only an exact ok reply leads to startGfanPay, with that GUID
 * as the order id.
 */
using UnityEngine;
using System.Collections;
using NordaNor;

public class GfanProxy:MonoBehaviour
{
	private static GfanProxy mInstance=null;
	public static GfanProxy instance
	{
		get
		{
			if(mInstance==null)
			{
				GameObject g = new GameObject("GfanProxy");
				mInstance = g.AddComponent<GfanProxy>();
			}
			return mInstance;
		}
	}


	private void Awake() {
		// Keeps instance valid across scene loads.
		DontDestroyOnLoad (this);
	}
	public  void initGfanSDK()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		jo.Call ("initGfanSDK");
	}

	public void startGfanLogin()
	{
		// The three strings after the method name are passed to the Java method as arguments, and
		// the Java side decides how they are used.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		jo.Call ("startGfanLogin","GlobalObject","Get91PassPort","CancelLogin");
	}

	public void startGfanRegister()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{ 
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call ("startGfanRegister");  
			}
		}  
	}

	public void startModfiyUserInfo()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{ 
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call ("startModfiyUserInfo");  
			}
		}  
	}

	public void startGfanLogout()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{ 
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call ("startGfanLogout");  
			}
		}  
	}



	public void startGfanPay(string payName,string payDesc, int money,string orderId)
	{
		// money is scaled by ShopItemDatabase.exchangeRate and cast to int; for example, with a
		// rate of 10, money 6 gives fee 60.
		int fee = (int)(money*ShopItemDatabase.exchangeRate);
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{ 
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call ("startGfanPay",payName,payDesc,fee,orderId);  
			}
		}  
	}

	public void startGfanCharge()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{ 
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call ("startGfanCharge");  
			}
		}
	}

	public void isOnekeyUser()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{ 
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call ("isOnekeyUser");  
			}
		}
	}

	public  void pay(string goodsId,string goodsInfo,double amount,double paid_amount,string uid){
		StartCoroutine (processPay(goodsId,goodsInfo,amount,paid_amount,uid));
	}


	IEnumerator processPay( string goodsId,string goodsInfo,double amount,double paid_amount,string uid)
	{	
		string orderId = System.Guid.NewGuid().ToString();

		WWWForm form = new WWWForm();
		form.AddField("secure_code", AssetsHelper.Instance.SvConfig.platformCf.secure_code);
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
		// Any other reply, or a failed request, ends the coroutine with no payment and no message.
		// paid_amount is cast to int first, so 6.9 becomes 6 before startGfanPay scales it.
		if (www.isDone && www.text == "ok") {
			startGfanPay(goodsInfo, goodsInfo, (int)paid_amount,orderId);
		}
	}
}
