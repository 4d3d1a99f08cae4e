using System;
using System.Reflection;
using protocol.s2c;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The new chat as NewChatManagerV2 runs it with the game's NewChatMessage views.
    /// </summary>
    public class ChatTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        /// <summary>Gives each null GameObject or component field of owner a blank object, as a scene hands them over.</summary>
        static T Blanks<T>(T owner) where T : Component
        {
            for (Type t = owner.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    Type type = f.FieldType;
                    if (f.GetValue(owner) != null || type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                        continue;
                    GameObject go = new GameObject(f.Name);
                    go.transform.parent = owner.transform;
                    f.SetValue(owner, type == typeof(GameObject) ? go : type == typeof(Transform) ? (object)go.transform : go.AddComponent(type));
                }
            return owner;
        }

        [Fact]
        public void GuildMessageAddedIsShownInTheList()
        {
            PlayerData player = PlayerManager.instance.Player;
            player.GUID = "me";
            player.GuildInfo.HasGuild = true;
            player.GuildInfo.GuildID = "g-1";
            player.GuildInfo.GuildName = "Legion";
            Blanks(new GameObject("SaveDataManager").AddComponent<SaveDataManager>());
            if (null == DalteRen.instance)
            {
                // the Start scene's hub, whose clock the messages' times read
                new GameObject("Log").AddComponent<UILabel>();
                GameObject hub = new GameObject("GlobalObject");
                hub.SetActive(false);
                Blanks(hub.AddComponent<DalteRen>());
                hub.SetActive(true);
            }

            GameObject chatPrefab = new GameObject("ChatMessage");
            chatPrefab.AddComponent<BoxCollider>();
            NewChatMessage view = Blanks(chatPrefab.AddComponent<NewChatMessage>());
            view.SpecialIcon.gameObject.AddComponent<IxleRia.BuiltInAtlasHelper>();
            // the avatar prefab that the login's avatar bundle holds
            GameObject avatarPrefab = new GameObject(LoadPrefabManager.PlayerAvatarName);
            avatarPrefab.SetActive(false);
            avatarPrefab.AddComponent<BoxCollider>();
            Blanks(avatarPrefab.AddComponent<PlayerAvatar>());
            avatarPrefab.SetActive(true);
            typeof(LoadPrefabManager).GetField("dicPrefabs", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(LoadPrefabManager.instance,
                new System.Collections.Generic.Dictionary<string, GameObject> { { LoadPrefabManager.PlayerAvatarName, avatarPrefab } });
            EventsTests.LoadTable(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "cnf_client_game_settings");
            EventsTests.LoadTable(Conf.BaseConf<Conf.GameplayConfManager>.Instance, "cnf_gameplay");
            EventsTests.LoadTable(Conf.BaseConf<Conf.CnfPlayerAvatarManager>.Instance, "cnf_avatar-cnf_avatar_frame-cnf_avatar_title");
            NewChatManagerV2 chat = Blanks(new GameObject("ChatUI").AddComponent<NewChatManagerV2>());
            chat.pfbChat = chatPrefab;

            Scmd11150 msg = new Scmd11150();
            msg.e_message = "attack at dawn";
            msg.c0_player_id = "p-2";
            msg.c1_player_name = "Bob";
            msg.d_message_id = "m-1";
            msg.b_sendTime = 100;
            msg.c2_player_rank = 2;
            NewChatManagerV2.instance.AddMessage(msg);

            Assert.Single(chat.messageList);
            NewChatMessage shown = chat.messageList[0];
            Assert.Equal("m-1", shown.MessageId);
            Assert.Equal("p-2", shown.PlayerId);
            Assert.Equal("attack at dawn", shown.lblMessage.text);
            Assert.Same(chat.msgGrid.transform, shown.transform.parent);
        }
    }
}
