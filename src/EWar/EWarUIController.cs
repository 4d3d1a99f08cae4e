/*
 * Entrance controller for the union war UI, loaded from Resources and kept as one static instance
 * that Reinit can refresh. Init hides the entrance button when settings turn EWar off and disables
 * it when the player has no guild. Otherwise it enables the button, reads the EWar config and
 * loads calendar data. An entrance click reloads the calendar data, then opens the panel for the
 * active calendar state: sign-up, next sign-up, battle map, settlement, free or statistics.
 */
using UnityEngine;
using System;

namespace EWar
{
    [ExecuteInEditMode]
    public class EWarUIController : MonoBehaviour
    {
        public GameObject uiRoot;
        public UIButtonEx btnEWarEntrance;
        
        Conf.EWarConfManager.EWarUnionConf mEWarCfg = null;
        EWarData.UnionWarData mEWarData = null;

        /// <summary>
        /// Set by Open and cleared in OnDestroy; Reinit does nothing while it is null.
        /// </summary>
        static EWarUIController sInstance = null;

        public static void Open(Transform uiRoot)
        {
            EWarUIController pfb = Resources.Load<EWarUIController>("EWar/EWarUIController");
            sInstance = Instantiate<EWarUIController>(pfb);
            sInstance.transform.SetParent(uiRoot);
            sInstance.transform.localPosition = Vector3.zero;
            sInstance.transform.localScale = Vector3.one;
            sInstance.Init();
        }

        public static void Reinit()
        {
            if (null == sInstance)
            {
                return;
            }
            sInstance.Init();
        }

        void OnDestroy()
        {
            sInstance = null;
        }

        void Init()
        {
            if (false == Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasEWar)
            {
                btnEWarEntrance.gameObject.SetActive(false);
                return;
            }

            // Guild membership is checked on each Init, so a Reinit after joining or leaving a
            // guild updates the button.
            if (false == PlayerManager.instance.Player.GuildInfo.HasGuild)
            {               
                btnEWarEntrance.Disable();
                return;
            }
            btnEWarEntrance.Enable();
            mEWarCfg = Conf.BaseConf<Conf.EWarConfManager>.Instance.Data;
            Gof.Singleton<EWarDataManager>.Instance.LoadUsrEWarCalendarData(OnEWarDataLoaded);
        }

        void OnEWarDataLoaded()
        {
            mEWarData = Gof.Singleton<EWarDataManager>.Instance.Data;
        }

        void OnEntranceClick()
        {
            if (false == PlayerManager.instance.Player.GuildInfo.HasGuild)
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.PMT_JOIN_GUILD);
                return;
            }
            // Data is reloaded on each click, so DoEntrance works from the current state.
            Gof.Singleton<EWarDataManager>.Instance.LoadUsrEWarCalendarData(DoEntrance);
        }

        void Update()
        {

        }

        void DoEntrance()
        {
            mEWarData = Gof.Singleton<EWarDataManager>.Instance.Data;

            EWarData.CalendarState state = Gof.Singleton<EWarDataManager>.Instance.ActiveCalendar;
            // With no active calendar entry, no panel opens.
            if (null == state)
            {
                return;
            }

            bool bOpenNextSignup = false;            
            // Panels open under the shop UI's parent.
            Transform uiRoot = CocGameManager.instance.ShopUI.transform.parent;

            // The order matters: during sign-up the sign-up panel opens whatever is_sign_up is. In
            // any later state, an unsigned player gets the next sign-up panel instead of that
            // state's panel. Ready and battle both open the battle map, and a state that matches
            // none opens nothing.
            if (EWarData.EWarStateSk.signup.ToString().Equals(state.state))
            {
                EWarSignUp.Open(uiRoot);
            }
            else if (mEWarData.is_sign_up <= 0) // need to sign up, but didnt status
            {
                bOpenNextSignup = true;
            }
            else if (EWarData.EWarStateSk.ready.ToString().Equals(state.state))
            {
                EWarBattleMap.AsyncOpen(uiRoot);
            }
            else if (EWarData.EWarStateSk.battle.ToString().Equals(state.state))
            {
                EWarBattleMap.AsyncOpen(uiRoot);
            }
            else if (EWarData.EWarStateSk.settlement.ToString().Equals(state.state))
            {
                EWarSettlement.Open(uiRoot);
            }
            else if (EWarData.EWarStateSk.free.ToString().Equals(state.state))
            {
                EWarFree.Open(uiRoot);
            }
            else if (EWarData.EWarStateSk.statistics.ToString().Equals(state.state))
            {
                EWarStatistics.Open(uiRoot);
            }

            if (bOpenNextSignup)
            {
                EWarNextSignUp.Open(uiRoot);
            }
        }
    }
}
