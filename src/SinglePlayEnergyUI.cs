/*
 * Adds single-player energy as recovery intervals pass and counts down to the next point. Each
 * frame it compares server time with mLastRecoverTime on the shared SinglePlayData and adds whole
 * elapsed intervals to mCurrentEnergy, capped at mMaxEnergy. It then sends the count and remaining
 * time to the BattleChooseUI on the same GameObject. Start caches these before Update reads them.
 */
using UnityEngine;

public class SinglePlayEnergyUI : MonoBehaviour
{
	private SinglePlayData mSpd;
	
	private DalteRen mSG;
	
	private BattleChooseUI mBattleChooseUI;
	
	/// <summary>
	/// Last shown values start at -1, so the label is written on the first frame.
	/// </summary>
	private int mHours = -1;
	
	private int mMinutes = -1;
	
	private int mSeconds = -1;
	

	
	// Use this for initialization
	void Start()
	{
		mSpd = PlayerManager.instance.singleData;
		
		mSG = DalteRen.instance;
		
		mBattleChooseUI = GetComponent< BattleChooseUI >();
	}
	
	// Update is called once per frame
	void Update()
	{
		// 是否已满
		if (mSpd.mCurrentEnergy >= mSpd.mMaxEnergy)
		{
			return;
		}
		
		int sec = (int)mSG.GetServerTime();

        // 距离上次恢复剩余的秒数
        int nLeft = sec - mSpd.mLastRecoverTime;

        int nHours = 0;

        // 计算可以恢复的能量
        if (nLeft > mSpd.mServerRecoverInterval)
        {
            // With a 3600 second interval and 7300 seconds elapsed, 2 points are added, the
            // recovery time moves forward 7200, and the remaining 100 seconds leave 3500 to go,
            // shown as "58m20s".
            nHours = (nLeft / mSpd.mServerRecoverInterval);
            mSpd.mCurrentEnergy = Mathf.Clamp(mSpd.mCurrentEnergy + nHours, 0, mSpd.mMaxEnergy);
            mSpd.mLastRecoverTime += nHours * mSpd.mServerRecoverInterval;

            // 满了，不用再计算
            if (mSpd.mCurrentEnergy >= mSpd.mMaxEnergy)
            {
                mBattleChooseUI.UpdateEnergyString(mSpd.mCurrentEnergy, "-");
                return;
            }

            //剩余时间
            nLeft -= nHours * mSpd.mServerRecoverInterval;
        }

        int nSecToRecover = mSpd.mServerRecoverInterval - nLeft;
        int newHours = nSecToRecover / 3600;
        int newMinutes = (nSecToRecover - newHours * 3600) / 60;
        int newSeconds = (nSecToRecover - newHours * 3600 - newMinutes * 60);
        if (newMinutes != mMinutes || newHours != mHours || newSeconds != mSeconds)
        {
            mHours = newHours;
            mMinutes = newMinutes;
            string recoveryTime = 
				(newHours == 0) 
				? (mMinutes.ToString() + "m" + newSeconds + "s") : 
				(newHours.ToString() + "h" + mMinutes.ToString() + "m" + newSeconds + "s");
            mBattleChooseUI.UpdateEnergyString(mSpd.mCurrentEnergy, recoveryTime);
        }
    }
}
