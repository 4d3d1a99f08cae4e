/*
 * Shows a training summary panel with four card sections: troops held in military camps, units in
 * the alchemy factory, heroes slotted in the shrine, and troops in the empire castle, plus a
 * request-army button. Each section clones a prefab card into the prefab's own parent and keeps
 * its cards in a list. On later calls a card with a matching item id is reused (support troops
 * also match on level). InitViews rebuilds the sections in order, sets each count label and asks
 * the parent grid to lay out again. Removing camp troops through a card sets mNeedFillCamp, which
 * SetToBackground later consumes.
 */
namespace CocUI
{
    using System.Collections.Generic;

    using Conf;

    using UnityEngine;

    /// <summary>
    /// Summary training 動態 UI
    /// </summary>
    public class SummaryTrainingUI : MonoBehaviour
    {
        /// <summary>
        /// The pfb camp card.
        /// </summary>
        public SoldierCard_Camp pfbCampCard;

        /// <summary>
        /// The pfb magic card.
        /// </summary>
        public MagicCard_Complete pfbMagicCard;

        /// <summary>
        /// The pfb hero card.
        /// </summary>
        public HeroIcon pfbHeroCard;

        /// <summary>
        /// The pfb support card.
        /// </summary>
        public SoldierCard_Camp pfbSupportCard;

        /// <summary>
        /// The txt soldider.
        /// </summary>
        public UILabel txtSoldider;

        /// <summary>
        /// The txt magic.
        /// </summary>
        public UILabel txtMagic;

        /// <summary>
        /// The txt support.
        /// </summary>
        public UILabel txtSupport;

        /// <summary>
        /// The request army button.
        /// </summary>
        public RequestArmyCard btnRequest;

        /// <summary>
        /// The m camp cards.
        /// </summary>
        private List<SoldierCard_Camp> mCampCards = null;

        /// <summary>
        /// The m magic cards.
        /// </summary>
        private List<MagicCard_Complete> mMagicCards = null;

        /// <summary>
        /// The m hero cards.
        /// </summary>
        private List<HeroIcon> mHeroCards = null;

        /// <summary>
        /// The m support cards.
        /// </summary>
        private List<SoldierCard_Camp> mSupportCards = null;
        /// <summary>
        /// Set when a camp card reports a removal and cleared by SetToBackground after it calls
        /// AddCompleteArmyToCamp, so that call happens at most once per batch of removals.
        /// </summary>
        private bool mNeedFillCamp = false;

        /// <summary>
        /// Start this instance.
        /// </summary>
        private void Start()
        {
            // The four prefabs are templates that share a parent with their clones, so they are
            // hidden here and only the clones are ever activated.
            pfbCampCard.gameObject.SetActive(false);
            pfbMagicCard.gameObject.SetActive(false);
            pfbHeroCard.gameObject.SetActive(false);
            pfbSupportCard.gameObject.SetActive(false);
        }

