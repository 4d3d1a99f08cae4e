// Stand-in for the Unity player: the game's scenes as names, each with its root objects and the classes on them.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        /// <summary>A root object of a scene (or, named "Parent/Child", a child of one): its name and the classes (full names) put on it.</summary>
        public class Root
        {
            public string name;
            public string[] classes;
            /// <summary>The prefabs (Resources paths) that the scene hands to a field of a class on this root (several to an array field), under "Class.field".</summary>
            public Dictionary<string, string[]> prefabs = new Dictionary<string, string[]>();
            /// <summary>The scene objects (by name or path, as GameObject.Find takes it) that the scene hands to a field of a class on this root (or on a child of its prefab), under "Class.field": the object, or its component of the field's type.</summary>
            public Dictionary<string, string> objects = new Dictionary<string, string>();
            /// <summary>The prefab (a Resources path) whose copy the scene holds as this root, with its classes and children; null for a plain object.</summary>
            public string asset;
            /// <summary>The values that the scene sets on fields of a class on this root, under "Class.field".</summary>
            public Dictionary<string, object> values = new Dictionary<string, object>();
            /// <summary>The object's layer by name (null: the default layer) and its turn in the world (Euler angles).</summary>
            public string layer;
            public Vector3 eulerAngles;
            /// <summary>False for an object the scene holds inactive (a window the code opens): it wakes when the code shows it.</summary>
            public bool active = true;

            public Root(string name, params string[] classes) { this.name = name; this.classes = classes; }
        }

        static KeyValuePair<string, Root[]> Scene(string name, params Root[] roots) { return new KeyValuePair<string, Root[]>(name, roots); }

        /// <summary>The scenes in build order; index 0 is the boot scene.</summary>
        public static readonly List<KeyValuePair<string, Root[]>> All = new List<KeyValuePair<string, Root[]>>
        {
            Scene("Gateway", new Root("LuaGateway") { asset = "Gateway/LuaGateway" }),
            Scene("VersionCheck", new Root("VersionCheckEx") { asset = "VersionCheck/VersionCheckEx" }),
            Scene("Start", new Root("GlobalObject", "DalteRen", "SocketMessageCenter", "GuildManager", "SaveDataManager")
                {
                    objects = { ["DalteRen.dialogUI"] = "GlobalObject/dialogUI", ["DalteRen.popupTips"] = "GlobalObject/PopupTips", ["DalteRen.InvitationCodeUi"] = "GlobalObject/InvitationCodeUI", ["DalteRen.feedBack"] = "GlobalObject/FeedBackUI", ["DalteRen.DebugPanel"] = "GlobalObject/DebugPanel", ["DalteRen.EditMode"] = "GlobalObject/DebugPanel", ["DalteRen.buyResUpEmpireUI"] = "GlobalObject/buyResUpEmpireUI" },
                    values = { ["SocketMessageCenter.ShowSocket"] = true }
                },
                new Root("GlobalObject/dialogUI") { asset = "Start/DialogUI", active = false, layer = "Pop" }, new Root("GlobalObject/InvitationCodeUI") { asset = "Start/InvitationCodeUI", active = false },
                new Root("GlobalObject/FeedBackUI") { asset = "Start/FeedBackUI", active = false },
                // the waiting mask that outlives the scenes (DalteRen hides it outside the game too); 2dtest's own copy gives way to it
                new Root("GlobalObject/ProcessingMask", "ProcessingMask"),
                new Root("GlobalObject/buyResUpEmpireUI", "BuyResUpgradeEmpireUI") { active = false, layer = "Pop" },
                // the developer's tools: the editor's panel (shown in 2dtest in edit mode), the hard id's login, the version's and the user id's GUI
                new Root("GlobalObject/DebugPanel") { asset = "Start/DebugPanel", active = false }, new Root("DebugMode", "DebugMode") { objects = { ["DebugMode.txtHardID"] = "DebugMode/txtHardID" } },
                new Root("DebugMode/txtHardID", "UIInput"), new Root("DebugVersion", "DebugVersion"), new Root("UserIDEditor", "UserIDEditor"),
                new Root("GlobalObject/PopupTips", "UILabel", "UIFont", "PopupTips") { objects = { ["UILabel.font"] = "GlobalObject/PopupTips" }, values = { ["UIFont.dynamicFont"] = new Font(), ["PopupTips.m_MaxTipCount"] = 3, ["PopupTips.m_TipShowDuration"] = 3f } }, new Root("Log", "UILabel")),
            Scene("Login", new Root("LoginModeEx", "LoginModeEx") { objects = { ["LoginModeEx.btnEmail"] = "LoginModeEx/btnEmail", ["LoginModeEx.uiPopEmail"] = "LoginModeEx/uiPopEmail" } },
                // the e-mail button (shown on the E_333 site) and the e-mail login's window it opens
                new Root("LoginModeEx/btnEmail", "UnityEngine.BoxCollider", "UIButton", "UIButtonMessage") { active = false, objects = { ["UIButtonMessage.target"] = "LoginModeEx" }, values = { ["UIButtonMessage.functionName"] = "OpenPopEmail" } },
                new Root("LoginModeEx/uiPopEmail") { asset = "Login/PopEmail", active = false }),
            // the camera looks down the map's diagonal, from where WOECamera.Reset puts it, (20, 30, -20), toward the map's centre
            Scene("2dtest", new Root("WOECamera", "WOECamera") { eulerAngles = new Vector3(45f, -45f, 0f) },
                // the ground, the map's 44 x 44 cells at height 0: its collider on a child, as a touch takes the parent of the collider hit
                new Root("Ground") { layer = "Ground" }, new Root("Ground/Collider", "UnityEngine.BoxCollider") { layer = "Ground", values = { ["UnityEngine.BoxCollider.size"] = new Vector3(44f, 0f, 44f) } },
                new Root("CocGameManager", "CocGameManager")
                {
                    objects = { ["CocGameManager.commomUI"] = "UI/CommonUI", ["CocGameManager.buildUI"] = "UI/BuildUI", ["CocGameManager.ShopUI"] = "UI/ShopUIRoot", ["CocGameManager.realTrainUI"] = "UI/TrainingUIRoot", ["CocGameManager.heroUI"] = "UI/HeroUI", ["CocGameManager.buildingInfoUI"] = "UI/BuildingInfoUI", ["CocGameManager.battleChooseUI"] = "UI/BattleChooseUI", ["CocGameManager.battleUI"] = "UI/BattleUIRoot", ["CocGameManager.resultUI"] = "UI/ResultUI", ["CocGameManager.empireAndRankUI"] = "UI/EmpireAndRankUI", ["CocGameManager.AnnounceUI"] = "UI/NewsUI", ["CocGameManager.FriendUI"] = "UI/FriendUI", ["CocGameManager.ReplayUI"] = "UI/ReplayUI" }
                },
                new Root("SnsGameManager", "SnsGameManager"),
                new Root("SceneManager", "Prefabs", "BuildSceneManager", "BattleSceneManager", "PVPSceneManager", "ReplaySceneManager", "CustomMapSceneManager", "FriendSceneManager", "WonderSceneManager")
                {
                    prefabs = { ["Prefabs.prefabs"] = new[] { "Buildings/BID_TownCenter", "Buildings/BID_Hut", "Buildings/BID_GoldMine", "Buildings/BID_Farm", "Buildings/BID_GoldStorage",
                        "Buildings/BID_Barn", "Buildings/BID_Barracks", "Buildings/BID_MilitaryCamp", "Buildings/BID_Shrine", "Buildings/BID_ArcherTower", "Buildings/BID_EmpireCastle", "Buildings/NID_AppleTree", "Buildings/BID_RallyPoint", "Buildings/BID_Laboratory", "Buildings/BID_Smithy", "Buildings/BID_AlchemyFactory", "Buildings/TID_Bomb_Time", "Buildings/DID_DiaoSu", "Buildings/BID_Wall", "Buildings/BID_Dungeon_Castle", "Buildings/BID_Dungeon_HeroRally", "Avatar/HID_Mercenary", "Avatar/HID_Centurion", "Avatar/HID_Athena", "Avatar/HID_Anthony", "Buildings/BID_HellTower", "Buildings/BID_GuardianEagle", "Buildings/BID_SlimeTower" } }
                },
                new Root("AStarPath", "AStarPathMacro", "AStarPath"), new Root("MapManager", "MapManager"), new Root("MessageRouter", "MessageRouter"),
                new Root("ReplayManager", "ReplayManager"), new Root("BuildingAreaManager") { asset = "2dtest/BuildingAreaManager" }, new Root("RandomManager", "RandomManager"),
                new Root("EffectManager") { asset = "2dtest/EffectManager" }, new Root("WOEFileLog", "WOEFileLog"), new Root("WOEDataManager", "WOEDataManager"), new Root("Terrains", "DynamicTextureHelper"),
                new Root("ProcessingMask", "ProcessingMask"), new Root("NaturalManager", "NaturalManager"), new Root("SceneRoot"), new Root("CloudFadeUI", "UIPanel", "UnityEngine.Animation", "CloudFadeUI"),
                new Root("UI", "UIRoot"), new Root("UI/InGameUI"), new Root("UI/CommonUI") { asset = "2dtest/CommomUI", objects = { ["BOTrain.trainingUI"] = "UI/TrainingUIRoot" } }, new Root("UI/BuildingInfoUI") { asset = "2dtest/BuildingInfoUI" },
                new Root("UI/BuildUI", "BuildUI") { asset = "2dtest/BuildUI", objects = { ["BuildUI.shopUI"] = "UI/ShopUIRoot", ["BuildUI.OptionUI"] = "UI/OptionUI", ["BuildUI.share"] = "UI/ShareUI", ["BuildUI.battleChooseUI"] = "UI/BattleChooseUI", ["BuildUI.NewsUI"] = "UI/NewsUI", ["BuildUI.PlayerAvatarPanel"] = "UI/PlayerAvatarPanel", ["BuildUI.recAchPopup"] = "UI/RecAchPopup" } }, new Root("UI/PlayerAvatarPanel"),
                new Root("UI/RecAchPopup", "RecAchPopBubbleUI", "RecAchPopBubbleUIBounce"),
                new Root("UI/DailyGift", "UISprite", "TweenColor", "UnityEngine.BoxCollider", "DailyGiftChooser") { objects = { ["DailyGiftChooser.tweener"] = "UI/DailyGift", ["DailyGiftChooser.dailyGiftRoot"] = "UI" } },
                new Root("UI/NewsUI") { asset = "2dtest/NewsUI", active = false }, new Root("UI/EmpireAndRankUI") { asset = "2dtest/EmpireAndRankUI", active = false }, new Root("DeferredCardsCreator", "DeferredCardsCreator"),
                new Root("UI/ShopUIRoot") { asset = "2dtest/ShopUI" }, new Root("UI/AutoUIChooser") { asset = "2dtest/AutoUIChooser" },
                new Root("UI/TrainingUIRoot") { asset = "2dtest/TrainingUI", active = false },
                new Root("UI/HeroUI") { asset = "2dtest/HeroUI", active = false }, new Root("UI/UIItemDialogBox") { asset = "2dtest/UIItemDialogBox" }, new Root("UI/UIFortune") { asset = "2dtest/UIFortune" }, new Root("UI/UIItemPromptBox") { asset = "2dtest/UIItemPromptBox" }, new Root("UI/FriendUI") { asset = "2dtest/FriendUI", active = false }, new Root("UI/BattleChooseUI") { asset = "2dtest/BattleChooseUI", active = false }, new Root("UI/BattleUIRoot") { asset = "2dtest/BattleUI", active = false }, new Root("UI/ResultUI") { asset = "2dtest/ResultUI", active = false }, new Root("UI/ReplayUI") { asset = "2dtest/ReplayUI", active = false }, new Root("UI/LadderUI", "UILadderController"), new Root("UI/OptionUI") { asset = "2dtest/OptionUI", active = false, objects = { ["OptionUI.helpUI"] = "UI/HelpUI" } }, new Root("UI/HelpUI") { asset = "2dtest/HelpUI", active = false }, new Root("UI/ShareUI") { asset = "2dtest/ShareUI", active = false }, new Root("ObjectUI") { asset = "2dtest/ObjectUIPoolManager" },
                new Root("UI/CustomDialogUI") { asset = "2dtest/CustomDialogUI" },
                new Root("UI/SweepUI", "SweepUI"),
                new Root("RecAchArrowRoot", "RecAchArrowRoot"), new Root("NewUIManager", "NewUIManager") { objects = { ["NewUIManager.UIRoot"] = "UI" } },
                new Root("UI/ChatManager") { asset = "2dtest/ChatManager" }, new Root("UI/myChat") { asset = "2dtest/myChat" }, new Root("UI/Tutorial") { asset = "2dtest/Tutorial" }, new Root("FixedBuildingHelper", "DalsaVan.FixedBuildingHelper"), new Root("NewChatManagerV2", "NewChatManagerV2", "ScrollView") { objects = { ["NewChatManagerV2.scrollControl"] = "NewChatManagerV2", ["NewChatManagerV2.SoldierSelect"] = "UI/ChatManager/SoldierSelect", ["NewChatManagerV2.globalGrid"] = "NewChatManagerV2/globalGrid", ["NewChatManagerV2.msgGrid"] = "NewChatManagerV2/msgGrid", ["NewChatManagerV2.VisitSelect"] = "NewChatManagerV2/VisitSelect" },
                    prefabs = { ["NewChatManagerV2.pfbWorldChat"] = new[] { "2dtest/NewWorldMsgChat" }, ["NewChatManagerV2.pfbChat"] = new[] { "2dtest/NewChatMessage" } },
                    values = { ["ScrollView.clipMoveShow"] = new AnimationClip { name = "MoveShow" }, ["ScrollView.clipMoveHide"] = new AnimationClip { name = "MoveHide" } } }, new Root("NewChatManagerV2/globalGrid"),
                new Root("NewChatManagerV2/msgGrid"), new Root("NewChatManagerV2/VisitSelect") { asset = "2dtest/PopNewChatSelect" }, new Root("UI/GlobalTimerManager") { asset = "2dtest/GlobalTimerManager" }),
            Scene("GfanStart", new Root("GlobalObject", "DalteRen", "GfanProxy", "SocketMessageCenter", "GuildManager", "SaveDataManager"), new Root("Log", "UILabel")),
            Scene("AnimTest", new Root("AnimationTest", "AnimationTest") { prefabs = { ["AnimationTest.charPrefab"] = new[] { "AnimTest/Character" }, ["AnimationTest.buildPrefab"] = new[] { "AnimTest/Building" } } }),
            Scene("ItemFactory", new Root("UIItemFactoryTest", "UIItemFactoryTest")
                {
                    objects = { ["UIItemFactoryTest.rootConfigGrids"] = "UIItemFactoryTest/rootConfigGrids", ["UIItemFactoryTest.popupList"] = "UIItemFactoryTest/popupList", ["UIItemFactoryTest.btnEnhancement"] = "UIItemFactoryTest/btnEnhancement" }
                },
                new Root("UIItemFactoryTest/rootConfigGrids", "UIGrid"), new Root("UIItemFactoryTest/popupList", "UIPopupList") { values = { ["UIPopupList.items"] = new List<string> { "hero_recovery" } } },
                new Root("UIItemFactoryTest/btnEnhancement", "UIEventListener")),
            Scene("ForgeEditor", new Root("UIStrengthenViewTest", "UIStrengthenViewTest")),
        };
    }
}
