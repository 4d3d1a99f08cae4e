/*
 * Fills the info panel for one magic spell and returns a title string that the caller displays. It
 * reads the spell config and two upgrade configs, one for the player's current level and one for
 * the max level. Rows are cloned from the m_InfoMessage template under m_InfoMessageRoot, each
 * comparing a current value with its maximum. Rows stack downward in creation order and are
 * tracked in mInfoMessageList so destroy can remove them. Init replaces that list with a new one,
 * so destroy should run before Init is called again, or the older rows are no longer tracked.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;


public class MagicTrainingInfoUI : MonoBehaviour
{
    private const string cAttackSpriteName = "IconDamage";
    private const string cHealSpriteName = "IconHitpoint";
    private const string cTimeSpriteName = "IconClock";
    private const string cRangeSpriteName = "IconAddSpeed";
    /// <summary>
    /// Vertical spacing between rows. The row at index n sits at y = -55 * n, so the third row is
    /// at -110.
    /// </summary>
    private const float offset = 55f;

    public UISprite m_Avatar;

    public UILabel m_DamageTypePrefix;
    public UILabel m_DamageTypeValue;
    public UILabel m_TargetTypePrefix;
    public UILabel m_TargetTypeValue;
    public UILabel m_TrainingTimePrefix;
    public UILabel m_TrainingTimeValue;

    public UILabel m_Intro;

    public TrainingInfoMessage m_InfoMessage;
    public Transform m_InfoMessageRoot;

    private List<TrainingInfoMessage> mInfoMessageList;

    public string Init(WOEObjectID id)
    {
        Conf.MagicConfManager magicConfManager = Conf.BaseConf<Conf.MagicConfManager>.Instance;
        Conf.MagicBaseConf magicConf = magicConfManager.GetData(id);

        // The current level comes from the player's saved data, while the maximum comes from the
        // config. Both are needed so each row can show progress toward the max-level value.
        int level = PlayerManager.instance.Player.GetSoldierLevel(id);
        Conf.MagicUpgradeConf curUpgradeConf = magicConfManager.GetUpgradeData(id, level);
        Conf.MagicUpgradeConf maxUpgradeConf = magicConfManager.GetUpgradeData(id, magicConfManager.GetMaxLevel(id));

        // The title is the converted spell name followed by the level key text and the level in
        // brackets. For level 3 it ends with " 3)".
        string title = CocUIUtility.ConvertSoldierName(magicConf.name) + " ("
            + Conf.LangMappingKeys.ITT_LEVEL + " " + level.ToString() + ")";

        m_Avatar.spriteName = magicConf.name;
        m_Avatar.MakePixelPerfect();

        // MakePixelPerfect resizes the sprite first, so this doubling must come after it or the
        // size would be reset.
        m_Avatar.transform.localScale = m_Avatar.transform.localScale * 2f;

        mInfoMessageList = new List<TrainingInfoMessage>();

        // Each case adds the rows specific to its spell. An id that is not listed falls to default
        // and gets only the cost row below.
        switch (id)
        {
            case WOEObjectID.TMID_MagicLighting:
                {
                    // The shared upgrade data is cast to the spell-specific type so that its
                    // fields can be read.
                    Conf.MagLightingUpgradeConf curConf = curUpgradeConf as Conf.MagLightingUpgradeConf;
                    Conf.MagLightingUpgradeConf maxConf = maxUpgradeConf as Conf.MagLightingUpgradeConf;
                    {
                        TrainingInfoMessage message = CocUIUtility.CreateInstance<TrainingInfoMessage>(
                            m_InfoMessage, m_InfoMessageRoot);
                        // The cast applies to perDamage alone, before the multiplication. If
                        // perDamage were 12.7 and effectTimes 3, the row would read 36, not 38.
                        // The max value is computed the same way.
                        message.Init(cAttackSpriteName, Conf.LangMappingKeys.ITT_TRAIN_DAMAGE +
                            ":" + ((int)curConf.perDamage * magicConf.effectTimes).ToString(),
                           (int)curConf.perDamage * magicConf.effectTimes, (int)maxConf.perDamage * magicConf.effectTimes);
                        message.transform.localPosition = Vector3.zero;
                        mInfoMessageList.Add(message);
                    }
                }
                break;
            case WOEObjectID.TMID_MagicHeal:
                {
                    Conf.MagHealUpgradeConf curConf = curUpgradeConf as Conf.MagHealUpgradeConf;
                    Conf.MagHealUpgradeConf maxConf = maxUpgradeConf as Conf.MagHealUpgradeConf;
                    {
                        TrainingInfoMessage message = CocUIUtility.CreateInstance<TrainingInfoMessage>(
                            m_InfoMessage, m_InfoMessageRoot);
                        message.Init(cHealSpriteName, Conf.LangMappingKeys.ITT_TRAIN_HEAL +
                            ":" + ((int)curConf.perHeal * magicConf.effectTimes).ToString(),
                           (int)curConf.perHeal * magicConf.effectTimes, (int)maxConf.perHeal * magicConf.effectTimes);
                        message.transform.localPosition = Vector3.zero;
                        mInfoMessageList.Add(message);
                    }
                }
                break;
            case WOEObjectID.TMID_MagicRage:
                {
                    Conf.MagRageUpgradeConf curConf = curUpgradeConf as Conf.MagRageUpgradeConf;
                    Conf.MagRageUpgradeConf maxConf = maxUpgradeConf as Conf.MagRageUpgradeConf;
                    {
                        TrainingInfoMessage message = CocUIUtility.CreateInstance<TrainingInfoMessage>(
                            m_InfoMessage, m_InfoMessageRoot);
                        // Scale factors are shown as percentages, so an attackScale of 0.3 reads
                        // "30%".
                        message.Init(cAttackSpriteName, Conf.LangMappingKeys.ITT_TRAIN_ADD_DAMAGE +
                            ":" + ((float)curConf.attackScale * 100).ToString() + "%",
                           (float)curConf.attackScale * 100, (float)maxConf.attackScale * 100);
                        message.transform.localPosition = Vector3.zero;
                        mInfoMessageList.Add(message);
                    }
                    {
                        TrainingInfoMessage message = CocUIUtility.CreateInstance<TrainingInfoMessage>(
                            m_InfoMessage, m_InfoMessageRoot);
                        message.Init(cRangeSpriteName, Conf.LangMappingKeys.ITT_TRAIN_ADD_SPEED +
                            ":" + ((float)curConf.speedPlus * 100).ToString() + "%",
                           (float)curConf.speedPlus * 100, (float)maxConf.speedPlus * 100);
                        // This is the second Rage row. The list already holds one row, so it is
                        // placed at y = -55.
                        Vector3 offsetvec = Vector3.zero;
                        offsetvec.y -= offset * mInfoMessageList.Count;
                        message.transform.localPosition = offsetvec;
                        mInfoMessageList.Add(message);
                    }
                }
                break;
            case WOEObjectID.TMID_MagicJump:
                {
                    Conf.MagJumpUpgradeConf curConf = curUpgradeConf as Conf.MagJumpUpgradeConf;
                    Conf.MagJumpUpgradeConf maxConf = maxUpgradeConf as Conf.MagJumpUpgradeConf;
                    {
                        TrainingInfoMessage message = CocUIUtility.CreateInstance<TrainingInfoMessage>(
                            m_InfoMessage, m_InfoMessageRoot);
                        // The text shows lastSeconds as stored, while the current and max values
                        // are passed as floats for comparison.
                        message.Init(cTimeSpriteName, Conf.LangMappingKeys.ITT_TRAIN_TIME + ":"
                            + curConf.lastSeconds.ToString(),
                           (float)curConf.lastSeconds, (float)maxConf.lastSeconds);
                        message.transform.localPosition = Vector3.zero;
                        mInfoMessageList.Add(message);
                    }
                }
                break;
            case WOEObjectID.TMID_MagicFroze:
                {
                    Conf.MagFrozeUpgradeConf curConf = curUpgradeConf as Conf.MagFrozeUpgradeConf;
                    Conf.MagFrozeUpgradeConf maxConf = maxUpgradeConf as Conf.MagFrozeUpgradeConf;
                    {
                        TrainingInfoMessage message = CocUIUtility.CreateInstance<TrainingInfoMessage>(
                            m_InfoMessage, m_InfoMessageRoot);
                        message.Init(cTimeSpriteName, Conf.LangMappingKeys.ITT_TRAIN_TIME + ":"
                            + curConf.lastSeconds.ToString(),
                           (float)curConf.lastSeconds, (float)maxConf.lastSeconds);
                        message.transform.localPosition = Vector3.zero;
                        mInfoMessageList.Add(message);
                    }
                }
                break;
            default:
                break;
        }

        {
            // The cost row is always added last and positioned by the number of rows before it.
            // For Rage it lands at y = -110, for the other listed spells at -55, and for an
            // unlisted id at 0.
            TrainingInfoMessage message = CocUIUtility.CreateInstance<TrainingInfoMessage>(
                m_InfoMessage, m_InfoMessageRoot);
            message.Init(CocUIUtility.ConvertResourceType2Constant(curUpgradeConf.trainingResource),
                Conf.LangMappingKeys.ITT_TRAININGCOST + ":" + curUpgradeConf.trainingCost.ToString(),
               (int)curUpgradeConf.trainingCost, (int)maxUpgradeConf.trainingCost);
            Vector3 offsetvec = Vector3.zero;
            offsetvec.y -= offset * mInfoMessageList.Count;
            message.transform.localPosition = offsetvec;
            mInfoMessageList.Add(message);
        }

        m_DamageTypePrefix.text = Conf.LangMappingKeys.ITT_DAMAGETYPE + ":";
        // Every spell shows area damage and ground-and-air targets. These two values are fixed
        // rather than read from config.
        m_DamageTypeValue.text = CocUIUtility.ConvertDamageType(DamageType.DAMAGE_Area);
        m_TargetTypePrefix.text = Conf.LangMappingKeys.ITT_TARGETTYPE + ":";
        m_TargetTypeValue.text = CocUIUtility.ConvertTargetType(Targets.TARGETS_GroundAndAir);
        m_TrainingTimePrefix.text = Conf.LangMappingKeys.ITT_TRAININGTIME + ":";
        m_TrainingTimeValue.text = WOEUtility.ConvertToString(magicConf.trainingTime);

        // The intro key is built from the enum member's name, so renaming an id member changes the
        // lookup key.
        m_Intro.text = Conf.LangMappingKeys.GetString("INTRO_" + id.ToString());

        return title;
    }

    public void destroy()
    {
        // Calling destroy before any Init does nothing.
        if (mInfoMessageList == null)
            return;
        foreach (TrainingInfoMessage info in mInfoMessageList)
        {
            GameObject.Destroy(info.gameObject);
        }
        // A fresh list means a second call to destroy finds no rows and destroys nothing twice.
        mInfoMessageList = new List<TrainingInfoMessage>();
    }
}