        /// <summary>
        /// Inits the views.
        /// </summary>
        public void InitViews()
        {
            CocData.IntegratedTrainingData iData = IntegratedTrainingManager.Instance.Data;
            // Camp cards are only hidden, not destroyed, so InitCampList can reactivate those
            // whose soldier id is still in a camp; ids no longer present keep a hidden card.
            HideSoldierCards(mCampCards);
            InitCampList();
            // Example: with 120 of 200 camp space occupied, the label is the Info1 text followed
            // by " 120/200".
            string txtValue = LangMappingKeys.New_Barrack_Info1 + " " + iData.occupiedCampSpacing + "/"
                            + iData.totalCampSpacing;
            this.txtSoldider.text = txtValue;
            SetGridReposition(pfbCampCard.transform.parent);

            // magic card
            HideSoldierCards(mMagicCards);
            InitMagicList();
            AlchemyFactory alchemyData = WOECamera.instance.buildSceneManager.alchemyFactory;
            txtValue = LangMappingKeys.New_Barrack_Info2;
            // Without a factory the label keeps the plain Info2 text; with one it shows curUnitNum
            // plus CompleteUnitNum against housingSpace, e.g. 3 and 2 with space 10 give " 5/10".
            if (null != alchemyData)
            {
                txtValue = string.Concat(new string[]
                {
                    LangMappingKeys.ITT_MAGIC_TITLE,
                    " ",
                    (alchemyData.curUnitNum + alchemyData.CompleteUnitNum).ToString(),
                    "/",
                    (alchemyData.housingSpace).ToString()
                });
            }

            this.txtMagic.text = txtValue;
            SetGridReposition(pfbMagicCard.transform.parent);

            // hero card
            InitHeroList();
            SetGridReposition(pfbHeroCard.transform.parent);

            // support card
            ClearSoldierCards(mSupportCards);
            // Because every old support card was just destroyed and the list emptied, the support
            // section is rebuilt from the castle's current troops on every call.
            InitSupportList();
            txtValue = LangMappingKeys.New_Barrack_Info3;
            EmpireCastle empire = WOECamera.instance.buildSceneManager.empireCastle;
            // Counts are appended only when the scene has an empire castle, e.g. 15 housed of 20
            // gives " 15/20".
            if (null != empire)
                txtValue += " " + empire.curHoursed + "/" + empire.housingSpace;

            this.txtSupport.text = txtValue;
            SetGridReposition(pfbSupportCard.transform.parent);

            // request army
            btnRequest.gameObject.SetActive(false);
            // The button starts hidden and is shown only when the castle's building data is a
            // complete GuildCastleData and the player belongs to a guild; with no castle it stays
            // hidden.
            GuildCastleData gdBuilding = null != empire ? empire.BuildingData as GuildCastleData : null;
            if (null != gdBuilding && gdBuilding.isComplete && PlayerManager.instance.Player.GuildInfo.HasGuild)
            {
                btnRequest.gameObject.SetActive(true);
                btnRequest.Init();
            }
        }

        /// <summary>
        /// Inits the camp list.
        /// </summary>
        private void InitCampList()
        {
            var camps = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_MilitaryCamp);
            // With no military camp the method returns early, so the camp cards hidden by
            // InitViews all stay hidden.
            if (camps.Count <= 0)
            {
                return;
            }

            // Merges all camps' troops by avatar id: counts add up and the higher level is kept,
            // e.g. 5 of an id at level 2 in one camp and 4 at level 3 in another become one entry
            // with 9 at level 3.
            Dictionary<int, ArmyData> campArmyDict = new Dictionary<int, ArmyData>();

            foreach (MilitaryCamp camp in camps)
            {
                foreach (ArmyData data in camp.militaryList)
                {
                    ArmyData retData = default(ArmyData);
                    if (campArmyDict.TryGetValue(data.avatar_id, out retData))
                    {
                        retData.num += data.num;
                        if (retData.level < data.level)
                        {
                            retData.level = data.level;
                        }
                    }
                    else
                    {
                        // The first entry for an id is stored as a new ArmyData built from it, so
                        // later additions change that new object and not the camp's own entry.
                        campArmyDict.Add(data.avatar_id, new ArmyData(data));
                    }
                }
            }

            // add soldier card
            if (null == mCampCards)
            {
                mCampCards = new List<SoldierCard_Camp>();
            }

            var armyData = new List<ArmyData>();
            foreach (var data in campArmyDict.Values)
            {
                WOEObjectID id = (WOEObjectID)data.avatar_id;
                // The merged level is replaced by the player's current level for that soldier, so
                // the card level does not come from the camps.
                data.level = PlayerManager.instance.Player.GetSoldierLevel(id);
                armyData.Add(data);
            }

            campArmyDict.Clear();
            // diffLevel is false because each id now has a single entry, so cards are matched on
            // id alone.
            InitSoldierList(pfbCampCard, mCampCards, armyData, false);
            for (int i = 0; i < mCampCards.Count; i++)
            {
                // Every card in the list, hidden ones included, gets the removal callback; this is
                // how OnCampArmyRemoved is reached when troops are taken out.
                mCampCards[i].SetRemovedDlg(OnCampArmyRemoved);
            }
        }

