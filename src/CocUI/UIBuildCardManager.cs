/*
 * Runs the card panel of the custom map editor. Open places the panel under the shop UI's parent
 * and asks VirtualSceneSimulator to enter; its callback builds one UIBuildCard per card data and
 * hands the saved buildings to the active CustomMapSceneManager. Cards hold the buildings not yet
 * placed, and removing or clearing buildings returns their data to the matching card through
 * RecycleBuildData. The scene manager's selection callback decides which operation buttons show.
 * Exits save or apply through the simulator, then fade the clouds and destroy this object.
 */
using UnityEngine;
using System.Collections.Generic;
using DalsaVan;


namespace CocUI
{
    [ExecuteInEditMode]
    public class UIBuildCardManager : MonoBehaviour
    {
        public UIGrid gdCard;
        public UIBuildCard pfbCard;

        public UICenterGrid gdOps;
        public GameObject btnSelVol;
        public GameObject btnSelVolSame;
        public GameObject btnSelVolRotate;
        public GameObject btnSelVolRemoved;

        /// <summary>
        /// Filled only when the simulator's callback arrives; the methods that loop over it assume
        /// this has happened.
        /// </summary>
        private List<UIBuildCard> mUiBldCards = null;
        private UIBuildCard mSelCard = null;
        public UIBuildCard SelectedCard
        {
            get { return mSelCard; }
        }

        public static UIBuildCardManager sInstance = null;
        /// <summary>
        /// Each call makes a new panel and points sInstance at it.
        /// </summary>
        public static void Open()
        {
            UIBuildCardManager pfb = PrefabAssets.Instance.pfbUIBuildCardManager;
            Transform tRoot = CocGameManager.instance.ShopUI.transform.parent;
            UIBuildCardManager uiCardMger = (UIBuildCardManager)Instantiate(pfb);
            uiCardMger.transform.SetParent(tRoot);
            uiCardMger.transform.localPosition = Vector3.zero;
            uiCardMger.transform.localScale = Vector3.one;
            uiCardMger.Init();

            sInstance = uiCardMger;
        }

        private void Init()
        {
            // The simulator calls OnCollectDataComplete once its data is ready, and the cards
            // appear at that point.
            VirtualSceneSimulator.Instance.SetToEnter(OnCollectDataComplete);
        }

        private void OnCollectDataComplete(List<VirtualSceneSimulator.BuildCardData> cDatas, List<ObjectData> localBlds)
        {
            mUiBldCards = new List<UIBuildCard>();
            foreach (var cardData in cDatas)
            {
                UIBuildCard newCard = NewCardInst(cardData);
                mUiBldCards.Add(newCard);
            }
            // The grid lays out the new cards on its next update, not at once.
            gdCard.repositionNow = true;

            // Saved buildings go to the scene manager only when the active scene manager is the
            // custom map one.
            CustomMapSceneManager mgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            if (null == mgr)
            {
                return;
            }
            mgr.SetSavedMapData(localBlds);
        }

        private void Start()
        {
            // Because of ExecuteInEditMode, Start also runs in the editor. This check keeps the
            // template card and buttons untouched outside play mode.
            if (!Application.isPlaying) { return; }

            // The template card stays inactive; NewCardInst clones it and activates each copy.
            pfbCard.gameObject.SetActive(false);
            HideAllOps();

            CustomMapSceneManager mgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            if (null != mgr)
            {
                // Selection changes in the scene now reach OnSelectedBuildChanged; OnDestroy
                // removes the hook again.
                mgr.dlgOnSelectedChanged = OnSelectedBuildChanged;
            }
        }

        private void OnDestroy()
        {
            // Cleared before the play-mode check so the editor instance also resets it.
            sInstance = null;

            if (!Application.isPlaying) { return; }

            CustomMapSceneManager mgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            if (null != mgr)
            {
                mgr.dlgOnSelectedChanged = null;
            }
        }

        private void Update()
        {
        }

        public void OnLaterCompleteClick()
        {
            // The dialog's answer goes to ExitWithWarning, where a true result saves before
            // exiting.
            DalteRen.instance.dialogUI.InitComplex(ExitWithWarning,
                Conf.LangMappingKeys.EWar_SaveMapHint,
                Conf.LangMappingKeys.SBM_WARNING,
                Conf.LangMappingKeys.DC_OK,
                Conf.LangMappingKeys.DC_NO, false);
        }

