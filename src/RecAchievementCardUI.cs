/*
 * Shows the current recommended achievement in the inbox: description, reward, progress bar and
 * either a claim or a go button. Claiming advances PlayerManager's curRecAchieveIndex, marks the
 * step done and sends mission data. The callback loads the next achievement's config and data and
 * re-enables the component. Its Update then plays a shrink-then-grow pop on the bubble and calls
 * Refresh at the smallest point, so the new content appears mid-animation. OnGoClick starts the
 * tutorial for this achievement and closes the root UI.
 */
using UnityEngine;
using Conf;

public class RecAchievementCardUI : InboxCardUI {
	
	public UILabel m_Title;
	
	public UILabel m_Description;

	public GameObject m_ProgressRoot;

	public UIFilledSprite m_Progress;

	public UILabel m_ProgressDesc;

	public GameObject m_BtnClaimRoot;

	public GameObject m_BtnGo;

	public GameObject rewardGoldIcon;

	public GameObject rewardFoodIcon;
	
	public UILabel rewardResourceNum;

	public UILabel rewardGemNum;

	public Transform m_PopBubble;

	public AnimationCurve m_PopCurve;
	
	public float m_PopDuration;

	private EmpireAndRankUI mMessageReceiver;

	private Conf.RecAchievementConf mPreData;

	private WOEAchievementData mData;

	private float mTime;

	public void Init(EmpireAndRankUI root, Conf.RecAchievementConf preData, WOEAchievementData data)
	{
		mMessageReceiver = root;
		mPreData = preData;
		mData = data;

		Refresh();

        GetComponent<UIDragPanelContents>().draggablePanel = transform.parent.parent.GetComponent<UIDraggablePanel>();
    }

	private void Refresh()
	{
		m_Description.text = string.Format(Conf.LangMappingKeys.GetString(mPreData.description), mPreData.completeValue);

        // Only gold and food switch the icons; any other reward resource leaves both icons as they
        // were.
        if (mPreData.rewardResource == Resource.RESOURCE_Gold)
        {
            rewardGoldIcon.SetActive(true);
            rewardFoodIcon.SetActive(false);
        }
        else if (mPreData.rewardResource == Resource.RESOURCE_Food)
        {
            rewardGoldIcon.SetActive(false);
            rewardFoodIcon.SetActive(true);
        }
        rewardResourceNum.text = "x"+mPreData.rewardCount.ToString();
        rewardGemNum.text = "x" + mPreData.rewardGem.ToString();

        // Progress is clamped to 0..1, so 3 of 10 fills 0.3 and reads 3/10. Past the target the
        // bar stays full while the text shows the real count.
        m_Progress.fillAmount = Mathf.Clamp01((float)mData.CurrentValue / (float)mPreData.completeValue);
		m_ProgressDesc.text = mData.CurrentValue.ToString() + "/" + mPreData.completeValue.ToString();
		
		// Claim is offered once the target is reached and the step is not yet completed. The go
		// button needs CheckGuild to pass for this id and claim not to be offered, so the two
		// never show together.
		bool bClaim = mData.CurrentValue >= mPreData.completeValue && mData.CompletedStep == 0;
		m_BtnClaimRoot.SetActive(bClaim);
		m_BtnGo.SetActive(RecAchArrowRoot.CheckGuild(mPreData.id) && !bClaim);
	}

	void OnClaimClick()
	{
		BuildSceneManager building = WOECamera.instance.buildSceneManager;
		// The index and CompletedStep change before the server round-trip, and OnMissionReceived
		// reads the advanced index to pick the next achievement.
		PlayerManager.instance.curRecAchieveIndex++;
		mData.CompletedStep = 1;
		mData.isDirty = true;
		m_BtnClaimRoot.SetActive(false);
		// The processing mask stays up until OnMissionReceived hides it.
		SnsGameManager.instance.SendMissionData(OnMissionReceived); 
		ProcessingMask.Show();
	}

	void OnGoClick()
	{
		string nRecId = mPreData.id.ToString();
		RecAchArrowRoot.StartTutorialsV2(nRecId);
		mMessageReceiver.SendMessage("OnCloseClick");
	}

	private void GemCheckComplete()
	{
		BuildSceneManager building = WOECamera.instance.buildSceneManager;
		//OK,此处如果为资源，需要走NoviceTaskGot方法；
		CryptoIntVar count = building.ChangeResource(mPreData.rewardResource, mPreData.rewardCount);
		if (mPreData.rewardResource != Resource.RESOURCE_Diamond && Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
		{
			DalteRen.instance.NoviceTaskGot(mPreData.id, mPreData.rewardResource, (int)count);
		}

		// When the advanced index is still inside the config list, loads that achievement and
		// restarts the pop animation; past the end the card keeps its current data.
		if (PlayerManager.instance.curRecAchieveIndex < Conf.BaseConf<Conf.AchievementConfManager>.Instance.cnf_recachievement_cnfs.Count)
		{
			mPreData = Conf.BaseConf<Conf.AchievementConfManager>.Instance.cnf_recachievement_cnfs[PlayerManager.instance.curRecAchieveIndex];
			mData = PlayerManager.instance.recAchievements[mPreData.id];
			mTime = 0;
			enabled = true;
		}
		ProcessingMask.Hide();
		SnsGameManager.instance.onGemCheckComplete = null;
		CocGameManager.instance.buildUI.recAchPopup.BounceObject.OnRecAchClaimed();
	}

	void Update()
	{
		float halfTime = m_PopDuration * 2;
		// First half: mTime climbs to m_PopDuration while the curve is sampled backwards from 1 to
		// 0, shrinking the bubble. Scale is floored at 0.01 so it never reaches zero.
		if (mTime < m_PopDuration)
		{
			mTime += Time.deltaTime;
			float ration = m_PopCurve.Evaluate(1 - mTime / m_PopDuration);
			if (ration <= 0.01f) ration = 0.01f;
			m_PopBubble.localScale = new Vector3(ration, ration, 1);
			// Refresh runs once, at the smallest point, so the swap to the new achievement happens
			// while the bubble is barely visible.
			if(mTime >= m_PopDuration)
			{
				Refresh();
			}
		}
		else
		{
			mTime += Time.deltaTime;
			// Second half: ration runs from 0 to 1 as mTime goes from one to two durations; with a
			// duration of 0.5, mTime 0.75 samples the curve at 0.5. At 1 the bubble returns to
			// full scale and the component disables itself, stopping Update.
			float ration = mTime / m_PopDuration - 1;
			float scale = m_PopCurve.Evaluate(ration);
			if(ration >= 1)
			{
				m_PopBubble.localScale = Vector3.one;
				enabled = false;
			}
			else
			{
				if (scale <= 0.01f) scale = 0.01f;
				m_PopBubble.localScale = new Vector3(scale, scale, 1);
			}
		}
	}

	private void OnMissionReceived()
	{
		if (PlayerManager.instance.curRecAchieveIndex < Conf.BaseConf<Conf.AchievementConfManager>.Instance.cnf_recachievement_cnfs.Count)
		{
			mPreData = Conf.BaseConf<Conf.AchievementConfManager>.Instance.cnf_recachievement_cnfs[PlayerManager.instance.curRecAchieveIndex];
			mData = PlayerManager.instance.recAchievements[mPreData.id];
			mTime = 0;
			enabled = true;
		}
		ProcessingMask.Hide();
		CocGameManager.instance.buildUI.recAchPopup.BounceObject.OnRecAchClaimed();
	}
}
