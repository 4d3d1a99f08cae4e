/*
 * Fills the spell research detail panel for one spell ID. Init reads the upgrade data for the
 * current level, the next level (clamped to the maximum) and the maximum level. It then creates
 * ResearchInfoMessage rows under m_InfoMessageRoot: one or two effect rows chosen by spell type,
 * then a training cost row, each 55 units below the last. The fixed damage and target labels,
 * training time, the caller's research cost and the upgrade time are set last. Rows are tracked in
 * a list so destroy can remove them, and destroy must run before a later Init, which starts a new
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using Conf;

public class ResearchMagicInfoUI : MonoBehaviour
{
    private const string cAttackSpriteName = "IconDamage";
    private const string cHealSpriteName = "IconHitpoint";
    private const string cTimeSpriteName = "IconClock";
    private const string cRangeSpriteName = "IconAddSpeed";
    /// <summary>
    /// Vertical gap between rows: the n-th row created, counting from 1, is placed at y = -55 * n.
    /// </summary>
    private const float offset = 55f;

    public UISprite m_Avatar;

    public UILabel m_DamageTypePrefix;
    public UILabel m_DamageTypeValue;

    public UILabel m_TargetTypePrefix;
    public UILabel m_TargetTypeValue;

    public UILabel m_TrainingTimePrefix;
    public UILabel m_TrainingTimeValue;

    public UISprite m_ResearchIcon;
    public UILabel m_ResearchCost;
    public UILabel m_UpgradeTimeValue;

    public ResearchInfoMessage m_InfoMessage;
    public Transform m_InfoMessageRoot;

    private List<ResearchInfoMessage> mInfoMessageList;

    public void Init(WOEObjectID id, int upgradeCost)
    {
		Conf.MagicConfManager cMagicConfManager = BaseConf<MagicConfManager>.Instance;
		Conf.MagicBaseConf cMagicBaseConf = cMagicConfManager.GetData(id);

        int curLevel = PlayerManager.instance.Player.GetSoldierLevel(id);
		// Upgrade data is fetched by level number; the player's level must have an entry here.
		Conf.MagicUpgradeConf actualUpgradeConfig = cMagicConfManager.GetUpgradeData(id, curLevel);

        curLevel += 1;
        // Clamping keeps the next level equal to the current one at maximum level, so increases
        // show 0 and both bars match.
        curLevel = Mathf.Clamp(curLevel, 1, cMagicConfManager.GetMaxLevel(id));
        Conf.MagicUpgradeConf forwardUpgradeConfig = cMagicConfManager.GetUpgradeData(id, curLevel);

		Conf.MagicUpgradeConf maxLevelUpgradeData = cMagicConfManager.GetUpgradeData(id, cMagicConfManager.GetMaxLevel(id));

		m_Avatar.spriteName = cMagicBaseConf.name;
        m_Avatar.MakePixelPerfect();
        // Doubles the pixel-perfect size.
        m_Avatar.transform.localScale *= 2f;

        string tmp;
        Vector3 pos = Vector3.zero;

        // Starts empty, so the first row created lands at y -55.
        mInfoMessageList = new List<ResearchInfoMessage>();

        switch (id)
        {
            case WOEObjectID.TMID_MagicLighting:
			{
				// Each case's as-casts need the config to be that spell's subtype for this ID;
				// otherwise they give null.
				Conf.MagLightingUpgradeConf baseData = actualUpgradeConfig as Conf.MagLightingUpgradeConf;
				Conf.MagLightingUpgradeConf nextLevelData = forwardUpgradeConfig as Conf.MagLightingUpgradeConf;
				Conf.MagLightingUpgradeConf maxLevelData = maxLevelUpgradeData as Conf.MagLightingUpgradeConf;

				ResearchInfoMessage dmgMessage = CocUIUtility.CreateInstance<ResearchInfoMessage>(m_InfoMessage, m_InfoMessageRoot);
				// The per-hit value is truncated to int and multiplied by the spell's effect
				// count. For example, per-hit damage of 150 rising to 180 with 3 effects shows
				// 450+90.
				tmp = LangMappingKeys.ITT_TRAIN_DAMAGE + ":" + (int)baseData.perDamage * cMagicBaseConf.effectTimes + "+" + ((int)nextLevelData.perDamage - (int)baseData.perDamage) * cMagicBaseConf.effectTimes;
				dmgMessage.Init(cAttackSpriteName, tmp, (int)baseData.perDamage * cMagicBaseConf.effectTimes, (int)nextLevelData.perDamage * cMagicBaseConf.effectTimes, (int)maxLevelData.perDamage * cMagicBaseConf.effectTimes);
				pos = Vector3.zero;
				// First row in this case, so it sits at y -55.
				pos.y -= offset * (mInfoMessageList.Count + 1);
				dmgMessage.transform.localPosition = pos;
				mInfoMessageList.Add(dmgMessage);
			}
			break;
            case WOEObjectID.TMID_MagicHeal:
			{
				Conf.MagHealUpgradeConf baseData = actualUpgradeConfig as Conf.MagHealUpgradeConf;
				Conf.MagHealUpgradeConf nextLevelData = forwardUpgradeConfig as Conf.MagHealUpgradeConf;
				Conf.MagHealUpgradeConf maxLevelData = maxLevelUpgradeData as Conf.MagHealUpgradeConf;

				ResearchInfoMessage healMessage = CocUIUtility.CreateInstance<ResearchInfoMessage>(m_InfoMessage, m_InfoMessageRoot);
				tmp = LangMappingKeys.ITT_TRAIN_HEAL + ":" + (int)baseData.perHeal * cMagicBaseConf.effectTimes + "+" + ((int)nextLevelData.perHeal - (int)baseData.perHeal) * cMagicBaseConf.effectTimes;
				healMessage.Init(cHealSpriteName, tmp, (int)baseData.perHeal * cMagicBaseConf.effectTimes, (int)nextLevelData.perHeal * cMagicBaseConf.effectTimes, (int)maxLevelData.perHeal * cMagicBaseConf.effectTimes);
				pos = Vector3.zero;
				pos.y -= offset * (mInfoMessageList.Count + 1);
				healMessage.transform.localPosition = pos;
				mInfoMessageList.Add(healMessage);
			}
			break;

            case WOEObjectID.TMID_MagicRage:
            {
				Conf.MagRageUpgradeConf baseData = actualUpgradeConfig as Conf.MagRageUpgradeConf;
				Conf.MagRageUpgradeConf nextLevelData = forwardUpgradeConfig as Conf.MagRageUpgradeConf;
				Conf.MagRageUpgradeConf maxLevelData = maxLevelUpgradeData as Conf.MagRageUpgradeConf;

				ResearchInfoMessage attackMessage = CocUIUtility.CreateInstance<ResearchInfoMessage>(m_InfoMessage, m_InfoMessageRoot);
				// Rage shows the attack scale as a percentage, so a scale of 0.3 shows as 30,
				// followed by the increase and a trailing percent sign.
				tmp = LangMappingKeys.ITT_TRAIN_ADD_DAMAGE + ":" + ((float)baseData.attackScale * 100f).ToString() + "+" + (((float)nextLevelData.attackScale - (float)baseData.attackScale) * 100f).ToString() + "%";
				attackMessage.Init(cAttackSpriteName, tmp, (float)baseData.attackScale * 100f, (float)nextLevelData.attackScale * 100f, (float)maxLevelData.attackScale * 100f);
				pos = Vector3.zero;
				pos.y -= offset * (mInfoMessageList.Count + 1);
				attackMessage.transform.localPosition = pos;
				mInfoMessageList.Add(attackMessage);

				ResearchInfoMessage speedMessage = CocUIUtility.CreateInstance<ResearchInfoMessage>(m_InfoMessage, m_InfoMessageRoot);
				// The speed row text shows only the current percentage with no increase, though
				// its bars still use the next and max values.
				speedMessage.Init(cRangeSpriteName, LangMappingKeys.ITT_TRAIN_ADD_SPEED + ":" + ((float)baseData.speedPlus * 100f).ToString() + "%", (float)baseData.speedPlus * 100f, (float)nextLevelData.speedPlus * 100f, (float)maxLevelData.speedPlus * 100f);
				pos = Vector3.zero;
				// Second row, so it sits at y -110, which pushes the cost row to -165.
				pos.y -= offset * (mInfoMessageList.Count + 1);
				speedMessage.transform.localPosition = pos;
				mInfoMessageList.Add(speedMessage);
                }
                break;

            case WOEObjectID.TMID_MagicJump:
			{
				Conf.MagJumpUpgradeConf baseData = actualUpgradeConfig as Conf.MagJumpUpgradeConf;
				Conf.MagJumpUpgradeConf nextLevelData = forwardUpgradeConfig as Conf.MagJumpUpgradeConf;
				Conf.MagJumpUpgradeConf maxLevelData = maxLevelUpgradeData as Conf.MagJumpUpgradeConf;

				ResearchInfoMessage timeMessag = CocUIUtility.CreateInstance<ResearchInfoMessage>(m_InfoMessage, m_InfoMessageRoot);
				// Jump and Froze show duration in seconds, and the increase is a float difference.
				tmp = LangMappingKeys.ITT_TRAIN_TIME + ":" + baseData.lastSeconds + "+" + ((float)nextLevelData.lastSeconds - (float)baseData.lastSeconds);
				timeMessag.Init(cTimeSpriteName, tmp, (float)baseData.lastSeconds, (float)nextLevelData.lastSeconds, (float)maxLevelData.lastSeconds);
				pos = Vector3.zero;
				pos.y -= offset * (mInfoMessageList.Count + 1);
				timeMessag.transform.localPosition = pos;
				mInfoMessageList.Add(timeMessag);
			}
			break;
            case WOEObjectID.TMID_MagicFroze:
			{
				Conf.MagFrozeUpgradeConf baseData = actualUpgradeConfig as Conf.MagFrozeUpgradeConf;
				Conf.MagFrozeUpgradeConf nextLevelData = forwardUpgradeConfig as Conf.MagFrozeUpgradeConf;
				Conf.MagFrozeUpgradeConf maxLevelData = maxLevelUpgradeData as Conf.MagFrozeUpgradeConf;

				ResearchInfoMessage timeMessag = CocUIUtility.CreateInstance<ResearchInfoMessage>(m_InfoMessage, m_InfoMessageRoot);
				tmp = LangMappingKeys.ITT_TRAIN_TIME + ":" + baseData.lastSeconds + "+" + ((float)nextLevelData.lastSeconds - (float)baseData.lastSeconds);
				timeMessag.Init(cTimeSpriteName, tmp, (float)baseData.lastSeconds, (float)nextLevelData.lastSeconds, (float)maxLevelData.lastSeconds);
				pos = Vector3.zero;
				pos.y -= offset * (mInfoMessageList.Count + 1);
				timeMessag.transform.localPosition = pos;
				mInfoMessageList.Add(timeMessag);
			}
			break;
            // Other IDs get no effect row, so the cost row becomes the first at y -55.
            default:
                break;
        }

        // Always added last; its icon is the current level's training resource.
        ResearchInfoMessage costMessage = CocUIUtility.CreateInstance<ResearchInfoMessage>(m_InfoMessage, m_InfoMessageRoot);
        tmp = LangMappingKeys.ITT_TRAININGCOST + ":" + actualUpgradeConfig.trainingCost + "+" + ((int)forwardUpgradeConfig.trainingCost - (int)actualUpgradeConfig.trainingCost);
        costMessage.Init(CocUIUtility.ConvertResourceType2Constant(actualUpgradeConfig.trainingResource), tmp, (int)actualUpgradeConfig.trainingCost, (int)forwardUpgradeConfig.trainingCost, (int)maxLevelUpgradeData.trainingCost);
        pos = Vector3.zero;
        pos.y -= offset * (mInfoMessageList.Count + 1);
        costMessage.transform.localPosition = pos;
        mInfoMessageList.Add(costMessage);

        m_DamageTypePrefix.text = LangMappingKeys.ITT_DAMAGETYPE + ":";
        // Damage and target types are fixed for every spell rather than read from config.
        m_DamageTypeValue.text = CocUIUtility.ConvertDamageType(DamageType.DAMAGE_Area);

        m_TargetTypePrefix.text = LangMappingKeys.ITT_TARGETTYPE + ":";
        m_TargetTypeValue.text = CocUIUtility.ConvertTargetType(Targets.TARGETS_GroundAndAir);

        m_TrainingTimePrefix.text = LangMappingKeys.ITT_TRAININGTIME + ":";
        // Training time comes from the base spell config, not the level data.
        m_TrainingTimeValue.text = WOEUtility.ConvertToString(cMagicBaseConf.trainingTime);

        // 研究耗时
        m_ResearchIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(actualUpgradeConfig.upgradeResource);
        m_ResearchIcon.MakePixelPerfect();
        m_ResearchCost.text = upgradeCost.ToString();

        // Upgrade time uses the current level's days, hours and minutes.
        m_UpgradeTimeValue.text = WOEUtility.ConvertToString((int)actualUpgradeConfig.upgradeTimeDay, (int)actualUpgradeConfig.upgradeTimeHour, (int)actualUpgradeConfig.upgradeTimeMinute, 0);
    }

    public void destroy()
    {
        // Nothing to remove if Init has never run.
        if (mInfoMessageList == null)
        {
            return;
        }

        foreach (ResearchInfoMessage msg in mInfoMessageList)
        {
            GameObject.Destroy(msg.gameObject);
        }

        // Reset so a second call does not destroy the same objects again.
        mInfoMessageList = new List<ResearchInfoMessage>();
    }
}
