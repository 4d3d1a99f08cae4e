using System;
using System.Collections;

/// <summary>
/// Gets the gems each rank of the top guilds wins, five values a rank (caesar, praetor, goddess,
/// elder, knight). The table is kept for the session and dropped on a game reset.
/// </summary>
public class GetTopUnionsAwardsDetailEvent : CommonSnsEvent
{
	public static int[] mTopEmpiresAwardsDetail = null;
	public static int mTotalCount = -1;

	public GetTopUnionsAwardsDetailEvent() : base("union.getTopUnionsAwardsDetail") { }

	public static void OnGameReset()
	{
		mTopEmpiresAwardsDetail = null;
		mTotalCount = -1;
	}

	protected override void response(int code)
	{
		switch (code)
		{
			case 0:
				ArrayList awards = GetArrayList("awards");
				int[] detail = new int[awards.Count];
				for (int i = 0; i < awards.Count; ++i)
				{
					detail[i] = GetInteger(awards[i]);
				}
				mTopEmpiresAwardsDetail = detail;
				mTotalCount = GetInteger("total");
				break;
			default:
				base.response(code);
				break;
		}
	}
}
