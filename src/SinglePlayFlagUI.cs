/*
 * Shows a stage flag on the single-player map, keyed by the GameObject's name in
 * LevelSaveData.Instance.mDictStages. Each time it is enabled, it hides flags for unknown or
 * closed stages. Otherwise it picks a sprite from how far the stage's prerequisites and the stage
 * itself are finished. Only a flag whose prerequisites are all finished becomes clickable and
 * forwards OnStageClick to the battle choose UI.
 */
using UnityEngine;

/// <summary>
/// 单机模式旗标类
/// </summary>
[RequireComponent(typeof(UISprite))]
public class SinglePlayFlagUI : MonoBehaviour
{
	private UISprite mFlag;	
	
	private LevelSaveData.Stage mCurrentStage;
	
	private bool mIsEnable;
		
	private void OnEnable()
	{
		if (mFlag == null)
		{
			mFlag = GetComponent<UISprite>();
		}
		// Cleared on every enable, so only a fresh UpdateStar pass can make the flag clickable.
		mIsEnable = false;
		if (LevelSaveData.Instance.mDictStages.TryGetValue(name, out mCurrentStage) && mCurrentStage.m_IsClose == false)
		{
			UpdateStar();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	private void OnClick()
	{
        if (mIsEnable)
        {
            CocGameManager.instance.battleChooseUI.SendMessage("OnStageClick", this.gameObject);
        }
    }

	private void UpdateStar()
	{
		// An unfinished prerequisite gives "flagNormal" and leaves the flag unclickable, and a
		// prerequisite missing from the dictionary hides the flag. With all prerequisites met, a
		// finished stage shows "flagNormal3" and an unfinished one "flagNormal2".
		foreach (string otherRoad in mCurrentStage.m_Condition)
		{
			LevelSaveData.Stage otherStage;
			if(LevelSaveData.Instance.mDictStages.TryGetValue(otherRoad,out otherStage))
			{
                if (!otherStage.mFinished)
                {
                    mFlag.spriteName = "flagNormal";
                    mFlag.MakePixelPerfect();
                    return;
                }
            }
            else
            {
                gameObject.SetActive(false);
                return;
            }
        }
        
        if (mCurrentStage.mFinished)
        {
            mFlag.spriteName = "flagNormal3";
        }
        else
        {
            mFlag.spriteName = "flagNormal2";
        }
        mFlag.MakePixelPerfect();

        mIsEnable = true;
    }
}
