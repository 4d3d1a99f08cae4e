/*
 * Fills the soldier research detail panel from the avatar config of one object ID. Init takes the
 * upgrade entries for the player's current level, the next level (clamped to the last entry) and
 * the last level. Each stat is shown as a "current+increase" label beside two fill bars scaled by
 * the last level's value. It also shows fixed traits, a training time that integrated training
 * data can override, the research cost passed in by the caller and the current level's upgrade
 * time.
 */
using System;
using UnityEngine;
using Conf;

public class ResearchInfoUI : MonoBehaviour
{
    public UISprite m_Avatar;

    public UILabel m_Cost;
    public UIFilledSprite m_CostProgress;
    public UIFilledSprite m_ImproveCostProgress;
    public UISprite m_CostIcon;

    public UILabel m_Damage;
    public UIFilledSprite m_DamageProgress;
    public UIFilledSprite m_ImproveDamageProgress;

    public UILabel m_Hp;
    public UIFilledSprite m_HpProgress;
    public UIFilledSprite m_ImproveHpProgress;

    public UILabel m_Armor;
    public UIFilledSprite m_ArmorProgress;
    public UIFilledSprite m_ImproveArmorProgress;

    public UILabel m_MovementPrefix;
    public UILabel m_MovementValue;

    public UILabel m_DamageTypePrefix;
    public UILabel m_DamageTypeValue;

    public UILabel m_TargetTypePrefix;
    public UILabel m_TargetTypeValue;

    public UILabel m_FavoriteTargetPrefix;
    public UILabel m_FavoriteTargetValue;
    public UILabel m_HousingSpacePrefix;
    public UILabel m_HousingSpaceValue;
    public UILabel m_TrainingTimePrefix;
    public UILabel m_TrainingTimeValue;

    public UISprite m_ResearchIcon;
    public UILabel m_ResearchCost;
    public UILabel m_UpgradeTimePrefix;
    public UILabel m_UpgradeTimeValue;


