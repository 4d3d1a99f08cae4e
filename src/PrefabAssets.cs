/*
 * The prefabs, atlases and fonts that code opens by itself rather than finding in a scene, and the
 * product's version and name texts. Loaded once through GameDataLoader as PrefabAssets.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabAssets : ScriptableObject
{
    public const string RES_NAME = "PrefabAssets";
    private static PrefabAssets _instance = null;
    public static PrefabAssets Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = GameDataLoader.Load<PrefabAssets>(RES_NAME);
            }

            return _instance;
        }
    }

    /// <summary>
    /// A font drawn from an atlas sprite; the sprite is set on it again when the atlases reload.
    /// </summary>
    [System.Serializable]
    public class AtlasFont
    {
        public UIFont font;
        public string spriteName;
    }

    /// <summary>
    /// The empire war screens.
    /// </summary>
    [System.Serializable]
    public class EWarPrefabs
    {
        public EWar.EWarAttackInfo pfbAttackInfo;
        public EWar.EWarBattleMap pfbBattleMap;
        public EWar.EWarBattleUI pfbBattleUI;
        public EWar.EWarFree pfbFree;
        public EWar.EWarIntro pfbIntro;
        public EWar.EWarNextSignUp pfbNextSignUp;
        public EWar.EWarResultUI pfbResultUI;
        public EWar.EWarRewardsInfo pfbRewardsInfo;
        public EWar.EWarSelectedMembers pfbSelectedMembers;
        public EWar.EWarSettlement pfbSettlement;
        public EWar.EWarShowMaps pfbShowMaps;
        public EWar.EWarSignUp pfbSignUp;
        public EWar.EWarStatistics pfbStatistics;
        public EWar.EWarUIGetRewards pfbGetRewards;
    }

    // 版本号及产品信息
    public string version = string.Empty;
    public string productName = string.Empty;
    public string productLink = string.Empty;

    // 内置图集及字体
    public List<UIAtlas> builtinAtlases = new List<UIAtlas>();
    public List<UIFont> builtinFonts = new List<UIFont>();
    public List<AtlasFont> atlasFonts = new List<AtlasFont>();
    public UIAtlas atlasCocUISAtlasV2;

    // 界面预制
    public Transform prefabHammer;
    public UIItemRef prefabUIItemRef;
    public UILotteryRef prefabUILotteryRef;
    public UIResRef prefabUIResRef;
    public UIResouceRef PrefabUIResouceRef;
    public AntiCheatUI prefabAntiCheatUI;
    public VipPreviewUI prefabVip;
    public DailyGiftsUI prefabDailyGifts;
    public DailyCardUI prefabDailyCard;
    public UIBlacksmithshopCreator prefabBlacksmithshop;
    public UILotteryMachine prefabLottery;
    public GameObject PrefabChoosePay;
    public CocUI.UIBuildCardManager pfbUIBuildCardManager;
    public CocUI.UILegionManager pfbUILegionManager;
    public UIPopRedPacketSettings pfbPopRedPacketSettings;
    public UIPopRedPacketDetails pfbPopRedPacketDetails;
    public UIPopOpenRedPacket pfbPopOpenRedPacket;
    public EWarPrefabs ewarPfbs = new EWarPrefabs();
}
