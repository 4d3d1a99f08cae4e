/*
 * Asks "union.levelupV2" to raise the guild level. It sends the current level and shows the
 * processing mask while waiting. On success it raises the local level, updates the chat label when
 * the new chat is off, and shows a dialog listing challenges unlocked at the new level. It also
 * applies the resource changes from the reply. Whatever the code, the mask is hidden and the
 * empire UI is closed.
 */
using Conf;

namespace EmpireEvents
{
    [CustomAttributes.EmpireApiStarConsume]
    public class Levelup : CommonSnsEvent
    {
        public Levelup()
            : base("union.levelupV2")
        {
            addJsonData("level", PlayerManager.instance.Player.GuildInfo.Level);
            ProcessingMask.Show();
        }
        public class LevelUpData
        {
            /// <summary>
            /// Mirrors the success reply, with "star" and "res" bound to fields by their server
            /// names.
            /// </summary>
            public int code;
            [SgJson.ServerName("star")]
            public int star;
            [SgJson.ServerName("res")]
            public ServerResData svRes;
        }

        private LevelUpData mDcData;
        protected override void response(int code)
        {
            PlayerData player = PlayerManager.instance.Player;
            // The cached guild detail is dropped before the switch, so it is dropped on failure as
            // well.
            EmpireDataCache.RemoveGuildDetailData(player.GuildInfo.GuildID);
            switch (code)
            {
                case 0:
                    // The increment comes first, so nGuildLevel holds the new level.
                    int nGuildLevel = ++player.GuildInfo.Level;
                    if (!Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat)
                    {
                        ChatManager.instance.GuildLevel.text = nGuildLevel.ToString();
                    }

                    string title = string.Format(LangMappingKeys.IET_DLG_LEVELUPSUCCESSTEXT1, 14 + nGuildLevel);
                    foreach (var c in LevelSaveData.Instance.m_Challenges)
                    {
                        // The second entry of m_Limits is read as the required guild level, and
                        // challenges with fewer than two limits count as 0. For example, limits
                        // {3, 5} and a new level of 5 add that map's name to the dialog.
                        int limitsLen = c.m_Limits == null?0:c.m_Limits.Length;
                        int limitGuildLevel = (limitsLen>1)? c.m_Limits[1] : 0;
                        if (limitGuildLevel == nGuildLevel)
                        {
                            title += "\n" + string.Format(LangMappingKeys.IET_DLG_LEVELUPSUCCESSTEXT2, LangMappingKeys.GetString("ECN_" + c.m_MapId));
                        }
                    }
                    DalteRen.instance.dialogUI.InitSimple(title, LangMappingKeys.IET_DLG_LEVELUPSUCCESSTITLE);

                    // The reply is parsed into LevelUpData only on success, so resources change
                    // only then.
                    mDcData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<LevelUpData>(RecvData);
                    PlayerManager.instance.Player.ChangeResByServerData(mDcData.svRes);
                    break;
                default:
                    DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.IET_DLG_LEVELUPFAILED);
                    break;
            }
            ProcessingMask.Hide();
            // Closes the empire UI by message name, whether or not the level-up worked.
            CocGameManager.instance.empireAndRankUI.SendMessage("OnCloseClick");
        }
    }
}
