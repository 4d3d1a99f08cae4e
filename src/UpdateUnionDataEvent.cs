/*
 * Builds a union-data update request and mirrors it locally. setData queues the slogan,
 * restriction and flag fields and also remembers the three values. getData then writes those
 * values into the player's guild info.
 */
using SgJson;
using UnityEngine;


public class UpdateUnionDataEvent : NSSnsEvent
{
	private string mDescription;
	private int mRequirementID;
	private int mBannerID;
	private string api_name = "union.updateUnionData";

	
	public UpdateUnionDataEvent()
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
	public void setData(string description, int requirementId, int bannerId)
	{
		mDescription = description;
		mRequirementID = requirementId;
		mBannerID = bannerId;
		
		
		this.addJsonData ("api_name", api_name);
		this.addJsonData ("slogan", description);
		this.addJsonData ("restriction", requirementId);
		this.addJsonData ("flag", bannerId);
	}
	
	//提供外部接口來返回事件的信息 
	public void getData()
	{
		// Applies the values held from setData, so setData must run first; otherwise the fields
		// keep their defaults of null and zero.
		PlayerManager.instance.Player.GuildInfo.Description = mDescription;
		PlayerManager.instance.Player.GuildInfo.RequirementId = mRequirementID;
		PlayerManager.instance.Player.GuildInfo.BannerId = mBannerID;
	}
}
