/*
 * Builds a union request that sets one member's responsibility: setData sends the api name, the
 * member uid, and the job value under rsp_val.
 */
using SgJson;
using UnityEngine;


public class UpdateMemberResponsibilityEvent : NSSnsEvent
{
	private string api_name = "union.updateMemberResponsibility";

	public UpdateMemberResponsibilityEvent()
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

	//提供外部接口來操作參數設置
	public void setData(string uid,int job)
	{
		this.addJsonData ("api_name", api_name);
		this.addJsonData ("member_uid", uid);
		this.addJsonData ("rsp_val", job);
	}

	//提供外部接口來返回事件的信息 
	public void getData()
	{
	}
}
