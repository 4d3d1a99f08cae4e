/*
 * Fills two UI panels from game data. TrainingInfoMessage.Init shows one stat row with an icon, a
 * label and a bar. TrainingInfoUI.Init looks up a soldier type's avatar config and the player's
 * current level for it, writes each stat label, and sets each bar to the current level's value as
 * a fraction of the last upgrade entry's value. It takes the training time from either the avatar
 * config or the integrated training data, attaches a BlessingToOldUI when that feature is open,
 * and returns a title string for the caller to show.
 */
using UnityEngine;
using Conf;

public class TrainingInfoMessage : UnityEngine.MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_Text;
    public UIFilledSprite m_Progress;

    public void Init(string iconName, string info, float currValue, float maxValue)
    {
        m_Text.text = info;
        // The bar fill is the ratio of current to max; for example, 30 of 120 gives 0.25.
        m_Progress.fillAmount = currValue / maxValue;

        m_Icon.spriteName = iconName;
        m_Icon.MakePixelPerfect();
        // Overwrites the scale left by MakePixelPerfect, so every icon shows at 53 by 53.
        m_Icon.transform.localScale = new Vector3(53, 53, 1);
    }
}

public class TrainingInfoUI : UnityEngine.MonoBehaviour
{
    public UISprite m_Avatar;
    public UILabel m_Cost;
    public UIFilledSprite m_CostProgress;
    public UISprite m_CostIcon;
    public UILabel m_Damage;
    public UIFilledSprite m_DamageProgress;
    public UILabel m_Hp;
    public UIFilledSprite m_HpProgress;
    public UILabel m_Armor;
    public UIFilledSprite m_ArmorProgress;
    public UILabel m_MovementPrefix;
    public UILabel m_Movement;
    public UIFilledSprite m_MovementProgress;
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
    public UILabel m_Intro;


    public string Init(WOEObjectID id)
    {
        int curLevel = PlayerManager.instance.Player.GetSoldierLevel(id);

        AvatarConf avt = BaseConf<AvatarConfManager>.Instance.GetConf(id);
        // Levels are 1-based, so level 3 reads upgradeData[2]; the bars compare against the last
        // entry, which is treated as the top level.
        AvatarUpgradeConfig upgrade = avt.upgradeData[curLevel - 1];
        AvatarUpgradeConfig maxUpgradeConfig = avt.upgradeData[avt.upgradeData.Count - 1];
        // The returned title is the converted soldier name, followed by the level word and number
        // in parentheses.
        string name = CocUIUtility.ConvertSoldierName(avt.name) + " (" + Conf.LangMappingKeys.ITT_LEVEL + " " + curLevel.ToString() + ")";

        m_Avatar.spriteName = avt.name+"F";
        m_Avatar.MakePixelPerfect();

        m_Cost.text = Conf.LangMappingKeys.ITT_TRAININGCOST + ":" + upgrade.trainingCost.ToString();

        // Each bar is the current value over the top-level value; for example, a cost of 500
        // against a top-level cost of 2000 fills 0.25.
        m_CostProgress.fillAmount = (float)upgrade.trainingCost / (float)maxUpgradeConfig.trainingCost;
        m_CostIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(upgrade.trainingResource);
        m_CostIcon.MakePixelPerfect();

        m_Damage.text = Conf.LangMappingKeys.ITT_DAMAGE + ":" + upgrade.attackValue.ToString();
        m_DamageProgress.fillAmount = (float)upgrade.attackValue / (float)maxUpgradeConfig.attackValue;

        m_Hp.text = Conf.LangMappingKeys.ITT_HP + ":" + upgrade.hitPoints.ToString();
        m_HpProgress.fillAmount = (float)upgrade.hitPoints / (float)maxUpgradeConfig.hitPoints;

        m_Armor.text = Conf.LangMappingKeys.ITT_ARMOR + ":" + upgrade.armorValue.ToString();
        m_ArmorProgress.fillAmount = (float)upgrade.armorValue / (float)maxUpgradeConfig.armorValue;

        m_MovementPrefix.text = Conf.LangMappingKeys.ITT_MOVEMENT + ":";
        m_Movement.text = upgrade.movementSpeed.ToString();

        m_DamageTypePrefix.text = Conf.LangMappingKeys.ITT_DAMAGETYPE + ":";
        m_DamageTypeValue.text = CocUIUtility.ConvertDamageType(avt.damageType);

        m_TargetTypePrefix.text = Conf.LangMappingKeys.ITT_TARGETTYPE + ":";
        m_TargetTypeValue.text = CocUIUtility.ConvertTargetType(avt.targets);

        m_FavoriteTargetPrefix.text = Conf.LangMappingKeys.ITT_FAVORITETARGET + ":";
        // The damage multiplier is appended only when additionalEffect is above 1; for example, 3
        // adds "(", the damage label, "X3" and ")".
        m_FavoriteTargetValue.text = CocUIUtility.ConvertFavoriteTarget(avt.favoriteTarget)
                                    + ((int)avt.additionalEffect > 1 ? "(" + Conf.LangMappingKeys.ITT_DAMAGE + "X" + avt.additionalEffect + ")" : string.Empty);

        m_HousingSpacePrefix.text = Conf.LangMappingKeys.ITT_HOUSINGSPACE + ":";
        m_HousingSpaceValue.text = avt.housingSpace.ToString();

        m_TrainingTimePrefix.text = Conf.LangMappingKeys.ITT_TRAININGTIME + ":";

        // The avatar's training time is cut to a whole number before display.
        int tt = (int)avt.trainingTime;

        // A positive IntegratedTraining field replaces that time with the one from the integrated
        // training data for this id.
        int integratedTraining = BaseConf<GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
        if (integratedTraining>0)
        {
            CocData.IntegratedTrainingData.CArmyRef cArmy = IntegratedTrainingManager.Instance.Data.GetCArmyConf(id);
            tt = cArmy.TrainingTime;
        }

        m_TrainingTimeValue.text = WOEUtility.ConvertToString(tt);

        // The intro text key is "INTRO_" followed by the id's string form.
        m_Intro.text = Conf.LangMappingKeys.GetString("INTRO_" + id.ToString());

        if(BlessingItemManager.Instance.IsOpen){
            var toOldUI = gameObject.GetComponent<BlessingToOldUI>();
            // Reuses a BlessingToOldUI already on this object, so repeated Init calls do not add a
            // second one.
            if(toOldUI == null)
                toOldUI = gameObject.AddComponent<BlessingToOldUI>();

            if(toOldUI != null)
                toOldUI.addToSoldierInfo((int)id);
        }

        return name;
    }
}
