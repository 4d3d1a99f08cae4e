/*
 * Builds the end-of-battle screen for a union war attack. Open instantiates it and runs Init
 * straight away. Init moves the given troop cards into a draggable grid and shows this battle's
 * loot only when at least one star was won. It adds that loot to the union's running total and
 * displays it, and sets the victory or defeat text, damage percent and stars. SetStars finishes by
 * filling in the opponent's name and level. Return home fades the clouds in, then destroys the
 * screen and sends BattleToBuild to the game manager.
 */
using UnityEngine;
using System.Collections.Generic;

namespace EWar
{
    [ExecuteInEditMode]
    public class EWarResultUI : MonoBehaviour
    {
        [System.Serializable]
        public class UIResRef
        {
            public UILabel txtGold;
            public UILabel txtOil;
            public UILabel txtIron;
        }

        public UIDraggablePanel troopsClipPanel;

        public UIGrid troopsGrid;

        public GameObject goLootRoot;
        public UIResRef mResUi;
        /// <summary>
        /// mResUi shows this battle's loot and mMyResUi shows the union's accumulated rewards.
        /// </summary>
        public UIResRef mMyResUi;

        public UILabel txtResult;
        public UILabel txtOverallDamageRatio;
        public List<GameObject> stars;

        public UILabel txtNickname;
        public UILabel txtLevel;

        public static void Open(Transform root, SoldierCard_Camp[] troopCards, int star, int overallDamageRatio)
        {
            EWarResultUI prefab = PrefabAssets.Instance.ewarPfbs.pfbResultUI;
            EWarResultUI obj = Instantiate(prefab) as EWarResultUI;
            obj.transform.SetParent(root);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;            
            // Init runs straight after instantiation, before Start.
            obj.Init(troopCards, star, overallDamageRatio);
        }

        void Start()
        {
            if (!Application.isPlaying) return;
        }

        public void OnReturnHomeClick()
        {
            CloudFadeUI.instance.FadeIn();
            CloudFadeUI.instance.animEndDelegate = CloudFadeInEnd_ReturnHome;
        }

        void CloudFadeInEnd_ReturnHome()
        {
            GameObject.Destroy(gameObject);
            CocGameManager.instance.SendMessage("BattleToBuild");
        }

        void Init(SoldierCard_Camp[] troopCards, int star, int overallDamageRatio)
        {
            var troopTrans = troopsGrid.transform;
            int layer = LayerMask.NameToLayer("Pop");
            for (int i = 0; i != troopCards.Length; ++i)
            {
                // The cards are moved onto the "Pop" layer.
                troopCards[i].SetLayer(layer);
                var troopTran = troopCards[i].transform;
                var trooperGo = troopCards[i].gameObject;
                // The existing card objects are reparented into the grid, not copied.
                troopTran.parent = troopTrans;
                troopTran.localPosition = Vector3.zero;
                troopTran.localScale = Vector3.one;

                // UIDragPanelContents lets a drag that starts on a card scroll troopsClipPanel.
                var dgPanAgent = trooperGo.AddComponent<UIDragPanelContents>();
                dgPanAgent.draggablePanel = troopsClipPanel;
                
                trooperGo.SetActive(false);
                trooperGo.SetActive(true);
            }

            troopsGrid.Reposition();

            var ewdt = Gof.Singleton<EWarDataManager>.Instance;
            var rewards = ewdt.LastBattleRewards;
            // Loot is shown only for a battle with at least one star; with 0 stars the loot block
            // is hidden.
            if (star > 0)
            {
                goLootRoot.SetActive(true);
                mResUi.txtGold.text = rewards.gold.ToString();
                mResUi.txtOil.text = rewards.oil.ToString();
                mResUi.txtIron.text = rewards.iron.ToString();
            }
            else
            {
                goLootRoot.SetActive(false);
            }

            var myUnionRewards = ewdt.MyLastRewards;
            if(myUnionRewards != null)
            {
                if (star > 0)
                {
                    // Adds this battle's loot to the object MyLastRewards returns. For example, a
                    // total of 500 gold plus 200 won shows 700.
                    myUnionRewards.gold += ewdt.LastBattleRewards.gold;
                    myUnionRewards.oil += ewdt.LastBattleRewards.oil;
                    myUnionRewards.iron += ewdt.LastBattleRewards.iron;
                }
                mMyResUi.txtGold.text = myUnionRewards.gold.ToString();
                mMyResUi.txtOil.text = myUnionRewards.oil.ToString();
                mMyResUi.txtIron.text = myUnionRewards.iron.ToString();
            }
			
			// Any star counts as victory, and 0 stars as defeat.
			txtResult.text = star > 0 ? Conf.LangMappingKeys.IRT_VICTORY : Conf.LangMappingKeys.IRT_DEFEAT;
			// Produces the damage label, a colon and the percent, for example a ratio of 85 gives
			// ":85%" after the label.
			txtOverallDamageRatio.text = Conf.LangMappingKeys.IRT_OVERALLDAMAGE + ":" + overallDamageRatio + "%";
			
			SetStars(star);
        }


        void SetStars(int star)
        {
            foreach (var obj in stars)
            {
                obj.SetActive(false);
            }
            // Activates the first star objects, as many as were won; for example 2 stars with 3
            // objects leaves the third hidden.
            for (int i = 0; i < stars.Count; ++i)
            {
                if (star > i)
                {
                    stars[i].SetActive(true);
                }
            }
            SetOpponent();
        }

        void Update()
        {

        }

        void SetOpponent()
        {
            PlayerData opponent = PlayerManager.instance.Opponent;
            // With no opponent both labels are cleared.
            if (opponent == null)
            {
                txtNickname.text = string.Empty;
                txtLevel.text = string.Empty;
            }
            else
            {
                txtNickname.text = opponent.GetNickName();
                // The level is derived from the opponent's experience.
                txtLevel.text = WOEUtility.PlayerExp2Level(opponent.GetExp()).ToString();
            }
        }
    }
}
