/*
 * A singleton that starts replays of union war battles. StartReplay stores the caller's callback
 * and queues a replay-data request for a battle id. A reply with code 0 saves the result and
 * starts the cloud fade-in. When the fade-in ends, the result's battle id and opponent nickname
 * are set, the scene switches to replay, and the callback runs.
 */
using UnityEngine;
using System;

namespace EWar
{
    public class EWarReplayManager : Gof.Singleton<EWarReplayManager>
    {
        /// <summary>
        /// Each StartReplay replaces this callback, so only the most recent caller is notified.
        /// </summary>
        Action mActDlg;
        EWarBattleReplayDataEvent.ResultData mResult;

        public void StartReplay(string battle_id,Action dlg)
        {
            mActDlg = dlg;
            var ev = new EWarBattleReplayDataEvent();
            ev.SetBattleId(battle_id);
            ev.SetSnsDlg(OnSnsReplayDataReceived);
            NSSnsProxy.Instance.addToSendQueue(ev);
        }

        void OnSnsReplayDataReceived(NSSnsEvent evt)
        {
            if (evt is EWarBattleReplayDataEvent)
            {
                var ev = evt as EWarBattleReplayDataEvent;
                // With a non-zero code nothing happens: there is no fade and the callback is not
                // called.
                if (ev.code == 0)
                {
                    mResult = ev.Data;

                    CloudFadeUI.instance.FadeIn();
                    CloudFadeUI.instance.animEndDelegate = OnCloudFadeInEnd;
                }
            }
        }

        void OnCloudFadeInEnd()
        {
            // Without a result the fade is undone and no replay starts.
            if (mResult == null)
            {
                CloudFadeUI.instance.FadeOut();
                return;
            }

            // The map flag, battle id and opponent nickname are all set before BuildToReplay is
            // called.
            DalsaVan.VirtualSceneSimulator.Instance.InEWarMap = true;
            PlayerManager.instance.battleData.BattleID = mResult.battle_id;
            PlayerManager.instance.Opponent.SetNickName(mResult.nickname);
            CocGameManager.instance.BuildToReplay();

            if (mActDlg != null)
            {
                mActDlg();
            }
        }
    }
}
