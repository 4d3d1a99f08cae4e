/*
 * Request that fetches the player's VIP data. Data parses the response once into SvData. Heroes
 * turns the reward's hero entries into HeroData objects.
 */
using UnityEngine;

using System.Collections.Generic;
using SgJson;

public class GetVipDataEvent : NSSnsEvent
{
	const string api_name = "vip.getVip";

	public GetVipDataEvent()
		: base()
	{
	}

	public class VipHero
	{
		public WOEObjectID hero_id = WOEObjectID.HID_Mercenary;
		public int level;
		public int exp;
		public int hp;
	}
	public class VipReward
	{
		/// <summary>
		/// Maps the server key vip_hero onto this list.
		/// </summary>
		[ServerName("vip_hero")]
		public List<VipHero> heroes;
	}
	public class SvData
	{
		public int code;
		public VipData vip;
		public VipReward reward;
	}
    public List<HeroData> Heroes
    {
        get
        {
			HeroData oneRd = null;
			List<HeroData> outList = null;
			// Reads mResult directly, so it returns null until Data has been accessed; each call
			// builds a new list.
			if (mResult == null || mResult.reward == null)
			{
				return null;
			}
			outList = new List<HeroData>();
			foreach (var one in mResult.reward.heroes)
			{
				oneRd = new HeroData();
				// Only the id and level are copied. The exp and hp values from the response are
				// not carried into HeroData.
				oneRd.objectID = (int)one.hero_id;
				oneRd.level = one.level;
				oneRd.ReInitProperties();
				outList.Add(oneRd);
			}
            return outList;
        }
    }
	public override void encode()
	{
		base.encode();

		addJsonData("api_name", api_name);
	}

	public override void decode()
	{
		base.decode();

	}

	SvData mResult;

	public SvData Data
	{
		get
		{
			if (mResult == null)
			{
				mResult = JsonDataReflector.Instance.getCustomObjectFromJsonData<SvData>(RecvData);

			}
			return mResult;
		}
	}
}
