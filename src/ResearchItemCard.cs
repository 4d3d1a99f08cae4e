/*
 * Drives one card in the research grid for a soldier or a spell, told apart by an object ID from
 * 801 to 898. Init picks one of three visible states: maximum level, laboratory too low, or
 * upgradable. It also records the tap tip, upgrade resource and cost that OnClick later uses.
 * InitDisabled shows a locked card with the alchemy or barrack level from config. HideCard can
 * lock a spell whose config has a negative enable value, which also stops clicks. OnClick pushes
 * the stored tip for disabled or maxed cards, and otherwise asks the owning ResearchUI to open the
 * info menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResearchItemCard : MonoBehaviour
{
    public UISprite icon;
    public GameObject enableRoot;
    public GameObject disableRoot;
    public GameObject maxLevelRoot;
    public UISprite spriteRes;
    public UILabelEx disableTip;
    public UILabel enableResNum;
    public UILabelEx maxLevelTip;

    // star
    public GameObject pfbStar;
    /// <summary>
    /// Star objects reused across Init calls; the list is created once and handed to
    /// SoldierCard_Train.SetSoldierStars with the current level.
    /// </summary>
    private List<GameObject> mLvStars;

    private ResearchUI mRoot;
    private WOEObjectID mObjectID;
    /// <summary>
    /// Cleared only by HideCard; while false, OnClick does nothing, not even a tip.
    /// </summary>
    private bool mEnable;
    /// <summary>
    /// Message pushed when a disabled or max-level card is tapped.
    /// </summary>
    private string mTapTip;

	/// <summary>
	/// Set only in the upgradable state and forwarded by OnClick. Other states leave earlier values
	/// in place, but OnClick does not forward them in those states.
	/// </summary>
	private Resource mUpgradeResource;
    private int mUpgradeCost;

    public WOEObjectID ResearchId
    {
        get
        {
            return mObjectID;
        }
    }

    public void Init(ResearchUI root, WOEObjectID objID, int laboratoryLevel)
    {
        mEnable = true;
        mRoot = root;
        mObjectID = objID;
        int curLevel = PlayerManager.instance.Player.GetSoldierLevel(objID);

        if (mLvStars == null)
        {
            mLvStars = new List<GameObject>();
        }

        SoldierCard_Train.SetSoldierStars(pfbStar, mLvStars, curLevel);

        // The bounds are exclusive, so IDs 800 and 899 take the soldier branch.
        if (((int)objID) > 800 && ((int)objID) < 899) // 法术
        {
			var confManager = Conf.BaseConf<Conf.MagicConfManager>.Instance;
            Conf.MagicBaseConf magicBaseData = confManager.GetData(objID);
            // Spell upgrade data is fetched by level number, while the soldier branch indexes its
            // list at curLevel - 1.
            Conf.MagicUpgradeConf magicUpgradeData = confManager.GetUpgradeData(objID, curLevel);

            icon.spriteName = magicBaseData.name;
            icon.MakePixelPerfect();
            // After pixel-perfect sizing, the spell icon is forced to 103 by 103; the soldier icon
            // keeps its pixel-perfect size.
            Vector3 iconScale = icon.transform.localScale;
            iconScale.x = 103f;
            iconScale.y = 103f;
            icon.transform.localScale = iconScale;

            spriteRes.spriteName = CocUIUtility.ConvertResourceType2Constant(magicUpgradeData.upgradeResource);

            // Max level is checked first, so a maxed spell shows the max-level state even if the
            // laboratory is below the listed requirement.
            if (curLevel == confManager.GetMaxLevel(objID)) // 满级
            {
                enableRoot.SetActive(false);
                disableRoot.SetActive(false);
                maxLevelRoot.SetActive(true);

                maxLevelTip.text = Conf.LangMappingKeys.LAB_MAXLEVEL;
                mTapTip = Conf.LangMappingKeys.LAB_MAXLEVELWARING;
                GetComponent<UIDisabled2>().Enable();
				
            }
            else if (laboratoryLevel < magicUpgradeData.laboratoryLevel)
            {
				// Reached when the laboratory level is below the requirement in the current
				// level's data; for example, laboratory 3 against 5 puts 5 into both the label and
				// the tap tip.
				enableRoot.SetActive(false);
				disableRoot.SetActive(true);
				maxLevelRoot.SetActive(false);
				
				disableTip.text = string.Format(Conf.LangMappingKeys.LAB_REQUIREHIGHLEVEL, magicUpgradeData.laboratoryLevel);
				GetComponent<UIDisabled2>().Disable();
				mTapTip =  string.Format(Conf.LangMappingKeys.LAB_REQUIREHIGHLEVELWARING, magicUpgradeData.laboratoryLevel);
            }
			else
			{
				enableRoot.SetActive(true);
				disableRoot.SetActive(false);
				maxLevelRoot.SetActive(false);

				// Only this state stores the resource and cost, which OnClick passes on.
				mUpgradeResource = magicUpgradeData.upgradeResource;
				mUpgradeCost = (int)magicUpgradeData.upgradeCost;
				enableResNum.text = mUpgradeCost.ToString();
				GetComponent<UIDisabled2>().Enable();
			}

        }
        else // 士兵
        {
            Conf.AvatarConf avatarData = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(objID);
            Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!objectID:" + objID);
            Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!data:" + avatarData);
            Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!curLevel:" + curLevel);
            // The level must be from 1 to the number of upgrade entries for this index to be
            // valid.
            Conf.AvatarUpgradeConfig avatarUpgradeData = avatarData.upgradeData[curLevel - 1];

            icon.spriteName = avatarData.name;
            icon.MakePixelPerfect();

            spriteRes.spriteName = CocUIUtility.ConvertResourceType2Constant(avatarUpgradeData.upgradeResource);

            // For soldiers, the max level is the number of upgrade entries.
            if (curLevel == avatarData.upgradeData.Count)
            {
                enableRoot.SetActive(false);
                disableRoot.SetActive(false);
                maxLevelRoot.SetActive(true);

                maxLevelTip.text = Conf.LangMappingKeys.LAB_MAXLEVEL;
                mTapTip = Conf.LangMappingKeys.LAB_MAXLEVELWARING;
                GetComponent<UIDisabled2>().Enable();
                
            }
            else if (laboratoryLevel < (int)avatarUpgradeData.laboratoryLevel)
            {
				// The requirement is cast to int before the comparison above.
				enableRoot.SetActive(false);
				disableRoot.SetActive(true);
				maxLevelRoot.SetActive(false);

				
				disableTip.text = string.Format(Conf.LangMappingKeys.LAB_REQUIREHIGHLEVEL, avatarUpgradeData.laboratoryLevel);
				GetComponent<UIDisabled2>().Disable();
				mTapTip = string.Format(Conf.LangMappingKeys.LAB_REQUIREHIGHLEVELWARING, avatarUpgradeData.laboratoryLevel);
            }
			else
			{
				enableRoot.SetActive(true);
				disableRoot.SetActive(false);
				maxLevelRoot.SetActive(false);

				mUpgradeResource = avatarUpgradeData.upgradeResource;
				mUpgradeCost = (int)avatarUpgradeData.upgradeCost;
				enableResNum.text = mUpgradeCost.ToString();
				GetComponent<UIDisabled2>().Enable();
			}
        }
    }

    public void InitDisabled(ResearchUI root, WOEObjectID objectID)
    {
        // mEnable stays true, so taps on this card show the requirement tip.
        mEnable = true;
        mRoot = root;
        mObjectID = objectID;
        int curLevel = PlayerManager.instance.Player.GetSoldierLevel(objectID);

        // Stars from an earlier Init are hidden; a card that never went through Init has none.
        if (mLvStars != null)
        {
            foreach (GameObject go in mLvStars)
            {
                go.SetActive(false);
            }
        }

        string name, lv_limit, format;
        if (((int)objectID) > 800 && ((int)objectID) < 899)
        {
            Conf.MagicBaseConf magicData = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetData(objectID);
            name = magicData.name;
            lv_limit = magicData.alchemyLevel.ToString();
            format = Conf.LangMappingKeys.ITT_MAGIC_LEVEL_LIMIT;
        }
        else
        {
            Conf.AvatarConf avatarData = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(objectID);
            name = avatarData.name;
            lv_limit = avatarData.barrackLevel.ToString();
            format = Conf.LangMappingKeys.ITT_LEVELLIMIT;
        }

        icon.spriteName = name;
        icon.MakePixelPerfect();
        Vector3 iconScale = icon.transform.localScale;
        iconScale.x = 103f;
        iconScale.y = 103f;
        icon.transform.localScale = iconScale;

        enableRoot.SetActive(false);
        disableRoot.SetActive(true);
        maxLevelRoot.SetActive(false);

        // Formats the unlock level into the matching language template: the alchemy level for
        // spells, the barrack level for soldiers. The same text becomes the tap tip.
        disableTip.text = string.Format(format, lv_limit);
        GetComponent<UIDisabled2>().Disable();
        mTapTip = disableTip.text;
    }

    public void HideCard()
    {
        // Only spells are checked; soldier cards are left as they are. Init and InitDisabled reset
        // mEnable and the roots, so this lock holds only when called after them.
        if (((int)mObjectID) > 800 && ((int)mObjectID) < 899)
        {
            Conf.MagicConfManager confManager = Conf.BaseConf<Conf.MagicConfManager>.Instance;
            Conf.MagicBaseConf magicData = confManager.GetData(mObjectID);
            if (magicData.enable < 0)
            {
                if (mLvStars != null)
                {
                    foreach (GameObject go in mLvStars)
                    {
                        go.SetActive(false);
                    }
                }

                enableRoot.SetActive(false);
                disableRoot.SetActive(true);
                maxLevelRoot.SetActive(false);

                // The tap tip is not changed here; clicks are dropped by the mEnable check
                // instead.
                disableTip.text = Conf.LangMappingKeys.ITT_MAGIC_LOCK;
                GetComponent<UIDisabled2>().Disable();
                mEnable = false;
            }
        }
    }

    void OnClick()
    {
        if (!mEnable)
            return;

        // activeSelf reflects the state chosen by the last Init call; the upgradable state falls
        // through to the info menu.
        if (disableRoot.activeSelf || maxLevelRoot.activeSelf)
        {
            DalteRen.instance.popupTips.PushTip(mTapTip);
            return;
        }

        if (mRoot != null)
        {
            // Skipped when no ResearchUI was given.
            mRoot.GoTOInfoMenu(mObjectID, mUpgradeResource, mUpgradeCost);
        }
    }
}
