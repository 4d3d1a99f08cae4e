/*
 * Shows one single-player challenge as a medal card and turns a click into either a battle or a
 * sweep. One Init overload takes a saved LevelSaveData.Challenge and unlocks the card when the
 * previous challenge has stars. The other takes a Conf.ChallengeConf, reads stars from
 * PlayerManager's singleData, and unlocks when a prerequisite stage is complete and the
 * prerequisite challenge has three stars. Whichever Init ran picks the click path: a non-null
 * mNewData sends the confirmation to OnPlayNewChallengedConfirm, otherwise the saved-challenge
 * path runs. Entering battle stores the challenge on SnsGameManager and starts a cloud fade.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SinglePlayChallengeCard : MonoBehaviour
{
    /// <summary>
    /// Medal background, chosen from the difficulty in Init and grayed or tinted when the card is
    /// locked.
    /// </summary>
    public UISprite m_SprBgMedal;
    public UISprite m_SprId;
	/// <summary>
	/// Star objects shown by index; Init only ever turns on the first N of them, so the array must
	/// hold at least as many entries as the highest star count.
	/// </summary>
	public UnityEngine.GameObject[] m_Stars;

    public UILabel txtName;
	
	/// <summary>
	/// Set only by the saved-data Init; the legacy battle and sweep branches read it.
	/// </summary>
	private LevelSaveData.Challenge mChallenge;
    /// <summary>
    /// Set only by the config Init; when non-null it routes confirmation to the config path and
    /// allows the stage-lock tip in OnClick.
    /// </summary>
    private Conf.ChallengeConf mNewData;
    
    /// <summary>
    /// When false, OnClick stops before any other check.
    /// </summary>
    private bool mIsEnable;
    /// <summary>
    /// Stays false unless the config Init sees a pre_challenge_id, and OnClick only shows the stage
    /// tip while it is false.
    /// </summary>
    private bool mIsPreStageComplete;//是否前置副本完成，确保是前置副本完成后而不是前置挑战完成
    
    /// <summary>
    /// The index is appended to a per-difficulty prefix: an Elite challenge at index 3 gets
    /// "SingleBattleSliver" and "Sliver3"; any other difficulty leaves both sprites unchanged
    /// before they are resized.
    /// </summary>
    public void Init(LevelSaveData.Challenge data, int index, LevelSaveData.Challenge previousChallenge)
    {
        mChallenge = data;
        switch (data.m_Difficulty)
        {
            case LevelSaveData.Difficulty.Normal:
                m_SprBgMedal.spriteName = "SingleBattleBronze";
                m_SprId.spriteName = "Cop" + index.ToString();
                break;
            case LevelSaveData.Difficulty.Elite:
                // 银牌
                m_SprBgMedal.spriteName = "SingleBattleSliver";
                m_SprId.spriteName = "Sliver" + index.ToString();
                break;
            case LevelSaveData.Difficulty.Boss:
                // 金牌
                m_SprBgMedal.spriteName = "SingleBattleGold";
                m_SprId.spriteName = "Gold" + index.ToString();
                break;
            default:
                break;
        }
        m_SprBgMedal.MakePixelPerfect();
        m_SprId.MakePixelPerfect();
		
		// This loop only switches stars on, never off, so stars already active stay active.
		for(int i = 0; i < mChallenge.mStar; i ++)
		{
			m_Stars[i].SetActive(true);
		}

        // The first challenge (no previous one) is always open; later ones open once the previous
        // challenge has at least one star, e.g. previous mStar 0 keeps this card locked and gray.
        if (previousChallenge == null || previousChallenge.mStar > 0)
        {
            mIsEnable = true;
        }
        else
        {
            mIsEnable = false;
            // Only the two medal sprites are grayed here, while the config Init grays the whole
            // card hierarchy.
            m_SprBgMedal.grayScale = 1.0f;
            m_SprId.grayScale = 1.0f;
        }
    }
	
    /// <summary>
    /// Hero difficulty picks "SingleBattleGold02" as background when is_extra is positive and
    /// "SingleBattleGold" otherwise; the id sprite is "Gold" plus index in both cases.
    /// </summary>
    public void Init(Conf.ChallengeConf data, int index, Conf.ChallengeConf preCfg)
    {
        mNewData = data;
        SinglePlayData spd = PlayerManager.instance.singleData;
        switch (data.difficulty)
        {
            case LevelSaveData.Difficulty.Normal:
                m_SprBgMedal.spriteName = "SingleBattleBronze";
                m_SprId.spriteName = "Cop" + index.ToString();
                break;
            case LevelSaveData.Difficulty.Elite:
                // 银牌
                m_SprBgMedal.spriteName = "SingleBattleSliver";
                m_SprId.spriteName = "Sliver" + index.ToString();
                break;
            case LevelSaveData.Difficulty.Boss:
                // 金牌
                m_SprBgMedal.spriteName = "SingleBattleGold";
                m_SprId.spriteName = "Gold" + index.ToString();
                break;
            case LevelSaveData.Difficulty.Hero :
                if (mNewData.is_extra > 0)
                {
                    // 精英
                    m_SprBgMedal.spriteName = "SingleBattleGold02";
                    m_SprId.spriteName = "Gold" + index.ToString();
                }
                else
                {
                    m_SprBgMedal.spriteName = "SingleBattleGold";
                    m_SprId.spriteName = "Gold" + index.ToString();
                }
                break;
            default:
                break;
        }
        m_SprBgMedal.MakePixelPerfect();
        m_SprId.MakePixelPerfect();
		
        // A challenge with no saved record counts as zero stars.
        SingleChallengeData sd = spd.GetData(mNewData.challenge_id);
        int star = 0;
        if (sd != null)
        {
            star = sd.star;
        }
        for (int i = 0; i < star; i++)
        {
            m_Stars[i].SetActive(true);
        }
		
        // An empty pre_challenge_id enables the card and keeps the preCfg passed in; otherwise
        // preCfg is replaced by the looked-up config, and an empty unlock_stage counts as an
        // already completed stage.
        if (string.IsNullOrEmpty(mNewData.pre_challenge_id))
        {
            mIsEnable = true;
        }
        else
        {
            preCfg = Conf.BaseConf<Conf.DungeonConfManager>.Instance.GetChallengeConf(mNewData.pre_challenge_id);
            if (string.IsNullOrEmpty(mNewData.unlock_stage))
            {
                mIsPreStageComplete = true;
            }
            else
            {
                mIsPreStageComplete = Conf.BaseConf<Conf.DungeonConfManager>.Instance.IsStageComplete(mNewData.unlock_stage);
            }
        }
        // With a prerequisite, the card opens only when the stage is complete and the prerequisite
        // challenge has a record with at least 3 stars; e.g. stage complete and 2 stars keeps it
        // locked, 3 stars opens it.
        if (preCfg == null)
        {
            mIsEnable = true;
        }
        else
        {
            SingleChallengeData preSd = spd.GetData(preCfg.challenge_id);
            //需要前置副本完成，且前置挑战3星完成
            if (mIsPreStageComplete && preSd != null)
            {
                if (preSd.star >= 3)
                    mIsEnable = true;
                else
                    mIsEnable = false;
            }
            else
                mIsEnable = false;

            //显示锁头
            if (mIsPreStageComplete == false)
            {
                // Looks for a child named IconLock and does nothing if the card has none.
                Transform lockFlag = transform.FindChild("IconLock");
                if (null != lockFlag)
                    lockFlag.gameObject.SetActive(true);
            }
        }
        if (!mIsEnable)
        {
            // Grays every sprite under this card, not only the medal.
            CocUIUtility.SetSpriteGray(this.transform, 1.0f, false);
        }
    }

    /// <summary>
    /// Checks run in a fixed order: lock, army present, bag not full, then the enter-or-sweep
    /// choice; each failing check shows its own message and stops.
    /// </summary>
    private void OnClick()
    {
        if (!mIsEnable)
        {
            //弹板提示前置副本没达成
            if (mIsPreStageComplete == false && mNewData != null)
            {
                string strNoStageTip = Conf.LangMappingKeys.SSD_HERO_WM_lock;
                // The stage name comes from the language key "SSN_" plus unlock_stage and is
                // inserted into the lock format string.
                string strMsg = string.Format(strNoStageTip, Conf.LangMappingKeys.GetString("SSN_" + mNewData.unlock_stage));
                DalteRen.instance.popupTips.PushTip(strMsg);
            }
            return;
        }

        if (!WOECamera.instance.buildSceneManager.HasArmy)
        {
            DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.SCM_NOARMY);
            return;
        }

        ItemDataManager itemDataMgr =
            UISingletonManager.Instance.Singleton<ItemDataManager>();
        if (itemDataMgr.IsFull)
        {
            DalteRen.instance.dialogUI.InitSimple(Conf.LangMappingKeys.ITEM_BagFullHint);
            return;
        }

        // In review mode the choice dialog is skipped and the handler runs as if the enter button
        // had been chosen.
        if (IxleRia.WoeLuaProxy.Instance.InReview)
        {
            OnPlayChallengedConfirm(Conf.LangMappingKeys.VIP_BtnEnter);
        }
        else
        {
            // 是进入战斗还是扫荡？
            CustomDialogUI.sInstance.InitComplex(OnPlayChallengedConfirm,
                Conf.LangMappingKeys.VIP_SingleTitle, Conf.LangMappingKeys.VIP_SingleInfo,
                new string[] { Conf.LangMappingKeys.VIP_BtnEnter, Conf.LangMappingKeys.VIP_BtnSweep});
        }
    }

    /// <summary>
    /// bResult is a button key string; any value other than the enter or sweep key does nothing.
    /// </summary>
    private void OnPlayChallengedConfirm(string bResult)
    {
        if (mNewData != null)
        {
            OnPlayNewChallengedConfirm(bResult);
            return;
        }

        // The saved-challenge path, used when the card was set up from LevelSaveData.
        SinglePlayData data = null;
        if (Conf.LangMappingKeys.VIP_BtnEnter == bResult)
        {
            // 进入战斗，试探能量是否充足（保护，正常情况不会出现）
            data = PlayerManager.instance.singleData;
            if (data.mCurrentEnergy <= 0)
            {
                CocGameManager.instance.battleChooseUI.PopupBuyEnergyDialog();
                return;
            }

            // The challenge and battle type are stored on SnsGameManager before the fade starts,
            // and CloudFadeInEnd is registered as the fade-end callback.
            SnsGameManager.instance.challenge = mChallenge;
            SnsGameManager.instance.battleType = SnsGameManager.BattleType.LocalBattle;
            CloudFadeUI.instance.FadeIn();
            CloudFadeUI.instance.animEndDelegate = CloudFadeInEnd;
        }
        else if (Conf.LangMappingKeys.VIP_BtnSweep == bResult)
        {
            // 扫荡，试探能量是否充足（保护，正常情况不会出现）
            data = PlayerManager.instance.singleData;
            if (data.mCurrentEnergy <= 0)
            {
                CocGameManager.instance.battleChooseUI.PopupBuyEnergyDialog();
                return;
            }

            // VIP特权是否用光？（正常情况不会出现，该Proxy按钮已不可用）
            VipData vip = PlayerManager.instance.Player.vip;
            int nLeft = vip.GetNumber(VipAssets.PrivilegeType.Dungeons);
            if (nLeft <= 0)
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.VIP_RunOut, Color.red);
                return;
            }

            // Sweeping needs at least one earned star, so a challenge still at zero stars only
            // shows the cannot-sweep tip.
            if (mChallenge.mStar > 0)
            {
                // 有挑战次数，扫荡
                SweepUI.sInstance.DoSweep(VipAssets.PrivilegeType.Dungeons, mChallenge.UniqueId);
            }
            else
            {
                // 无挑战次数，不能扫荡
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.VIP_CantSweep);
            }
        }
    }

    /// <summary>
    /// For battle, this checks energy, then the required hero in the shrine, then the map data. Map
    /// data already cached on mNewData.Data is used at once; otherwise it is requested from the
    /// server, and the battle starts in OnSingleMapDataReceived.
    /// </summary>
    private void OnPlayNewChallengedConfirm(string bResult)
    {
        SinglePlayData data = PlayerManager.instance.singleData;
        if (Conf.LangMappingKeys.VIP_BtnEnter == bResult)
        {
            //进入战斗
            if (data.mCurrentEnergy <= 0)
            {
                CocGameManager.instance.battleChooseUI.PopupBuyEnergyDialog();
                return;
            }
            BuildSceneManager bsMgr = WOECamera.instance.buildSceneManager;
            List<WOEObjectID> heroList = bsMgr.shrine.AvailableHeros;
            // A null hero list is treated the same as the required hero being absent.
            if (heroList == null || heroList.IndexOf(mNewData.AvailableHero) == -1)
            {
                DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.WM_Aft_SelectHero);
                return;
            }
            if (mNewData.Data != null)
            {
                EnterSingleBattle();
            }
            else
            {
                //读取地图数据
                SinglePlayEvents.GetSingleMapEvents evt = new SinglePlayEvents.GetSingleMapEvents();
                // The request is keyed by challenge_id and answered through
                // OnSingleMapDataReceived.
                evt.SetData(mNewData.challenge_id);
                evt.SetSnsDlg(this.OnSingleMapDataReceived);
                NSSnsProxy.Instance.addToSendQueue(evt);
            }
            

        }
        else if (Conf.LangMappingKeys.VIP_BtnSweep == bResult)
        {
            if (data.mCurrentEnergy <= 0)
            {
                CocGameManager.instance.battleChooseUI.PopupBuyEnergyDialog();
                return;
            }
            VipData vip = PlayerManager.instance.Player.vip;
            int nLeft = vip.GetNumber(VipAssets.PrivilegeType.Dungeons);
            if (nLeft <= 0)
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.VIP_RunOut, Color.red);
                return;
            }
            // A missing saved record counts as zero stars, so sweeping needs a record with at
            // least one star.
            SingleChallengeData sd = data.GetData(mNewData.challenge_id);
            if (sd != null && sd.star > 0)
            {
                // 有挑战次数，扫荡
                SweepUI.sInstance.DoSweepV2(VipAssets.PrivilegeType.Dungeons, mNewData.challenge_id);
            }
            else
            {
                // 无挑战次数，不能扫荡
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.VIP_CantSweep);
            }
        }

    }

    /// <summary>
    /// When confirmed, this runs the same battle entry as the legacy enter branch, using
    /// mChallenge.
    /// </summary>
    private void onBagFullConfirm(bool bConfirm)
    {
        if (bConfirm)
        {
            SnsGameManager.instance.challenge = mChallenge;
            SnsGameManager.instance.battleType = SnsGameManager.BattleType.LocalBattle;
            CloudFadeUI.instance.FadeIn();
            CloudFadeUI.instance.animEndDelegate = CloudFadeInEnd;
        }
    }

    void CloudFadeInEnd()
    {
        SinglePlayEvents.RequestEnergyData data = new SinglePlayEvents.RequestEnergyData();
    }
    
    /// <summary>
    /// Any other event type or a non-OK code leaves mNewData.Data unset, so the next click sends
    /// the request again.
    /// </summary>
    void OnSingleMapDataReceived(NSSnsEvent evt)
    {
        if (evt is SinglePlayEvents.GetSingleMapEvents)
        {
            SinglePlayEvents.GetSingleMapEvents e = evt as SinglePlayEvents.GetSingleMapEvents;
            if (e.code == NSTCPErrorCode.ERR_ALL_OK)
            {
                // The map data is cached on the config object, so later entries into this
                // challenge skip the server request.
                mNewData.Data = e.Data;
                EnterSingleBattle();
            }
        }
        
    }

    /// <summary>
    /// Unlike the legacy entry, this stores the config in nChallengeCfg instead of setting
    /// SnsGameManager.challenge.
    /// </summary>
    void EnterSingleBattle()
    {
        SnsGameManager.instance.nChallengeCfg = mNewData;
        SnsGameManager.instance.battleType = SnsGameManager.BattleType.LocalBattle;
        CloudFadeUI.instance.FadeIn();
        CloudFadeUI.instance.animEndDelegate = CloudFadeInEnd;
    }
}
