// Stand-in for the Unity player: the game's scenes as names, each with its root objects and the classes on them.
using System.Collections.Generic;

namespace Player
{
    public static class Scenes
    {
        /// <summary>A root object of a scene (or, named "Parent/Child", a child of one): its name and the classes (full names) put on it.</summary>
        public class Root
        {
            public string name;
            public string[] classes;
            /// <summary>The prefabs (Resources paths) that the scene hands to an array field of a class on this root, under "Class.field".</summary>
            public Dictionary<string, string[]> prefabs = new Dictionary<string, string[]>();

            public Root(string name, params string[] classes) { this.name = name; this.classes = classes; }
        }

        static KeyValuePair<string, Root[]> Scene(string name, params Root[] roots) { return new KeyValuePair<string, Root[]>(name, roots); }

        /// <summary>The scenes in build order; index 0 is the boot scene.</summary>
        public static readonly List<KeyValuePair<string, Root[]>> All = new List<KeyValuePair<string, Root[]>>
        {
            Scene("Gateway", new Root("LuaGateway", "LuaFramework.LuaGateway")),
            Scene("VersionCheck", new Root("VersionCheckEx", "VersionCheckEx")),
            Scene("Start", new Root("GlobalObject", "DalteRen", "SocketMessageCenter", "GuildManager", "SaveDataManager"), new Root("Log", "UILabel")),
            Scene("Login", new Root("LoginModeEx", "LoginModeEx")),
            Scene("2dtest", new Root("WOECamera", "WOECamera"), new Root("CocGameManager", "CocGameManager"), new Root("SnsGameManager", "SnsGameManager"),
                new Root("SceneManager", "Prefabs", "BuildSceneManager", "BattleSceneManager", "PVPSceneManager", "ReplaySceneManager", "CustomMapSceneManager", "FriendSceneManager", "WonderSceneManager")
                {
                    prefabs = { ["Prefabs.prefabs"] = new[] { "Buildings/BID_TownCenter", "Buildings/BID_Hut", "Buildings/BID_GoldMine", "Buildings/BID_Farm", "Buildings/BID_GoldStorage",
                        "Buildings/BID_Barn", "Buildings/BID_Barracks", "Buildings/BID_MilitaryCamp", "Buildings/BID_Shrine", "Buildings/BID_ArcherTower", "Buildings/BID_EmpireCastle", "Buildings/NID_AppleTree", "Buildings/BID_RallyPoint" } }
                },
                new Root("AStarPath", "AStarPathMacro", "AStarPath"), new Root("MapManager", "MapManager"), new Root("MessageRouter", "MessageRouter"),
                new Root("ReplayManager", "ReplayManager"), new Root("BuildingAreaManager", "BuildingAreaManager"), new Root("RandomManager", "RandomManager"),
                new Root("EffectManager", "EffectManager"), new Root("WOEFileLog", "WOEFileLog"), new Root("WOEDataManager", "WOEDataManager"), new Root("Terrains", "DynamicTextureHelper"),
                new Root("ProcessingMask", "ProcessingMask"), new Root("NaturalManager", "NaturalManager"), new Root("SceneRoot"), new Root("CloudFadeUI", "UIPanel", "UnityEngine.Animation", "CloudFadeUI"),
                new Root("UI", "UIRoot"), new Root("UI/InGameUI"), new Root("UI/ChatManager", "ChatManager"), new Root("UI/Tutorial", "TutRoot"), new Root("NewChatManagerV2", "NewChatManagerV2")),
            Scene("GfanStart", new Root("GlobalObject", "DalteRen", "GfanProxy", "SocketMessageCenter", "GuildManager", "SaveDataManager"), new Root("Log", "UILabel")),
            Scene("AnimTest", new Root("AnimationTest", "AnimationTest")),
            Scene("ItemFactory", new Root("UIItemFactoryTest", "UIItemFactoryTest")),
            Scene("ForgeEditor", new Root("UIStrengthenViewTest", "UIStrengthenViewTest")),
        };
    }
}
