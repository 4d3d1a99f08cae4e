/*
 * Builds the army overview panel and fills its three grids. The grids show soldiers pooled from
 * every military camp, the empire castle's troops, and the magic list of the first alchemy
 * factory. Open clones the prefab under the shop UI's parent and runs the three Init methods
 * straight away. Each Init clones a template card per entry into its grid and activates the clone.
 * Start hides the templates themselves. Because Start runs after Open's Init calls, the clones are
 * switched on explicitly. Closing destroys the whole panel.
 */
using UnityEngine;
using Conf;
using System.Collections.Generic;

namespace CocUI
{
    /// <summary>
    /// With ExecuteInEditMode, Start also runs in the editor, hiding the template cards there.
    /// </summary>
    [ExecuteInEditMode]
    public class UILegionManager : MonoBehaviour
    {
        public GameObject goUITotal;
        public UIGrid gdCampCard;
        public SoldierCard_Camp pfbCampCard;
        public UIGrid gdEmpireCard;
        public SoldierCard_Camp pfbEmpireCard;
        public UIGrid gdMagicCard;
        public MagicCard_Complete pfbMagicCard;
        public UIGrid gdBtnBarrack;
        public UIButton pfbBtnBarrack;
        public GameObject goUIBarrack;

        public static void Open()
        {
            UILegionManager pfbUILegionManager = PrefabAssets.Instance.pfbUILegionManager;

            // The panel is parented next to the shop UI and reset to zero position and unit scale,
            // so it sits in the same UI space.
            Transform parent = CocGameManager.instance.ShopUI.transform.parent;

            UILegionManager legion = Instantiate(pfbUILegionManager);
            legion.transform.SetParent(parent);
            legion.transform.localPosition = Vector3.zero;
            legion.transform.localScale = Vector3.one;
            legion.InitMilitaryCamp();
            legion.InitCastle();
            legion.InitAlchemy();
        }

        void Start()
        {
            pfbCampCard.gameObject.SetActive(false);
            pfbEmpireCard.gameObject.SetActive(false);
            pfbMagicCard.gameObject.SetActive(false);
            pfbBtnBarrack.gameObject.SetActive(false);
        }


        void InitMilitaryCamp()
        {
            // Cards are keyed by avatar_id so each soldier type appears once across all camps.
            Dictionary<int, ArmyData> armyDatas = new Dictionary<int, ArmyData>();

            for(int i = 0; i < WOECamera.instance.activeSceneManager.militaryCampList.Count; i++)
            {
                MilitaryCamp camp = WOECamera.instance.activeSceneManager.militaryCampList[i];
                for(int j = 0; j < camp.militaryList.Count; j++)
                {
                    ArmyData data = camp.militaryList[j];
                    ArmyData sumData;
                    if(armyDatas.TryGetValue(data.avatar_id,out sumData))
                    {
                        // Counts are summed and the highest level kept. For example, 5 of a type
                        // at level 2 in one camp and 5 at level 3 in another give one entry of 10
                        // at level 3. The card, though, shows the level from
                        // playerData.GetSoldierLevel.
                        sumData.num += data.num;
                        if(sumData.level < data.level)
                            sumData.level = data.level;
                    }
                    else
                    {
                        // The first occurrence is stored as a new ArmyData. The summing above then
                        // changes that new object and not the camp's own list entry.
                        armyDatas.Add(data.avatar_id, new ArmyData(data));
                    }
                }
            }

            // In the build scene the cards describe the local player; in any other scene they
            // describe the opponent.
            PlayerData playerData = WOECamera.instance.activeSceneManager is BuildSceneManager ? PlayerManager.instance.Player : PlayerManager.instance.Opponent;

            Transform parent = gdCampCard.transform;
            foreach(ArmyData data in armyDatas.Values)
            {
                WOEObjectID objID = (WOEObjectID)data.avatar_id;
                SoldierCard_Camp cmpCard = CocUIUtility.CreateInstance(pfbCampCard, parent);
                string name = BaseConf<AvatarConfManager>.Instance.GetData(objID).name;
                cmpCard.Init(null, objID, data.num, playerData.GetSoldierLevel(objID),name);
                cmpCard.gameObject.SetActive(true);
            }
            gdCampCard.Reposition();
        }

        void InitCastle()
        {
            // The castle is always read from buildSceneManager, whichever scene manager is active.
            EmpireCastle castle = WOECamera.instance.buildSceneManager.empireCastle;

            Transform parent = gdEmpireCard.transform;
            foreach(ArmyData data in castle.militaryList)
            {
                WOEObjectID objID = (WOEObjectID)data.avatar_id;
                SoldierCard_Camp cmpCard = CocUIUtility.CreateInstance(pfbEmpireCard, parent);

                string name = BaseConf<AvatarConfManager>.Instance.GetData(objID).name;
                int num = data.num;
                int lvl = data.level;

                // Outside the build scene the castle contents are masked: every card shows the
                // name "UnknowArmy" with count and level 0.
                if (! (WOECamera.instance.activeSceneManager is BuildSceneManager) )
                {
                    name = "UnknowArmy";
                    num = 0;
                    lvl = 0;
                }

                cmpCard.Init(null, objID, num, lvl, name);
                cmpCard.InitGrid(gdEmpireCard);
                cmpCard.gameObject.SetActive(true);
            }
            gdEmpireCard.Reposition();

        }

        void InitAlchemy()
        {
            List<WOEObject> alchemys = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_AlchemyFactory);
            // With no alchemy factory built, the magic grid is left empty. With several, only the
            // first one returned is listed.
            if (alchemys.Count <= 0)
                return;

            AlchemyFactory alchemy = alchemys[0] as AlchemyFactory;
            PlayerData playerData = PlayerManager.instance.Player;

            foreach (ArmyData data in alchemy.AlchemyList)
            {
                WOEObjectID objID = (WOEObjectID)data.avatar_id;
                MagicBaseConf conf = BaseConf<MagicConfManager>.Instance.GetData(objID);

                MagicCard_Complete cmpCard = CocUIUtility.CreateInstance(pfbMagicCard, gdMagicCard.transform);
                // Magic levels always come from the local player, regardless of the active scene.
                cmpCard.Init(objID, data.num, playerData.GetSoldierLevel(objID) , conf.name);
                cmpCard.gameObject.SetActive(true);
            }
            // Unlike the other grids, this one is flagged to reposition on its next update instead
            // of being repositioned immediately.
            gdMagicCard.repositionNow = true;
        }

        public void OnCloseClick()
        {
            Destroy(gameObject);
        }

        void Update()
        {

        }
    }
}
