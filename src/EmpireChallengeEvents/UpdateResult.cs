/*
 * Reports the outcome of an empire challenge battle to "union.updateEmpireChallenge" and applies
 * the reply. The outcome is gold, oil, gem, stars and the challenge's unique id. On success it
 * syncs resources, registers loot items and stores the remaining count and stars. Some failure
 * codes sync only resources or the count, and other codes trigger a reset. In every case the
 * result UI is then told whether the battle succeeded and is given the first loot item, if there
 * is one.
 */
using System.Collections.Generic;

namespace EmpireChallengeEvents
{
    [CustomAttributes.DiamondApiObtain]
    public class UpdateResult : CommonSnsEvent
    {
        /// <summary>
        /// Stays null unless setLootItems ran, which happens only for code 0. The result call
        /// checks for null before indexing.
        /// </summary>
        private List<Inv.Item> mLoots;
        /// <summary>
        /// The short parameters map in order to the "gold", "oil", "gem" and "star" fields.
        /// </summary>
        public UpdateResult(int g, int f, int d, int s, LevelSaveData.Challenge challenge)
            : base("union.updateEmpireChallenge")
        {
            addJsonData("gold", g);
            addJsonData("oil", f);
            addJsonData("gem", d);
            addJsonData("star", s);
            addJsonData("id", challenge.UniqueId);
        }

        protected override void response(int code)
        {
            switch (code)
            {
                case 0:
                    setRes();
                    setLootItems();
                    PlayerData player = PlayerManager.instance.Player;
                    player.EmpireChallengeCount = GetInteger("usr_cnt");
                    player.EmpireChallengeStars = GetInteger("star");
                    setFlurryStar(player.EmpireChallengeStars);
                    break;
                case -1:
                    // Even when the player has no guild, resources are synced from the reply.
                    setRes();
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.HM_JOINGUILDTIP);
                    break;
                case -2:
                case -5:
                    setRes();
                    // Codes -2 and -5 sync resources and the remaining count, then show the
                    // no-count tip.
                    PlayerManager.instance.Player.EmpireChallengeCount = GetInteger("usr_cnt");
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.IET_EMPIRECHALL_NOCOUNT);
                    break;
                default:
                    // For unlisted codes nothing from the reply is applied before the reset.
                    DalteRen.instance.MessageNeedReset(code, 0);
                    break;
            }
            // Only the first loot item reaches the UI. With no loot, or any nonzero code, null is
            // passed.
            CocGameManager.instance.resultUI.ResultCome(code == 0, mLoots != null && mLoots.Count > 0 ? mLoots[0] : null);
        }

        private void setRes()
        {
            PlayerData player = PlayerManager.instance.Player;
            int g = GetInteger("gold");
            int f = GetInteger("oil");
            // Gold and oil are clamped to the range 0 to storage capacity. For example, a reply of
            // 12000 gold with a capacity of 10000 stores 10000. Gems are not clamped.
            player.InitGold(UnityEngine.Mathf.Clamp(g, 0, player.GetGoldMax()));
            player.InitFood(UnityEngine.Mathf.Clamp(f, 0, player.GetFoodMax()));
            player.InitGem(GetInteger("gem"));
            // When the settings flag is on, the clamped gold and food totals are also passed to
            // BattleLoot.
            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
                DalteRen.instance.BattleLoot(player.GetGold(), player.GetFood());
        }

        private void setLootItems()
        {
            // Each deserialized item is registered with the item manager and also kept in mLoots
            // for the result UI.
            mLoots = ItemDataManager.Instance.deserializeItems(RecvData["items"]);
            foreach (Inv.Item mLoot in mLoots)
            {
                ItemDataManager.Instance.setRecvItem(mLoot);
            }
        }

        private void setFlurryStar(int star)
        {
            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.DonateEmpireStar, "star", star.ToString());
        }

    }
}
