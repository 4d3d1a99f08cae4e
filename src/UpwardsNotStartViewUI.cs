/*
 * Shown before the ladder season starts. Open activates the view and opens the embedded tier list
 * with the config for level 0. Every frame, Update rewrites the start countdown, which is
 * next_time minus the server time, but only when the whole server second has changed.
 */
using UnityEngine;

public class UpwardsNotStartViewUI : MonoBehaviour
{
	public UILabel txtStartTime;

	public UpwardsLadderListViewUI rootLadderView;

	private LadderData mData;

	public void Open(LadderData data)
	{
		mData = data;
		gameObject.SetActive(true);
		LadderConfgData cfgData = PlayerManager.instance.mLadderCfg;
		LadderConfig cfg = cfgData.GetConfig(0);
		rootLadderView.Open(data, cfgData, cfg);
	}

	public void Close()
	{
		rootLadderView.Close();
		gameObject.SetActive(false);
	}

	private void Update()
	{
		UpdateLeftTime();
	}

	private int mLastCurTime = 0;
	private void UpdateLeftTime()
	{
		if (mData == null)
		{
			return;
		}
		int cTime = (int)DalteRen.instance.GetServerTime();
		if (mLastCurTime == cTime)
		{
			return;
		}
		mLastCurTime = cTime;
		string tipOrg = Conf.LangMappingKeys.Upwards_NotStartHint;
		string tip = WOEUtility.ConvertToString(mData.next_time - cTime);
		txtStartTime.text = string.Format(tipOrg, tip);
	}
}
