/*
 * Unity component, reached through a lazily fetched singleton, that connects the game to the
 * current Android activity. Init runs the supplied callback at once. Login starts a coroutine that
 * waits one second and then requests a passport for the device's hardware id. pay forwards the
 * configured order URL, the product fields, the uid and the numeric site id to the activity's
 * "pay" method.
 */
using UnityEngine;
using System.Collections;

using DalsaVan;

public class CcooProxy : MonoBehaviour {

    static CcooProxy _instance = null;
    public static CcooProxy Instance {
        get {
            if(null == _instance)
                _instance = UISingletonManager.Instance.Singleton<CcooProxy>();
            return _instance;
        }
    }
    public static bool IsCreated { get { return UISingletonManager.IsCreated; } }

	System.Action mInitDlg;
	public void Init(System.Action dlg) 
	{
		mInitDlg = dlg;
		if (mInitDlg != null)
			mInitDlg ();
	}

	public void Login()
	{
		// The coroutine runs on this component, so it needs the object to be active; the argument
		// 1 is the delay in seconds.
		StartCoroutine(LoginResult(1));
	}
	
	public int pay(string productId, string productName, double productOrignalPrice, double productPrice, string uid, PlatformConfig.SITE_ID site_id)
	{
        string PayApiUrl = AssetsHelper.Instance.SvConfig.platformCf.order_url;
		string SiteId = ((int)site_id).ToString();
		
		AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity");
	jobj.Call("pay", PayApiUrl, productId, productName, productOrignalPrice, productPrice, uid, SiteId);
	
        // Returns 0 after the Java call, whatever that call did.
        return 0;
    }
    
    IEnumerator LoginResult(float delay)
    {
	    yield return new WaitForSeconds(delay);
	    string userId = DalteRen.instance.GetHardID();
	    DalteRen.instance.Get91PassPort(userId); 
	}
}
