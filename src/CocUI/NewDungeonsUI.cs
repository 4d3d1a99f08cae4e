/*
 * Shows a panel of hero dungeon cards, loaded from a resource prefab and kept as one shared
 * instance. Open builds and parents the panel on its first call and only reactivates it after
 * that. Close hides it, and OnDestroy clears the shared instance so the next Open loads it again.
 * SetStageView fills one card per hero in a fixed list, reusing clones from earlier calls and
 * wiring each new clone's button to OnStageClick. OnStageClick passes an available card's stage to
 * the host and closes the panel, or shows a tip naming the hero needed to unlock it.
 */
using Conf;
using System.Collections.Generic;
using UnityEngine;

namespace CocUI
{
    [ExecuteInEditMode]
    public class NewDungeonsUI : MonoBehaviour
    {
        private const string ResName = "UIHeroDungeon";

        /// <summary>
        /// Set by Open and cleared by OnDestroy; Open, Close and OnCloseClick all act on this one
        /// panel.
        /// </summary>
        private static NewDungeonsUI sInstance = null;

        private BattleChooseUI mUIHost;

        /// <summary>
        /// Clones in hero order: entry i shows heroes[i] in SetStageView, and entries persist
        /// across calls so later calls reuse them instead of cloning again.
        /// </summary>
        private List<HeroDungeonCard> mUICards;
        /// <summary>
        /// Template card: it is kept hidden and cloned, and its parent holds the clones and the
        /// UIGrid.
        /// </summary>
        public HeroDungeonCard pfbCard;

        class UIStageRef
        {
            public GameObject go;
            public StageConf data;
            private UISprite icon;

            private bool mIsPreComplete;

            public void RefreshUI()
            {
                if (data == null)
                {
                    return;
                }

                this.go.SetActive(true);
                // The stage's ui_x and ui_y are used as a local position, with z left at 0.
                this.go.transform.localPosition = new Vector3(data.ui_x, data.ui_y);

                // SetStageActive must run first, because SetIcon reads the mIsPreComplete flag it
                // sets.
                SetStageActive();
                SetIcon();
            }

            private void SetStageActive()
            {
                mIsPreComplete =
                    BaseConf<DungeonConfManager>.Instance.IsStageComplete(this.data.pre_stage_id);

                UIButtonMessage button = this.go.GetComponent<UIButtonMessage>();
                if (null != button)
                {
                    // A stage whose pre stage is incomplete gets a disabled button, so clicks on
                    // it send nothing.
                    button.enabled = mIsPreComplete;
                }
            }

            private void SetIcon()
            {
                icon = go.GetComponent<UISprite>();
                // Locked shows flagNormal, unlocked and complete shows flagNormal3, and unlocked
                // but incomplete shows flagNormal2.
                if (!mIsPreComplete)
                {
                    icon.spriteName = "flagNormal";
                }
                else if (data.IsComplete)
                {
                    icon.spriteName = "flagNormal3";
                }
                else
                {
                    icon.spriteName = "flagNormal2";
                }
                icon.MakePixelPerfect();
            }
        }

        public static NewDungeonsUI Open(Transform root, BattleChooseUI uiHost)
        {
            // Only the first call loads and sets mUIHost; later calls keep the host from that
            // call.
            if (null == sInstance)
            {
                GameObject uiRes = Resources.Load<GameObject>(ResName);
                GameObject newUI = GameObject.Instantiate(uiRes) as GameObject;
                newUI.transform.SetParent(root);
                newUI.transform.localPosition = Vector3.zero;
                newUI.transform.localScale = Vector3.one;
                newUI.transform.localRotation = Quaternion.identity;

                // Uses the component on the prefab if one exists, otherwise adds one.
                sInstance = newUI.GetComponent<NewDungeonsUI>();
                if (null == sInstance)
                {
                    sInstance = newUI.AddComponent<NewDungeonsUI>();
                }
                sInstance.mUIHost = uiHost;
            }

            sInstance.gameObject.SetActive(true);
            return sInstance;
        }

        public static void Close()
        {
            if (null == sInstance)
            {
                return;
            }

            // Only hides the panel; the instance and its cards stay, so a later Open shows them
            // again.
            sInstance.gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            sInstance = null;
        }

        public void OnCloseClick()
        {
            Close();
        }

        public void SetStageView()
        {
            if (this.mUICards == null)
            {
                this.mUICards = new List<HeroDungeonCard>();
            }

            GameObject pureHero = this.pfbCard.gameObject;
            // The template stays hidden so that only clones appear in the grid.
            pureHero.SetActive(false);

            WOEObjectID[] heroes = new WOEObjectID[]
            {
                WOEObjectID.HID_Mercenary,
                WOEObjectID.HID_Centurion,
                WOEObjectID.HID_Athena,
                WOEObjectID.HID_Anthony,
                WOEObjectID.HID_Cleopatra
            };

            Dictionary<WOEObjectID, HeroData> pHeroDict = PlayerManager.instance.Player.heroDict;
            for (int i = 0; i < heroes.Length; ++i)
            {
                HeroDungeonCard card = null;
                if (i < this.mUICards.Count)
                {
                    card = this.mUICards[i];
                }
                else
                {
                    card = GameObject.Instantiate(pfbCard) as HeroDungeonCard;
                    // Clones share the template's parent so the grid lays them out together.
                    card.transform.SetParent(pfbCard.transform.parent);
                    card.transform.localPosition = Vector3.zero;
                    card.transform.localScale = Vector3.one;
                    this.mUICards.Add(card);

                    UIButtonMessage button = card.GetComponent<UIButtonMessage>();
                    if (null == button)
                    {
                        button = card.gameObject.AddComponent<UIButtonMessage>();
                    }
                    // NGUI's UIButtonMessage sends its own object as the argument, which
                    // OnStageClick matches against mUICards.
                    button.target = this.gameObject;
                    button.functionName = "OnStageClick";
                }

                HeroData heroData = null;
                if (pHeroDict.TryGetValue(heroes[i], out heroData))
                {
                    card.SetCardData(heroData);
                }
                else
                {
                    card.SetCardData(heroes[i]);
                }

                card.gameObject.SetActive(true);
            }

            // Ask the grid to reposition so newly activated cards are laid out.
            UIGrid grid = pfbCard.transform.parent.GetComponent<UIGrid>();
            if (null != grid)
            {
                grid.repositionNow = true;
            }
        }

        public void OnStageClick(GameObject go)
        {
            bool isNextStage = false;
            // Used only if go matches no card, in which case the tip names this hero.
            WOEObjectID unlockHero = WOEObjectID.HID_Anthony;
            for (int i = 0; i < this.mUICards.Count; ++i)
            {
                if (go == this.mUICards[i].gameObject)
                {
                    // Read before the availability check so a locked card's tip names the hero it
                    // needs.
                    unlockHero = this.mUICards[i].Stage.unlock_hero;
                    if (!this.mUICards[i].IsAvailable)
                        break;

                    isNextStage = true;
                    this.mUIHost.OnNewStageClick(this.mUICards[i].Stage);
                    this.OnCloseClick();
                    break;
                }
            }

            if (!isNextStage)
            {
                // The format's placeholder is filled with the required hero's name.
                string format = Conf.LangMappingKeys.WM_Aft_NeedHero;
                string text = string.Format(format, CocUIUtility.GetHeroName(unlockHero));
                DalteRen.instance.popupTips.PushTip(text);
            }
        }
    }
}
