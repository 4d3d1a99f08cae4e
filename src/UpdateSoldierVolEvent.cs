/*
 * Builds a union request that reports soldier volume: setData adds the api name with the current
 * and total volume. The encode and decode overrides defer to the base event.
 */
using SgJson;
using UnityEngine;


public class UpdateSoldierVolEvent : NSSnsEvent
{
	private string api_name = "union.updateSoldierVol";

	public UpdateSoldierVolEvent()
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
	public void setData(int curVol, int totalVol)
	{
		this.addJsonData ("api_name", api_name);
		this.addJsonData ("cur_vol", curVol);
		this.addJsonData ("total_vol", totalVol);
	}

	//提供外部接口來返回事件的信息 
	public void getData()
	{
	}
}
