using System;
using System.Collections;

/// <summary>
/// Gets the players of all servers ranked by world achievement points into PlayerManager's worldRank.
/// </summary>
public class LBGetTopWorldEvent : NSSnsEvent
{
	private string api_name = "lb.getTopWorld";

	public LBGetTopWorldEvent()
		: base()
	{
	}

	public override void encode()
	{
		base.encode();
	}

	public override void decode()
	{
		base.decode();
	}

	public void setData(int limit)
	{
		addJsonData("api_name", api_name);
		addJsonData("number", limit);
	}

	public bool getData()
	{
		return LBGetTopEvent.SetRankData(RecvData, PlayerManager.instance.worldRank);
	}
}
