/*
 * Claims the daily iron reward. getData applies any privilege update the reply carries to the
 * player's VIP data, then reports the iron amount through the optional callback given at
 * construction.
 */
using System;
using System.Collections;

public class GetDailyIronEvent : NSSnsEvent
{
	private string api_name = "vip.getIron";
    private BOGetDailyIron.CallbackGetIron callbackFuc;

	public GetDailyIronEvent()
		: base()
	{
	}

    public GetDailyIronEvent(BOGetDailyIron.CallbackGetIron delegateFuc)
        : base()
    {
        callbackFuc = delegateFuc;
    }

	public override void encode()
	{
		base.encode();
	}

	public override void decode()
	{
		base.decode();
	}

	public void setData()
	{
		addJsonData("api_name", api_name);
	}
	
	public void getData()
	{
		int code = Convert.ToInt32(RecvData["code"]);
		
		Hashtable res = (Hashtable)RecvData["res"];
		// A missing "res" table yields an iron amount of 0.
		int iron = res != null ? Convert.ToInt32(res["iron"]) : 0;
        
        // The privilege update is applied whatever the code is, even when the claim itself failed.
        Hashtable privilege = (Hashtable)RecvData["privilege"];
        if (privilege != null)
        {
            VipAssets.PrivilegeType type = (VipAssets.PrivilegeType)Convert.ToInt32(privilege["type"]);
            int number = Convert.ToInt32(privilege["number"]);
            PlayerManager.instance.Player.vip.SetNumber(type, number);
        }
		
		// The callback fires only when code is 0 and a callback was supplied. The parameterless
		// constructor never reports a result.
		if (code == 0) { 
			if (callbackFuc != null)
			callbackFuc (iron);
		} 
	}
	
}
