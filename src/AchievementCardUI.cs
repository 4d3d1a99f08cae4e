/*
 * Displays one achievement as a card with stars, a title, a description built from the target of
 * the current step, and one of three footers: a claim button, a progress bar, or a completed
 * marker. Init binds the card to its EmpireAndRankUI, its config entry and the player's record
 * from PlayerManager.instance.achievements, then calls Refresh. Refresh lays out the card and
 * returns a one-letter status. A claim advances CompletedStep, marks the record dirty and sends
 * mission data. The reply refreshes the card with a star animation and hides the processing mask.
 */
using UnityEngine;

public class AchievementCardUI : InboxCardUI
{

    [System.Serializable]
    public class Reward
    {
        public GameObject m_Root;
        public UILabel m_Count;
        public UISprite m_Icon;
        public UIDisabled m_Background;
    }

    public GameObject[] m_Stars;
    public UILabel m_Title;
    public UILabel m_Description;

    public GameObject m_ProgressRoot;
    public UIFilledSprite m_Progress;
    public UILabel m_ProgressDesc;

    public GameObject m_BtnClaimRoot;
    public Reward[] m_Rewards;

    public GameObject reward;
    public UILabel rewardExpNum;
    public UILabel rewardGemNum;

    public GameObject complete;

    EmpireAndRankUI mMessageReceiver;
    Conf.AchievementConf mPreData;
    WOEAchievementData mData;

    public WOEAchievementData Data
    {
        get { return mData; }
    }

    //return inited character
    public char Init(EmpireAndRankUI root, Conf.AchievementConf preData)
    {
        mMessageReceiver = root;
        mPreData = preData;
        mData = PlayerManager.instance.achievements[preData.id];

        // The grandparent must carry a UIDraggablePanel (panel, then grid, then card), so the card
        // has to be parented under the grid before Init runs.
        GetComponent<UIDragPanelContents>().draggablePanel = transform.parent.parent.GetComponent<UIDraggablePanel>();

        return Refresh(false);
    }

    public char Refresh(bool playAnimation)
    {
        m_Title.text = Conf.LangMappingKeys.GetString(mPreData.name);
        char status;
        // The clamp to 0..2 gives the index of the next step to reach in CompleteValue, RewardExp
        // and RewardGem. For example, CompletedStep 1 reads the targets at index 1.
        int starCount = Mathf.Clamp(mData.CompletedStep, 0, 2);

        //description
        m_Description.text = string.Format(Conf.LangMappingKeys.GetString(mPreData.description), mPreData.CompleteValue[starCount]);

        // CompletedStep 3 means every step is claimed. starCount is raised to 3 afterwards so that
        // all three stars light up, even though the description was already formatted with the
        // index-2 target.
        if (3 == mData.CompletedStep)
        {
            m_BtnClaimRoot.SetActive(false);
            m_ProgressRoot.SetActive(false);
            reward.SetActive(false);
            complete.SetActive(true);
            //callback to parent
            if (null != mMessageReceiver)
            {
                mMessageReceiver.AchievementCompletes();
            }
            status = 'C';
            starCount = 3;
        }
        else
        {
            reward.SetActive(true);
            rewardExpNum.text = "x" + mPreData.RewardExp[starCount].ToString();
            rewardGemNum.text = "x" + mPreData.RewardGem[starCount].ToString();
            complete.SetActive(false);

            // The card becomes claimable once the current value reaches the step target. With 40
            // of 50 it stays in progress, showing a fill of 0.8 and the text "40/50".
            if (mData.CurrentValue >= mPreData.CompleteValue[starCount])
            {
                m_BtnClaimRoot.SetActive(true);
                m_ProgressRoot.SetActive(false);
                status = 'A';
            }
            else
            {
                m_BtnClaimRoot.SetActive(false);
                m_ProgressRoot.SetActive(true);
                // The cast to float avoids integer division, which would give a fill of 0 for any
                // value below the target.
                m_Progress.fillAmount = (float)mData.CurrentValue / mPreData.CompleteValue[starCount];
                m_ProgressDesc.text = mData.CurrentValue.ToString() + "/" + mPreData.CompleteValue[starCount].ToString();
                status = 'B';
            }
        }

        // Stars before starCount are shown and the rest are hidden. For example, starCount 2 turns
        // on stars 0 and 1.
        for (int i = 0; i < starCount; ++i)
        {
            m_Stars[i].SetActive(true);
        }

        for (int i = starCount; i < m_Stars.Length; ++i)
        {
            m_Stars[i].SetActive(false);
        }

        if (playAnimation)
        {
            // Animates the star just earned. CompletedStep 2 plays star 1, and the clamp maps step
            // 0 to star 0 so the index stays valid.
            int toSrc = Mathf.Clamp(mData.CompletedStep - 1, 0, 2);
            m_Stars[toSrc].GetComponent<AchievementStarAnimation>().Play();
        }

        return status;
    }

    /// <summary>
    /// The step only advances while it is below the number of configured targets. Mission data is
    /// sent on every click, but the mask is shown only when a step was actually added, because
    /// OnMissionReceived is what hides it.
    /// </summary>
    void OnClaimClick()
    {
        bool badd = false;
        if (mData.CompletedStep < mPreData.CompleteValue.Count)
        {
            ++mData.CompletedStep;
            mData.isDirty = true;
            badd = true;
        }

        //callback
        SnsGameManager.instance.SendMissionData(OnMissionReceived);

        //processing mask
        if (badd)
        {
            ProcessingMask.Show();
        }
    }

    /// <summary>
    /// Does the same refresh and mask hide as OnMissionReceived, then clears SnsGameManager's
    /// onGemCheckComplete so a later gem check no longer calls back into this card.
    /// </summary>
    void GemCheckComplete()
    {
        Refresh(true);
        ProcessingMask.Hide();
        SnsGameManager.instance.onGemCheckComplete = null;
    }

    /// <summary>
    /// Callback passed to SendMissionData. It redraws the card with animation for the new
    /// CompletedStep and removes the mask shown by OnClaimClick.
    /// </summary>
    void OnMissionReceived()
    {
        Refresh(true);
        ProcessingMask.Hide();
    }
}
