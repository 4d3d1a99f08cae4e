/*
 * Drives a PvP challenge through its server round trips. ChallengePlayer sends the challenge; a
 * successful reply stores the opponent and battle data, and a cloud fade then runs StartPvpBattle.
 * StartPvpBattle switches the scene and requests the opponent's role data, whose reply loads the
 * opponent's blessing items and base and readies the battle. SaveChallengeLog sends the result and
 * EndBattle the closing status, and the end reply unregisters the manager from the proxy. Replies
 * reach Process through the base class and are then passed on to attached observers.
 */
using UnityEngine;
using Conf;

namespace Pvp
{
    public class ChallengeManager : AbstractManager
    {
        #region constant

        #endregion

        #region interface
        public static ChallengeManager Instance
        {
            get
            {
                ChallengeManager mgr = null;

                // Init returns null while UISingletonManager does not exist, so callers can
                // receive null.
                if (null == _instance)
                {
                    mgr = Init<ChallengeManager>();
                }
                else
                {
                    mgr = _instance as ChallengeManager;
                }
                return mgr;
            }
        }

        /// <summary>
        /// Clear all of the infos in the manager.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }

        public void ChallengePlayer(PlayerRankData opponent)
        {
            // Only one challenge can be pending: a second call before the reply arrives does
            // nothing.
            ChallengeEvent evt = GetSendEvent<ChallengeEvent>();
            if (null != evt)
                return;

            NSSnsProxy.SnsReceived eHandler = new NSSnsProxy.SnsReceived(snsReceived);
            // The listener is added once per challenge; PvpEndBattleHandler calls removeListener
            // when the battle ends.
            NSSnsProxy.Instance.addListener(eHandler, false);

            evt = new ChallengeEvent();
            evt.SetOpponent(opponent);
            SendEvent(evt);
        }

        public void SaveChallengeLog(int star, int score)
        {
            PvpBattleLogEvent evt = new PvpBattleLogEvent();
            evt.SetBattleData(star, score);
            SendEvent(evt);
        }

        public void GetOpponentRoleData()
        {
            GetOpponentEvent evt = new GetOpponentEvent();
            evt.SetRequestData();
            SendEvent(evt);
        }

        public void EndBattle()
        {
            // Cleared here and set again only when the end-battle reply arrives.
            SetRoleVatEvent.sReceived = false;
            PvpEndBattleEvent evt = new PvpEndBattleEvent();
            evt.SetStatusData(UserStatus.US_Offline);
            SendEvent(evt);
        }

        public void StartPvpBattle()
        {
            // The scene switch comes first. GetOpponentEvent then reads the opponent GUID that
            // PvpChallengeHandler set.
            CocGameManager.instance.BuildToChallenge();
            GetOpponentRoleData();
        }


        #endregion

        #region implement
        protected override void Process(NSSnsEvent evt)
        {
            if (evt is ChallengeEvent)
                PvpChallengeHandler(evt);
            else if (evt is GetOpponentEvent)
                PvpGetOpponentHandler(evt);
            else if (evt is PvpBattleLogEvent)
                PvpBattleLogHandler(evt);
            else if (evt is PvpEndBattleEvent)
                PvpEndBattleHandler(evt);
        }

        private void PvpInfoHandler(NSSnsEvent evt)
        {
            PvpInfoEvent recvEvt = null;
            recvEvt = evt as PvpInfoEvent;

            if (null == recvEvt)
                return;
        }

        private void PvpChallengeHandler(NSSnsEvent evt)
        {
            ChallengeEvent recvEvt = null;
            recvEvt = evt as ChallengeEvent;

            if (null == recvEvt)
                return;

            // On code 0 the battle state is rebuilt from the reply, and loot, battle time and the
            // extra chest start from zero or null.
            if (recvEvt.Data.code == 0)
            {
                SnsGameManager.instance.battleType = SnsGameManager.BattleType.Challenge;
                PlayerData player = PlayerManager.instance.Player;
                BattleData battleData = PlayerManager.instance.battleData;
                player.SyncServerData(recvEvt.Data.svRes);
                PlayerManager.instance.Opponent.GUID = recvEvt.Data.info.opponent_id;
                battleData.BattleID = recvEvt.Data.info.battle_id;
                battleData.AttackPoints = recvEvt.Data.info.attack;
                battleData.BeAttackPoints = recvEvt.Data.info.beattack;
                battleData.ExtraAwards = recvEvt.Data.info.extra_awards;
                battleData.ExtraChest = null;
                battleData.WarPoints = recvEvt.Data.info.attack_honor;
                battleData.LootGold = 0;
                battleData.LootOil = 0;
                battleData.BattleTime = 0;

                player.vip.SetNumber(recvEvt.Data.privilege.type, recvEvt.Data.privilege.number);
                player.vip.challenge_times = recvEvt.Data.challenge_times;
                
                CloudFadeUI.instance.FadeIn();
                // The battle starts when the fade animation ends, not immediately.
                CloudFadeUI.instance.animEndDelegate = this.StartPvpBattle;
            }
            else
            {
                ChallengeEvent.ChallengeErr err = ChallengeEvent.ChallengeErr.Pvp_None;
                // For a non-zero code, the ChallengeErr name selects the tip text, shown in red.
                err = (ChallengeEvent.ChallengeErr)(recvEvt.Data.code);
                string tipStr = Conf.LangMappingKeys.GetString(err.ToString());
                DalteRen.instance.popupTips.PushTip(tipStr,Color.red);
            }
        }

        private void PvpGetOpponentHandler(NSSnsEvent evt)
        {
            GetOpponentEvent recvEvt = null;
            recvEvt = evt as GetOpponentEvent;

            if (null == recvEvt)
                return;

            // Blessing items for the hero, buildings and army are updated before InitBattleData
            // and ReadyForChallenge use the rest of the reply.
            SendGetEquipsEvent.EquipsData data = recvEvt.BlessingData;
			
			BlessingItemManager.Instance.UpdateItem(data.equip, BlessingItemManager.ItemPlace.InHero, false);
			BlessingItemManager.Instance.UpdateItem(data.build, BlessingItemManager.ItemPlace.InBuilding, false);
			BlessingItemManager.Instance.UpdateItem(data.army, BlessingItemManager.ItemPlace.InArmy, false);
			
            recvEvt.InitBattleData();
			SnsGameManager.instance.ReadyForChallenge(recvEvt.BuildData);
        }

        private void PvpBattleLogHandler(NSSnsEvent evt)
        {
            PvpBattleLogEvent recvEvt = null;
            recvEvt = evt as PvpBattleLogEvent;

            if (null == recvEvt)
                return;
        }

        private void PvpEndBattleHandler(NSSnsEvent evt)
        {
            PvpEndBattleEvent recvEvt = null;
            recvEvt = evt as PvpEndBattleEvent;

            if (null == recvEvt)
                return;
            SetRoleVatEvent.sReceived = true;
            NSSnsProxy.Instance.removeListener(this);
        }

        #endregion
    }
}
