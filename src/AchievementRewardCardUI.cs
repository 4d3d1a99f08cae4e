/*
 * Shows the exp and gem reward of the step just claimed for a fixed two seconds. Update then
 * disables the card and asks EmpireAndRankUI to swap it out, passing the stored config and
 * replaceIndex.
 */
using UnityEngine;

/// <summary>
/// Only for achievement reward.
/// </summary>
public class AchievementRewardCardUI : MonoBehaviour {

    public UILabel rewardExpNum;
    public UILabel rewardGemNum;

    EmpireAndRankUI mMessageReceiver;
    Conf.AchievementConf mPreData;
    float mWaitingDuration;
    int mReplaceIndex;

    public void Init(EmpireAndRankUI root, Conf.AchievementConf preData, int replaceIndex)
    {
        mMessageReceiver = root;
        mPreData = preData;
        mReplaceIndex = replaceIndex;

        //display reward
        WOEAchievementData data = PlayerManager.instance.achievements[preData.id];
        // CompletedStep minus one is the index of the step just finished, so CompletedStep must be
        // at least 1 here.
        int starCount = data.CompletedStep - 1;
        rewardExpNum.text = preData.RewardExp[starCount].ToString();
        rewardGemNum.text = preData.RewardGem[starCount].ToString();

        
        mWaitingDuration = 2f;

        GetComponent<UIDragPanelContents>().draggablePanel = transform.parent.parent.GetComponent<UIDraggablePanel>();
    }

    void Update()
    {
        mWaitingDuration -= Time.deltaTime;
        if (mWaitingDuration <= 0f)
        {
            // Disabling the component first stops Update, so the replacement request is sent only
            // once.
            enabled = false;
            //receive completion, call parent to replace
            mMessageReceiver.OnReplaceAchievementRewardCard(this, mPreData, mReplaceIndex);
        }
    }
}
