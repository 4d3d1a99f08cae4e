/*
 * Sign-up panel for a union war, built on EWarBaseState. When play starts, it takes the current
 * union war data, sets the inherited state to CoolDown with "ready" as the next state, and fills
 * the labels. The sign-up button shows only when the player is not signed up and the guild job has
 * sign-up permission; a countdown label tracks the next calendar entry. Join sends a sign-up event
 * and disables the button, and the reply closes the panel whether it succeeds or fails.
 * OnEnterNextState opens the battle map under the same parent and destroys this panel.
 */
using UnityEngine;

namespace EWar
{
    /// <summary>
    /// It runs in the editor too, but Start and Update return early unless the application is
    /// playing, so data is only read during play.
    /// </summary>
    [ExecuteInEditMode]
    public class EWarSignUp : EWarBaseState
    {
        public UIButton btnSignUp;
        public UILabel txtTime;
        public UILabel txtInfo;
        
        EWarData.UnionWarData                                   mData;
        
        public static void Open(Transform root)
        {
            EWarSignUp pfb = PrefabAssets.Instance.ewarPfbs.pfbSignUp;
            EWarSignUp obj = Instantiate<EWarSignUp>(pfb);
            obj.transform.SetParent(root);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }

        void Start()
        {
            if (false == Application.isPlaying)
            {
                return;
            }
            
            // mState and mNextState are inherited from EWarBaseState and are set before the first
            // refresh.
            mData = Gof.Singleton<EWarDataManager>.Instance.Data;
            mState = EWarBaseState.EWarSK.CoolDown;
            mNextState = EWarData.EWarStateSk.ready.ToString();

            RefreshUis();
        }

        /// <summary>
        /// Reloads the calendar data only if the player is not signed up and lacks sign-up
        /// permission; OnUnionDataChanged then takes the new data and refreshes.
        /// </summary>
        void CheckSignupData()
        {
            if (mData.is_sign_up > 0)
            {
                return;
            }

            if (Conf.BaseConf<Conf.EWarConfManager>.Instance.HasSignupPermission(PlayerManager.instance.Player.GuildInfo.Job))
            {
                return;
            }
            Gof.Singleton<EWarDataManager>.Instance.LoadUsrEWarCalendarData(OnUnionDataChanged);
        }
        void OnUnionDataChanged()
        {
            mData = Gof.Singleton<EWarDataManager>.Instance.Data;
            RefreshUis();
        }

        void OnDestroy()
        {
            // Stops any coroutines running on this behaviour when it is destroyed.
            StopAllCoroutines();
        }

        protected override void Update()
        {
            if (false == Application.isPlaying)
            {
                return;
            }
            base.Update();
        }

        protected override void OnCalendarDataChanged()
        {
            RefreshUis();
        }

        protected override void OnEnterNextState()
        {
            EWarBattleMap.AsyncOpen(transform.parent);
            Destroy(this.gameObject);
        }

        public void OnJoinClick()
        {
            UnionWarSignupEvent evt = new UnionWarSignupEvent();
            evt.SetSnsDlg(OnSnsReceived);
            NSSnsProxy.Instance.addToSendQueue(evt);
            // Turning off the button component blocks repeated sends while the request is pending.
            btnSignUp.enabled = false;
        }        

        public void OnClosedClick()
        {
            Destroy(this.gameObject);
        }

        public void OnIntroClick()
        {
            EWarIntro.Open(transform.parent, -100f);
        }

        /// <summary>
        /// Error code 0 makes EWarDataManager record the sign-in and shows a localized tip; any
        /// other code goes to the generic error popup. The panel is destroyed in both cases.
        /// </summary>
        void OnSnsReceived(NSSnsEvent evt)
        {
            if (0 == evt.CodeErr)
            {
                Gof.Singleton<EWarDataManager>.Instance.SetSignIn();
                string localKey = "Ewar_SignUp_Ok";
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString(localKey));        
            }
            else
            {
                DalteRen.instance.PopupUnkowError(evt.CodeErr);
            }
            
            Destroy(this.gameObject);
        }

        void RefreshUis()
        {
            // The button starts hidden each time, so it comes back only for an unsigned player
            // with permission; signed-up players see the confirmation text.
            btnSignUp.gameObject.SetActive(false);
            
            if (mData.is_sign_up > 0)
            {
                txtInfo.text = Conf.LangMappingKeys.Ewar_LblSignupOk;
            }
            else
            {
                txtInfo.text = Conf.LangMappingKeys.EWar_LblSignUpInfo;
                if (Conf.BaseConf<Conf.EWarConfManager>.Instance.HasSignupPermission(PlayerManager.instance.Player.GuildInfo.Job))
                {
                    btnSignUp.gameObject.SetActive(true);
                }
            }

            RefreshTime();
        }

        void RefreshTime()
        {
            EWarData.CalendarState calState = Gof.Singleton<EWarDataManager>.Instance.NextCalendar;
            // Puts an auto-refreshing countdown on txtTime, with the remaining-time text in front,
            // running to the next calendar entry's time.
            CocUI.AutoRefreshCoolDown refDlg = CocUI.AutoRefreshCoolDown.AddCoolDown(txtTime);
            refDlg.SetPreText(Conf.LangMappingKeys.EWAR_REMAIN_TIME);
            refDlg.SetEndTime(calState.time);
        }
    }
}