        /// <summary>
        /// Clears the soldier cards.
        /// </summary>
        /// <param name="srcLst">Source list.</param>
        private void ClearSoldierCards(List<SoldierCard_Camp> srcLst)
        {
            // A null list is accepted because mSupportCards is still null before the first support
            // list is built. The callback is detached before Destroy, and the list is emptied so
            // GetSoldierCard cannot return a destroyed card.
            if (null == srcLst)
                return;

            for (int i = 0; i < srcLst.Count; i++)
            {
                srcLst[i].gameObject.SetActive(false);
                srcLst[i].SetRemovedDlg(null);
                UnityEngine.Object.Destroy(srcLst[i].gameObject);
            }

            srcLst.Clear();
        }

        /// <summary>
        /// Hides the soldier cards.
        /// </summary>
        /// <param name="srcLst">Source list.</param>
        private void HideSoldierCards<T>(List<T> srcLst) where T : MonoBehaviour
        {
            // Only deactivates; the cards stay in the list so the next Init pass can find and
            // reuse them by id.
            if (null == srcLst)
                return;

            for (int i = 0; i < srcLst.Count; i++)
            {
                srcLst[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Called when [camp army removed].
        /// </summary>
        private void OnCampArmyRemoved()
        {
            // Refreshes only the camp label and grid layout; cards are not rebuilt here, and the
            // camp refill is deferred to SetToBackground through the flag.
            CocData.IntegratedTrainingData iData = IntegratedTrainingManager.Instance.Data;
            string txtValue = LangMappingKeys.New_Barrack_Info1 + " " + iData.occupiedCampSpacing + "/"
                               + iData.totalCampSpacing;
            this.txtSoldider.text = txtValue;

            mNeedFillCamp = true;

            SetGridReposition(pfbCampCard.transform.parent);
        }

        /// <summary>
        /// Inits the support list.
        /// </summary>
        private void InitSupportList()
        {
            var empires = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_EmpireCastle);
            if (empires.Count <= 0)
            {
                return;
            }

            // Only the first empire castle is read; a castle at level 0 or below yields no support
            // cards, leaving the section empty after the earlier clear.
            EmpireCastle empireForUi = empires[0] as EmpireCastle;
            if (empireForUi.level <= 0)
            {
                return;
            }

            // add soldier card
            if (null == mSupportCards)
            {
                mSupportCards = new List<SoldierCard_Camp>();
            }

            // diffLevel is true so entries with the same troop id but different levels get
            // separate cards.
            InitSoldierList(pfbSupportCard, mSupportCards, empireForUi.militaryList, true);
        }

        /// <summary>
        /// Inits the soldier list.
        /// </summary>
        /// <param name="pfb">Pfb.</param>
        /// <param name="uiLst">Ui lst.</param>
        /// <param name="dtLst">Dt lst.</param>
        private void InitSoldierList(
            SoldierCard_Camp pfb,
            List<SoldierCard_Camp> uiLst,
            List<ArmyData> dtLst,
            bool diffLevel)
        {
            // For each entry a card is looked up (by id, or by id and level when diffLevel is
            // set); if none exists, pfb is cloned under its parent and added to uiLst. If two
            // entries match the same card, the later entry's count and level overwrite the earlier
            // ones.
            for (int i = 0; i < dtLst.Count; i++)
            {
                var data = dtLst[i];
                var id = (WOEObjectID)data.avatar_id;
                SoldierCard_Camp camp = null;
                if (diffLevel)
                {
                    camp = GetSoldierCard(uiLst, id, data.level);
                }
                else
                {
                    camp = GetSoldierCard(uiLst, id);
                }

                if (null == camp)
                {
                    camp = CocUIUtility.CreateInstance(pfb, pfb.transform.parent);
                    uiLst.Add(camp);
                }

                camp.gameObject.SetActive(true);
                // The card's display name is read from the avatar config for the id.
                var avatarConf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetData(id);
                string name = avatarConf.name;
                int cnt = data.num;
                int lv = data.level;
                camp.Init(null, id, cnt, lv, name);
                camp.InitSpaceBar(null, cnt);
            }
        }

        /// <summary>
        /// Gets the soldier card.
        /// </summary>
        /// <returns>The soldier card.</returns>
        /// <param name="uiLst">Ui lst.</param>
        /// <param name="aid">Aid.</param>
        private SoldierCard_Camp GetSoldierCard(List<SoldierCard_Camp> uiLst, WOEObjectID aid, int lv)
        {
            // Returns the first card whose id and ArmyLevel both match, or null so the caller
            // clones a new card.
            for (int i = 0; i < uiLst.Count; i++)
            {
                if (aid == uiLst[i].GetItemId() && lv == uiLst[i].ArmyLevel)
                    return uiLst[i];
            }

            return null;
        }

        /// <summary>
        /// Gets the soldier card.
        /// </summary>
        /// <returns>The soldier card.</returns>
        /// <param name="uiLst">Ui lst.</param>
        /// <param name="aid">Aid.</param>
        private SoldierCard_Camp GetSoldierCard(List<SoldierCard_Camp> uiLst, WOEObjectID aid)
        {
            // Matches on id only, so the first card with that id is returned whatever its level.
            for (int i = 0; i < uiLst.Count; i++)
            {
                if (aid == uiLst[i].GetItemId())
                    return uiLst[i];
            }

            return null;
        }

        /// <summary>
        /// Inits the magic list.
        /// </summary>
        private void InitMagicList()
        {
            // The list is created before the factory check so it is not null after this call, even
            // with no factory.
            if (null == mMagicCards)
            {
                mMagicCards = new List<MagicCard_Complete>();
            }

            // Only the first alchemy factory returned is read; with none, every magic card hidden
            // by InitViews stays hidden.
            var aList = WOECamera.instance.buildSceneManager.GetObjectsFromType(WOEObjectID.BID_AlchemyFactory, true);
            if (aList.Count <= 0)
            {
                return;
            }

            var pData = PlayerManager.instance.Player;
            var magicConf = Conf.BaseConf<Conf.MagicConfManager>.Instance;

            var aFactory = aList[0] as AlchemyFactory;

            foreach (var data in aFactory.AlchemyList)
            {
                WOEObjectID mid = (WOEObjectID)data.avatar_id;
                Conf.MagicBaseConf bconf = magicConf.GetData(mid);
                // Cards are reused by magic id and re-initialised with the entry's count and the
                // player's level for that id; a repeated id overwrites the earlier values on the
                // same card.
                MagicCard_Complete magic_card = GetMagicCardForUis(mMagicCards, mid);

                if (null == magic_card)
                {
                    magic_card = CocUIUtility.CreateInstance(pfbMagicCard, pfbMagicCard.transform.parent);
                    mMagicCards.Add(magic_card);
                }

                magic_card.gameObject.SetActive(true);
                magic_card.Init(mid, data.num, pData.GetSoldierLevel(mid), bconf.name);
            }
        }

        /// <summary>
        /// Gets the magic card for uis.
        /// </summary>
        /// <returns>The magic card for uis.</returns>
        /// <param name="srcLst">Source list.</param>
        /// <param name="aid">Aid.</param>
        private MagicCard_Complete GetMagicCardForUis(List<MagicCard_Complete> srcLst, WOEObjectID aid)
        {
            for (int i = 0; i < srcLst.Count; i++)
            {
                if (aid == srcLst[i].GetItemId())
                    return srcLst[i];
            }

            return null;
        }

        /// <summary>
        /// Inits the hero list.
        /// </summary>
        private void InitHeroList()
        {
            if (null == mHeroCards)
            {
                mHeroCards = new List<HeroIcon>();
            }

            var shrines = WOECamera.instance.buildSceneManager.GetObjectsFromType(WOEObjectID.BID_Shrine, true);
            if (shrines.Count <= 0)
            {
                return;
            }

            Shrine shrine = shrines[0] as Shrine;
            var player = PlayerManager.instance.Player;
            var heroDict = player.heroDict;
            // The first pass hides cards for heroes no longer in any shrine slot; cards for heroes
            // still slotted are left for the second pass to refresh.
            for (int i = 0; i < mHeroCards.Count; i++)
            {
                WOEObjectID hid = mHeroCards[i].HeroId;
                if (-1 == shrine.slotHeroList.IndexOf(hid))
                {
                    mHeroCards[i].gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < shrine.slotHeroList.Count; i++)
            {
                WOEObjectID hid = shrine.slotHeroList[i];
                // A slotted hero that the player does not have in heroDict is skipped and gets no
                // card.
                if (!heroDict.ContainsKey(hid))
                {
                    continue;
                }

                HeroIcon hero_card = GetHeroCardFromUis(hid);
                if (null == hero_card)
                {
                    // A new card is cloned and parented under the template's parent with unit
                    // scale; its final placement is left to the grid reposition that InitViews
                    // requests next.
                    hero_card = Instantiate(pfbHeroCard, Vector3.zero, Quaternion.identity) as HeroIcon;
                    hero_card.transform.SetParent(pfbHeroCard.transform.parent);
                    hero_card.transform.parent = pfbHeroCard.transform.parent;
                    hero_card.transform.localPosition = Vector3.one;
                    hero_card.transform.localScale = Vector3.one;
                    mHeroCards.Add(hero_card);
                }

                // Setting the sibling index to the slot index i keeps the hero cards in the
                // shrine's slot order.
                hero_card.transform.SetSiblingIndex(i);
                hero_card.gameObject.SetActive(true);

                HeroState hState = null;
                // The card is initialised only when the shrine holds a HeroState for the hero;
                // otherwise it is shown with whatever data it held before.
                if (shrine.heroStateDict.TryGetValue(hid, out hState))
                {
                    hero_card.Init(null, hid, true, hState);
                }
            }
        }

        /// <summary>
        /// Gets the hero card from uis.
        /// </summary>
        /// <returns>The hero card from uis.</returns>
        /// <param name="hid">Hid.</param>
        private HeroIcon GetHeroCardFromUis(WOEObjectID hid)
        {
            // Linear search over all hero cards, hidden or not; returns null when no HeroId
            // matches.
            for (int i = 0; i < mHeroCards.Count; i++)
            {
                if (hid == mHeroCards[i].HeroId)
                    return mHeroCards[i];
            }

            return null;
        }

        /// <summary>
        /// Sets the grid reposition.
        /// </summary>
        /// <param name="tsf">Tsf.</param>
        private void SetGridReposition(Transform tsf)
        {
            // Does nothing if the transform has no UIGrid; otherwise sets repositionNow so NGUI
            // lays out the grid's children again.
            var gridSysUI = tsf.GetComponent<UIGrid>();
            if (null != gridSysUI)
            {
                gridSysUI.repositionNow = true;
            }
        }

        /// <summary>
        /// Raises the hero UI click event.
        /// </summary>
        public void OnHeroUIClick()
        {
            // Opens the hero UI for the scene's shrine, then closes the integrated UI through
            // UIIntegratedCreator.
            Shrine mShrine = WOECamera.instance.buildSceneManager.shrine;
            HeroUI heroUi = CocGameManager.instance.heroUI;
            heroUi.Init(mShrine);
            CocUI.UIIntegratedCreator.Close();
        }

        public void SetToBackground()
        {
            // AddCompleteArmyToCamp runs only if a camp card reported a removal since the last
            // call; clearing the flag afterwards makes repeated calls do nothing.
            if (!mNeedFillCamp)
            {
                return;
            }

            IntegratedTrainingManager.Instance.AddCompleteArmyToCamp();

            mNeedFillCamp = false;

        }
    }
}
