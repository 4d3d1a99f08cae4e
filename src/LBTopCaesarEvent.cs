using System;
using System.Collections;

/// <summary>
/// Gets the ranking of the guild leaders (caesars) into PlayerManager's caesarRank.
/// </summary>
public class LBTopCaesarEvent : NSSnsEvent
{
	private string api_name = "lb.getTopCaesar";

	public LBTopCaesarEvent()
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
		return LBGetTopEvent.SetRankData(RecvData, PlayerManager.instance.caesarRank);
	}
}
