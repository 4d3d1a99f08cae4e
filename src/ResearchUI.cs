/*
 * Builds the laboratory research panel. If the lab is already researching, it shows an in-progress
 * view with the remaining time, that time converted to gems, and the item's icon. Otherwise it
 * fills one grid with unit cards and spell cards, putting those whose required building level is
 * met ahead of disabled ones. A card calls GoTOInfoMenu to store the chosen id and cost and open
 * an info view, and OnClickResearch then sends that id to the BuildSceneManager. Init must run
 * before Update, which reads mLab every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Conf;

public class ResearchUI : MonoBehaviour {
	public GameObject contentRoot;
	public GameObject isResearchRoot;
	public ResearchInfoUI infoRoot;
	public ResearchMagicInfoUI magicInfoRoot;
	public UILabelEx title;
	public UILabelEx totalTimePrefix;
	public UILabel totalTimeValue;
	public UILabel genNeed;
	public UISprite isResearchIcon;//..........正在研究中图标
	public UIGrid itemGrid;
	public ResearchItemCard itemCardPrefab;

	private Laboratory mLab;
	private List<ResearchItemCard> mItemCardList = new List<ResearchItemCard>();

	/// <summary>
	/// Set by GoTOInfoMenu and read by OnClickResearch, so research always targets the last card
	/// opened.
	/// </summary>
	private WOEObjectID mResearchID;
	private Resource mUpgradeResource;
	private int mUpgradeCost;

	public void Init(Laboratory lab) {
		mLab = lab;

        infoRoot.gameObject.SetActive(false);
        magicInfoRoot.gameObject.SetActive(false);

        if(mLab.isResearch){
            string name;
            int scale;
            // Ids strictly between 800 and 899 (for example 805) are looked up as magic and drawn
            // at double scale. All other ids are looked up as avatars, and "F" is appended to the
            // sprite name.
            if ((int)mLab.researchID > 800 && (int)mLab.researchID < 899) {
                name = Conf.BaseConf<MagicConfManager>.Instance.GetData(mLab.researchID).name;
                scale = 2;
            } else {
                name = BaseConf<AvatarConfManager>.Instance.GetData(mLab.researchID).name + "F";
                scale = 1;
            }
			contentRoot.SetActive(false);
			isResearchRoot.SetActive(true);
            totalTimeValue.text = mLab.researchLeftTimeText;
            genNeed.text = WOEUtility.ConvertTimeToGem(mLab.researchLeftTime).ToString();
            isResearchIcon.spriteName = name;
            // The sprite is first resized to its native size, so the scale multiplies that size.
            isResearchIcon.MakePixelPerfect();
            isResearchIcon.transform.localScale *= scale;
            
		} else {
            // Both builders add to the same grid and card list, so units come first and spells
            // follow.
            initTrainingBuilding();
            initAlchemyFactory();
		}
	}

	void initTrainingBuilding(){
        int inBarrackLevel = 0;
        int inDogHousrLevel = 0;

        // A missing barracks counts as level 0, so only avatars whose barrackLevel is 0 are
        // enabled.
        Barracks inBarracksHighestLev = WOECamera.instance.buildSceneManager.GetHighestLevelBarrack();
        if (inBarracksHighestLev == null) {
            inBarrackLevel = 0;
        } else {
            inBarrackLevel = inBarracksHighestLev.level;
        }

        DarkOilFactory inDogHouseHighestLev = WOECamera.instance.buildSceneManager.GetHighestLevelDarkOilFactory();
        if (inDogHouseHighestLev == null) {
            inDogHousrLevel = 0;
        } else {
            inDogHousrLevel = inDogHouseHighestLev.level;
        }

        contentRoot.SetActive(true);
        isResearchRoot.SetActive(false);

        var enableList = new List<WOEObjectID>();
        var disabledList = new List<WOEObjectID>();

        foreach (ShopItemBaseConf it in BaseConf<ShopItemConfManager>.Instance.cnf_avatars) {
            // Shop entries with enable of zero or below get no card at all.
            if (it.enable <= 0) {
                continue;
            }

            AvatarConf tc = BaseConf<AvatarConfManager>.Instance.GetConf(it.m_Id);
            if (tc.barrackType == WOEBarrackType.Normal) {//地面建造物为兵营
                // For example, a highest barracks of level 3 against a barrackLevel of 4 gives a
                // disabled card.
                if (inBarrackLevel >= tc.barrackLevel) {
                    enableList.Add(it.m_Id);
                } else {
                    disabledList.Add(it.m_Id);
                }
            } else { //地下建造物为狗窝
                if (inDogHousrLevel >= tc.barrackLevel) {
                    enableList.Add(it.m_Id);
                } else {
                    disabledList.Add(it.m_Id);
                }
            }
        }

		// Enabled cards are created first so they come first in the grid order. Only they receive
		// the lab level.
		foreach (var it in enableList) {
			var card = CocUIUtility.CreateInstance<ResearchItemCard>(itemCardPrefab, itemGrid.transform);
			card.Init(this, it, mLab.level);
			mItemCardList.Add(card);
		}
		
		foreach (var id in disabledList) {
			var card = CocUIUtility.CreateInstance<ResearchItemCard>(itemCardPrefab, itemGrid.transform);
			card.InitDisabled(this, id);
			mItemCardList.Add(card);
		}
		// Reposition runs once, after every card exists, to lay out the grid.
		itemGrid.Reposition();
	}

	void initAlchemyFactory() {
        int miAlchemyFactoryLevel =0;

        AlchemyFactory alchemyFactory = WOECamera.instance.buildSceneManager.GetHighestLevelAlchemyFactory();
        if (alchemyFactory == null) {
            miAlchemyFactoryLevel = 0;
        } else {
            miAlchemyFactoryLevel = alchemyFactory.level;
        }

        magicInfoRoot.gameObject.SetActive(false);
        contentRoot.SetActive(true);
        isResearchRoot.SetActive(false);

        var enableList = new List<WOEObjectID>();
        var disabledList = new List<WOEObjectID>();

        //法术书
        foreach(MagicBaseConf it in BaseConf<MagicConfManager>.Instance.ExistMagicConfs){
            // A spell is enabled when the highest alchemy factory level is at least its
            // alchemyLevel. With no factory that level is 0.
            if (miAlchemyFactoryLevel >= it.alchemyLevel) {
                enableList.Add((WOEObjectID)it.id);
           }else {
                disabledList.Add((WOEObjectID)it.id);
            }
        }

        foreach (var it in enableList) {
            var card = CocUIUtility.CreateInstance<ResearchItemCard>(itemCardPrefab, itemGrid.transform);
            card.Init(this, it, mLab.level);
            mItemCardList.Add(card);

        }

        foreach (var id in disabledList) {
            var card = CocUIUtility.CreateInstance<ResearchItemCard>(itemCardPrefab, itemGrid.transform);
            card.InitDisabled(this, id);
            mItemCardList.Add(card);
            
        }

        // HideCard runs over the whole list, which includes the cards initTrainingBuilding created
        // during the same Init.
        foreach (var it in mItemCardList) {
            it.HideCard();
        }

        itemGrid.Reposition();
    }


    /// <summary>
    /// Called from a card. It hides the grid and opens the magic info view for ids in the 800–899
    /// range, or the unit info view for all others.
    /// </summary>
    public void GoTOInfoMenu(WOEObjectID objectID, Resource upgradeResource, int upgradeCost) {
		mResearchID = objectID;
		mUpgradeResource = upgradeResource;
		mUpgradeCost = upgradeCost;

		contentRoot.SetActive(false);
        if ((int)objectID > 800 && (int)objectID < 899){
            magicInfoRoot.gameObject.SetActive(true);
            magicInfoRoot.Init(objectID, upgradeCost);
        }else {
            infoRoot.gameObject.SetActive(true);
            infoRoot.Init(objectID, upgradeCost);
        }
	}

	/// <summary>
	/// If the active scene manager is not a BuildSceneManager, nothing is sent, but the panel still
	/// closes.
	/// </summary>
	void OnClickResearch() {
		var sceneMgr = WOECamera.instance.activeSceneManager as BuildSceneManager;
        if (sceneMgr != null) {
            sceneMgr.Research(mResearchID);
        }

        OnCloseClick();
	}

	void OnFinishNow() {
        var sceneMgr = WOECamera.instance.activeSceneManager as BuildSceneManager;
        if (sceneMgr != null) {
            sceneMgr.FinishNow_Research();
        }

        OnCloseClick();
	}

	/// <summary>
	/// Destroying and clearing every card lets the next Init rebuild the grid from empty.
	/// </summary>
	void OnCloseClick() {
        foreach (var it in mItemCardList) {
			UnityEngine.Object.Destroy(it.gameObject);
		}
		mItemCardList.Clear();

        if (magicInfoRoot){
            magicInfoRoot.destroy();
        }

        this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Goes back from an info view to the grid. The magic view is torn down only if it is currently
	/// shown.
	/// </summary>
	void OnReturnClick() {
		contentRoot.SetActive(true);
        infoRoot.gameObject.SetActive(false);
        if (magicInfoRoot && magicInfoRoot.gameObject.activeSelf){
            magicInfoRoot.destroy();
            magicInfoRoot.gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// Only the time text refreshes each frame; the gem cost set in Init stays as it was.
	/// </summary>
	void Update() {
		if (mLab.isResearch) {
			totalTimeValue.text = mLab.researchLeftTimeText;
		}
	}
}
