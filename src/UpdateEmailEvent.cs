/*
 * Builds an email-login request for a given SNS uid, adding the device token id and site id read
 * from the current player. The encode and decode overrides only defer to the base event.
 */
using SgJson;
using UnityEngine;


public class UpdateEmailEvent : NSSnsEvent
{
	private string uid ;
	private string device_token_id ;
	private string api_name = "api.emailLogin";
	
	public UpdateEmailEvent()
	{
		
	}
	
	public override void encode()
	{
		base.encode ();
	}
	
	
	
	public override void decode()
	{
		
		base.decode ();
		
	}
	
	//提供外部接口来操作參數設置
	public void setData(string targetUID)
	{
		device_token_id = PlayerManager.instance.Player.DT_ID;
		int siteId = PlayerManager.instance.Player.SITE_ID;
		
		this.addJsonData ("api_name", api_name);
		this.addJsonData ("sns_uid", targetUID);
		this.addJsonData ("device_id",device_token_id);
		this.addJsonData("site_id", siteId);
	}
	
	//提供外部接口來返回事件的信息 
	public void getData()
	{
		
	}

}
