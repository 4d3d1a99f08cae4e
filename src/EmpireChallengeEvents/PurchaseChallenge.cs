/*
 * Buys an extra empire challenge through "union.buyChallenge", sending the guild's current donate
 * count. The response raises the local donate count on success and shows a tip for each known
 * failure code. For every code, the gem balance is then reloaded from the reply and the processing
 * mask is hidden.
 */
namespace EmpireChallengeEvents
{
    [CustomAttributes.DiamondApiConsume]
    public class PurchaseChallenge : CommonSnsEvent
    {
        /// <summary>
        /// Used only as the "gem" value of the analytics event logged on success.
        /// </summary>
        private int mOutgo;

        public PurchaseChallenge(int outgo)
            : base("union.buyChallenge")
        {
            mOutgo = outgo;
            PlayerData player = PlayerManager.instance.Player;
            // The count is read when the event is built, so the server receives the value from
            // before this purchase. A success then adds one locally.
            addJsonData("cnt", player.GuildInfo.EmpireChallengeDonateCount);
        }

        protected override void response(int code)
        {
            PlayerData player = PlayerManager.instance.Player;
            switch (code)
            {
                case 0:
                    player.GuildInfo.EmpireChallengeDonateCount++;
                    FlurryManager.Instance.LogEvent
                        (FlurryManager.FEvent.DonateEmpire,
                        "gem", mOutgo.ToString());
                    break;
                case -1:
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.HM_JOINGUILDTIP);
                    break;
                case -2:
                case -3:
                case -4:
                case -5:
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_NOTENOUGHDIOMAND);
                    break;
                case -6:
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.IET_EMPIRECHALL_DONATE_FULL);
                    break;
                case -10:
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.IET_EMPIRECHALL_DONATEFAIL);
                    break;
                default:
                    DalteRen.instance.MessageNeedReset(code, 0);
                    break;
            }
            // This runs after the switch for failures too, so the gem total is reset from the
            // reply's "gem" whatever the code.
            player.InitGem(GetInteger("gem"));
            ProcessingMask.Hide();
        }
    }
}
