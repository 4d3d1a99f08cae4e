/*
 * Fetches the player's empire challenge state from "union.getUserChallenge" and copies the
 * challenge count, guild donate count and cooldown onto the current player. The work is in the
 * static SetChallengeResponse, so any caller holding a response table can apply one. It first
 * refreshes the player data for every result code. Then, only when the check flag is set, it acts
 * on the code: code 0 starts the battle, and the other codes close the cloud fade and show a tip
 * or reset.
 */
using System;
using System.Collections;

namespace EmpireChallengeEvents
{
    public class GetChallengeData : CommonSnsEvent
    {
        /// <summary>
        /// When true, the response also acts on the result code by entering battle or showing a
        /// tip. When false, only the player's challenge fields are refreshed.
        /// </summary>
        public bool mCheck;
        public GetChallengeData(bool check)
            : base("union.getUserChallenge")
        {
            mCheck = check;
        }

        public GetChallengeData()
            : this(false)
        {
        }

        protected override void response(int code)
        {
            SetChallengeResponse(mCheck,code,mResponseData);
        }

        public static void SetChallengeResponse(bool bCheck,int code, Hashtable rcHs)
        {
            PlayerData player = PlayerManager.instance.Player;
            // The update timestamp is taken before any branch, so even a failed reply marks the
            // data as refreshed at the current server time.
            player.EmpireChallengeUpdateTimestamp = (int)DalteRen.instance.GetServerTime();
            // Codes 0 and -2 both carry the counts and clear any cooldown.
            if (code == 0 || code == -2)
            {
                player.EmpireChallengeCount = Convert.ToInt32(rcHs["usr_cnt"]);
                player.GuildInfo.EmpireChallengeDonateCount = Convert.ToInt32(rcHs["donate_cnt"]);
                player.EmpireChallengeCooldown = 0;
            }
            else if (code == -10)
            {
                // Code -10 carries the counts like -2, and also sets the cooldown from "need_ts".
                player.EmpireChallengeCount = Convert.ToInt32(rcHs["usr_cnt"]);
                player.GuildInfo.EmpireChallengeDonateCount = Convert.ToInt32(rcHs["donate_cnt"]);
                player.EmpireChallengeCooldown = Convert.ToInt32(rcHs["need_ts"]);
            }
            else
            {
                // Any other code writes fixed values, because the reply is not read for counts: a
                // count of 999, a donate count of -1 and this cooldown.
                player.EmpireChallengeCount = 999;
                player.GuildInfo.EmpireChallengeDonateCount = -1;
                player.EmpireChallengeCooldown = 0x15180;
            }

            // The player fields above are already updated, so returning here skips only the UI
            // reaction.
            if (!bCheck){
                return;
            }

            switch (code)
            {
                case 0:
                    CocGameManager.instance.BuildToBattle();
                    FlurryManager.Instance.LogEvent(FlurryManager.FEvent.ChallengeEmpireDungeon);
                    break;
                case -1:
                    CloudFadeUI.instance.FadeOut();
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.HM_JOINGUILDTIP);
                    break;
                case -2:
                // Codes -2 and -10 share the no-count tip, even though -10 also set a cooldown
                // above.
                case -10:
                    CloudFadeUI.instance.FadeOut();
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.IET_EMPIRECHALL_NOCOUNT);
                    break;
                default:
                    DalteRen.instance.MessageNeedReset(code, 0);
                    break;
            }
        }
    }
}