        public bool OnLocalSaveClick()
        {
            if (VirtualSceneSimulator.Instance.SaveMapToServer())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The clone shares the template's parent so the grid arranges it, and it keeps the
        /// template's scale.
        /// </summary>
        private UIBuildCard NewCardInst(VirtualSceneSimulator.BuildCardData cData)
        {
            UIBuildCard cardInst = (UIBuildCard)Instantiate(pfbCard);
            cardInst.transform.SetParent( pfbCard.transform.parent );
            cardInst.transform.localPosition = Vector3.zero;
            cardInst.transform.localScale = pfbCard.transform.localScale;
            cardInst.gameObject.SetActive(true);

            cardInst.Init(cData, OnSelectedCardChanged);
            return cardInst;
        }

        /// <summary>
        /// A non-null card that reports itself while inactive clears the selection and re-lays the
        /// grid without touching other cards. Otherwise the card becomes selected and every other
        /// card gets OnUnselected. A null argument therefore unselects every card.
        /// </summary>
        private void OnSelectedCardChanged(UIBuildCard dt)
        {
            if (null != dt && !dt.gameObject.activeSelf)
            {
                gdCard.repositionNow = true;

                mSelCard = null;
                return;
            }

            mSelCard = dt;

            // search and inactive others
            foreach (var card in mUiBldCards)
            {
                if (card != mSelCard) { card.OnUnselected(); }
            }
        }

        /// <summary>
        /// Finds the first card whose type and level match the building's objectID and level. It
        /// adds the data back unless already present, so repeated returns don't duplicate it, then
        /// refreshes that card. With no matching card the data is not stored anywhere.
        /// </summary>
        private void RecycleBuildData(ObjectData srcDt)
        {
            foreach (var card in mUiBldCards)
            {
                if ((int)card.CardData.type == srcDt.objectID && card.CardData.level == (int)srcDt.level)
                {
                    if (!card.CardData.data.Contains(srcDt))
                    {
                        card.CardData.data.Add(srcDt);
                    }
                    card.RefreshUI();
                    break;
                }
            }
        }

        /// <summary>
        /// True saves first and stops here if saving fails; false exits without saving. The
        /// simulator exits before the cloud fade, and OnExitWhenCloudEnd then switches scenes and
        /// destroys this panel.
        /// </summary>
        private void ExitWithWarning(bool result)
        {
            bool bSucceed = true;
            if (result)
            {
                bSucceed = OnLocalSaveClick();
            }
            
            if (!bSucceed)
            {
                return;
            }

            VirtualSceneSimulator.Instance.SetToExit();
            CloudFadeUI.instance.FadeInWithArgs(OnExitWhenCloudEnd, 0);
        }

        private void OnApplyToBuildScene()
        {
            // Unlike ExitWithWarning, this path does not call SetToExit before fading.
            bool bSucceed = VirtualSceneSimulator.Instance.ApplyCurrentMapToBuildScene();
            if (!bSucceed)
            {
                return;
            }

            CloudFadeUI.instance.FadeInWithArgs(OnExitWhenCloudEnd, 0);
        }

        private void OnExitWhenCloudEnd(object args)
        {
            CocGameManager.instance.CustomMapToBuild();
            GameObject.Destroy(gameObject);
        }

        private void OnSelectVolClick()
        {
            CustomMapSceneManager mgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            if (mgr == null || null == mgr.Selected) { return; }

            WOEBuilding building = mgr.Selected.GetComponent<WOEBuilding>();
            // Selecting a whole run only applies to walls; other building types are ignored.
            if (null != building && building.objectID == WOEObjectID.BID_Wall)
            {
                mgr.SelectVolBuilding(building);
            }
        }

        private void OnSelectVolSameLevelClick()
        {
            CustomMapSceneManager mgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            if (mgr == null || null == mgr.Selected) { return; }

            WOEBuilding building = mgr.Selected.GetComponent<WOEBuilding>();
            if (null != building && building.objectID == WOEObjectID.BID_Wall)
            {
                mgr.SelectSameLevelVolBuilding(building);
            }
        }

        private void OnRotateWallsClick()
        {
            CustomMapSceneManager mgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            if (null == mgr) { return; }

            mgr.RotateSelectedWalls();
        }

        private void OnRemovedSelectedClick()
        {
            CustomMapSceneManager mgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            if (null == mgr) { return; }

            List<WOEBuilding> lstBlds = mgr.SelectedBuildings;
            if (null == lstBlds) { return; }

            // Each building's data goes back to its card before the building leaves the scene.
            foreach (var building in lstBlds)
            {
                RecycleBuildData(building.BuildingData);
                mgr.RemovedBuilding(building);
            }

            gdCard.repositionNow = true;
            // Refreshes the buttons for the now smaller selection.
            OnSelectedBuildChanged();
        }

        /// <summary>
        /// Hides all buttons, then shows them by selection. More than one building shows rotate and
        /// remove. Exactly one wall shows select-run, select-same-level and remove. Any other
        /// single building shows only remove. An empty list shows none, and a null list returns
        /// before the grid is re-laid.
        /// </summary>
        private void OnSelectedBuildChanged()
        {
            CustomMapSceneManager mgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            if (null == mgr) { return; }

            List<WOEBuilding> lstBlds = mgr.SelectedBuildings;

            HideAllOps();

            if (null == lstBlds) { return; }

            if (lstBlds.Count > 1)
            {
                btnSelVolRotate.SetActive(true);
                btnSelVolRemoved.SetActive(true);
            }
            else if (lstBlds.Count == 1)
            {
                WOEBuilding building = lstBlds[0];
                if (building is Wall)
                {
                    btnSelVol.SetActive(true);
                    btnSelVolSame.SetActive(true);
                    btnSelVolRemoved.SetActive(true);
                }
                else
                {
                    btnSelVolRemoved.SetActive(true);
                }
            }

            gdOps.repositionNow = true;
        }

        private void OnClearBuildings()
        {
            CustomMapSceneManager mgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            if (null == mgr) { return; }

            // Every building in the custom map is returned to its card and removed.
            List<WOEBuilding> lstBlds = mgr.GetBuildingList();
            if (null == lstBlds) { return; }

            foreach (var building in lstBlds)
            {
                RecycleBuildData(building.BuildingData);
                mgr.RemovedBuilding(building);
            }

            gdCard.repositionNow = true;
            OnSelectedBuildChanged();
        }

        private void OnHomeClone()
        {
            DialogUI dialogui = DalteRen.instance.dialogUI.GetComponent<DialogUI>();
            dialogui.InitComplex(JustCloneHomeMap,
                Conf.LangMappingKeys.EWar_CloneHint,
                Conf.LangMappingKeys.Btn_CloneHome,
                Conf.LangMappingKeys.DC_YES,
                Conf.LangMappingKeys.DC_CANCEL, false);
        }

        /// <summary>
        /// After confirmation, clears the custom map so all buildings return to the cards. Each
        /// card entry whose uniqueID matches a building in the home build scene is then placed at
        /// that building's leftTopPos.
        /// </summary>
        private void JustCloneHomeMap(bool result)
        {
            if (!result)
            {
                return;
            }

            CustomMapSceneManager mgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            if (null == mgr)
            {
                return;
            }

            // Clearing first puts every building back into the card pools, so the loop below sees
            // the full set.
            OnClearBuildings();

            List<WOEBuilding> homeBlds = WOECamera.instance.buildSceneManager.GetBuildingList();

            for (int i = 0; i < mUiBldCards.Count; i++)
            {
                var card = mUiBldCards[i];
                foreach (var dt in card.CardData.data)
                {
                    WOEBuilding bld = SearchBuildingFromHome(homeBlds, dt.uniqueID);
                    if (null == bld)
                    {
                        continue;
                    }

                    // Copies the position from the home building so the clone matches the home
                    // layout.
                    dt.leftTopPos = bld.BuildingData.leftTopPos;
                    
                    mgr.CreateSelectedCard( dt );
                }

                // Every card except the rally point then empties its pool, including entries with
                // no home match.
                if (card.CardData.type != WOEObjectID.BID_RallyPoint)
                {
                    card.CardData.data.Clear();
                    card.RefreshUI();
                }
            }

            // Reposition runs now instead of on the next update, so the scroll reset below sees
            // the final layout.
            gdCard.Reposition();

            // finally reset ui panel
            var tmp = gdCard.transform.parent.GetComponent<UIDraggablePanel>();
            tmp.ResetPosition();
        }

        public void OnSaveAndApplyClick()
        {
            VirtualSceneSimulator.Instance.SaveAndApplyToServer();
        }

        public void OnGetEWarBattleMap()
        {
            VirtualSceneSimulator.Instance.GetEWarMap();
        }
        
        /// <summary>
        /// Linear search by uID; returns null when no home building has that id.
        /// </summary>
        private WOEBuilding SearchBuildingFromHome(List<WOEBuilding> homeBlds, int uid)
        {
            foreach (var bld in homeBlds)
            {
                if (uid == bld.uID)
                {
                    return bld;
                }
            }

            return null;
        }

        private void HideAllOps()
        {
            btnSelVol.SetActive(false);
            btnSelVolSame.SetActive(false);
            btnSelVolRotate.SetActive(false);
            btnSelVolRemoved.SetActive(false);
        }
    }
}