    public void Init(WOEObjectID id, int upgradeCost)
    {
        Conf.AvatarConf conf = BaseConf<AvatarConfManager>.Instance.GetConf(id);

        int curLevel = PlayerManager.instance.Player.GetSoldierLevel(id);
        // The soldier level must be from 1 to the number of upgrade entries, because entry
        // curLevel - 1 is indexed directly.
        Conf.AvatarUpgradeConfig currLevelUpgradeData = conf.upgradeData[curLevel - 1];

        // The next level is clamped to the entry count. For example, level 3 of 5 reads entries 2,
        // 3 and 4. Level 5 of 5 reads entry 4 three times, so the increase shows 0 and both bars
        // match.
        curLevel += 1;
        curLevel = Mathf.Clamp(curLevel, 1, conf.upgradeData.Count);
        Conf.AvatarUpgradeConfig nextLevelUpgradeData = conf.upgradeData[curLevel - 1];

        Conf.AvatarUpgradeConfig maxLevelUpgradeData = conf.upgradeData[conf.upgradeData.Count - 1];

        m_Avatar.spriteName = conf.name + "F";
        m_Avatar.MakePixelPerfect();

        // The text is the language key, a colon, the current value as stored, a plus sign and the
        // integer gap to the next level; current 20 and next 26 give "+6".
        m_Cost.text = LangMappingKeys.ITT_TRAININGCOST + ":" + currLevelUpgradeData.trainingCost + "+" + ((int)nextLevelUpgradeData.trainingCost - (int)currLevelUpgradeData.trainingCost);
        // Values are truncated to int before the float division, so a current 20 against a
        // last-level 80 gives a fill of 0.25; a last-level value of 0 gives infinity or NaN.
        m_CostProgress.fillAmount = (float)(int)currLevelUpgradeData.trainingCost / (float)(int)maxLevelUpgradeData.trainingCost;
        m_ImproveCostProgress.fillAmount = (float)(int)nextLevelUpgradeData.trainingCost / (float)(int)maxLevelUpgradeData.trainingCost;
        // curLevel now holds the next level, so this icon uses the next level's training resource.
        // The research icon below uses the current level's upgrade resource.
        m_CostIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(conf.upgradeData[curLevel - 1].trainingResource);
        m_CostIcon.MakePixelPerfect();

        m_Damage.text = LangMappingKeys.ITT_DAMAGE + ":" + currLevelUpgradeData.attackValue + "+" + ((int)nextLevelUpgradeData.attackValue - (int)currLevelUpgradeData.attackValue);
        m_DamageProgress.fillAmount = (float)(int)currLevelUpgradeData.attackValue / (float)(int)maxLevelUpgradeData.attackValue;
        m_ImproveDamageProgress.fillAmount = (float)(int)nextLevelUpgradeData.attackValue / (float)(int)maxLevelUpgradeData.attackValue;

        m_Hp.text = LangMappingKeys.ITT_HP + ":" + currLevelUpgradeData.hitPoints + "+" + ((int)nextLevelUpgradeData.hitPoints - (int)currLevelUpgradeData.hitPoints);
        m_HpProgress.fillAmount = (float)(int)currLevelUpgradeData.hitPoints / (float)(int)maxLevelUpgradeData.hitPoints;
        m_ImproveHpProgress.fillAmount = (float)(int)nextLevelUpgradeData.hitPoints / (float)(int)maxLevelUpgradeData.hitPoints;

        m_Armor.text = LangMappingKeys.ITT_ARMOR + ":" + currLevelUpgradeData.armorValue + "+" + ((int)nextLevelUpgradeData.armorValue - (int)currLevelUpgradeData.armorValue);
        m_ArmorProgress.fillAmount = (float)(int)currLevelUpgradeData.armorValue / (float)(int)maxLevelUpgradeData.armorValue;
        m_ImproveArmorProgress.fillAmount = (float)(int)nextLevelUpgradeData.armorValue / (float)(int)maxLevelUpgradeData.armorValue;

        m_MovementPrefix.text = LangMappingKeys.ITT_MOVEMENT + ":";
        m_MovementValue.text = currLevelUpgradeData.movementSpeed.ToString();

        m_DamageTypePrefix.text = LangMappingKeys.ITT_DAMAGETYPE + ":";
        m_DamageTypeValue.text = CocUIUtility.ConvertDamageType(conf.damageType);

        m_TargetTypePrefix.text = LangMappingKeys.ITT_TARGETTYPE + ":";
        m_TargetTypeValue.text = CocUIUtility.ConvertTargetType(conf.targets);

        m_FavoriteTargetPrefix.text = LangMappingKeys.ITT_FAVORITETARGET + ":";
        m_FavoriteTargetValue.text = CocUIUtility.ConvertFavoriteTarget(conf.favoriteTarget);

        m_HousingSpacePrefix.text =LangMappingKeys.ITT_HOUSINGSPACE + ":";
        m_HousingSpaceValue.text = conf.housingSpace.ToString();
        
        m_TrainingTimePrefix.text = LangMappingKeys.ITT_TRAININGTIME + ":";
        // Starts from the avatar config's training time. It is replaced by this config's
        // integrated training entry when the gameplay field is positive and the integrated data
        // exists.
        int trainingTime = ((int)conf.trainingTime);
        int IntegratedTraining = BaseConf<GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
        if (IntegratedTraining > 0) {
            CocData.IntegratedTrainingData data = IntegratedTrainingManager.Instance.Data;
            if (data != null) { 
                CocData.IntegratedTrainingData.CArmyRef cArmyRef =  data.GetCArmyConf (conf.id);
                trainingTime = cArmyRef.TrainingTime;
            }
        }
        m_TrainingTimeValue.text = WOEUtility.ConvertToString(trainingTime);

        m_ResearchIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(currLevelUpgradeData.upgradeResource);
        m_ResearchIcon.MakePixelPerfect();
        // The cost shown is the caller's value, not one read from the config.
        m_ResearchCost.text = upgradeCost.ToString();

        // Upgrade time is built from the current level's days, hours and minutes, with a final
        // argument of 0.
        m_UpgradeTimeValue.text = WOEUtility.ConvertToString((int)currLevelUpgradeData.upgradeTimeDay, (int)currLevelUpgradeData.upgradeTimeHour, (int)currLevelUpgradeData.upgradeTimeMinute, 0);
    }
}
