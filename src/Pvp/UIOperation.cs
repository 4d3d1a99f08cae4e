/*
 * PvP widget for one row of a ranking list: the player's own row shows the challenge count label,
 * and other rows show a challenge button. Pressing the button checks guild and army and asks for
 * confirmation with the gem price. It then attaches OnChallengeConfirm to ChallengeManager and
 * sends the challenge, and a successful reply closes the ranking window through its receiver.
 */
using UnityEngine;
using Conf;

namespace Pvp
{
    public class UIOperation : MonoBehaviour
    {
        #region attribute
        public UIEventListener btnChallenge;
        public UILabel txtLeftTime;
        #endregion

        #region interface
        #endregion

        #region implement
        /// <summary>
        /// Static, so one switch governs every row; while it is false, Init leaves the widget
        /// hidden.
        /// </summary>
        public static bool HasPvp = false;
        private PlayerRankData mData;
        private EmpireAndRankUI mMessageReceiver;
        void Start()
        {
            AttachEvents();
        }

        void OnDestroy()
        {
            DetachEvents();
            // Covers a widget that is destroyed while its challenge is still pending.
            ChallengeManager.Instance.Detach(OnChallengeConfirm);
        }

        public void Init(EmpireAndRankUI receiver, PlayerRankData data)
        {
            mMessageReceiver = receiver;
            mData = data;
            // Hidden first, so any early return leaves the widget hidden.
            gameObject.SetActive(false);

            // The row's rank and the player's own rank must both be within MaxRank.
            if (!HasPvp || mData.Rank > ChallengeConfManager.Instance.MaxRank || PlayerManager.instance.curPlayerRank > ChallengeConfManager.Instance.MaxRank)
                return;

            gameObject.SetActive(true);
            btnChallenge.transform.parent.gameObject.SetActive(false);
            txtLeftTime.transform.parent.gameObject.SetActive(false);
            if (mData.UID == PlayerManager.instance.Player.GUID)
            {
                txtLeftTime.transform.parent.gameObject.SetActive(true);
                SetLeftNumber();
            }
            else
            {
                btnChallenge.transform.parent.gameObject.SetActive(true);
            }
        }

        private void AttachEvents()
        {
            btnChallenge.onClick = OnButtonClick;
        }

        private void DetachEvents()
        {
            btnChallenge.onClick = null;
        }

        private void OnButtonClick(GameObject go)
        {
            if (go == btnChallenge.gameObject)
            {
                // Members of the player's own guild cannot be challenged.
                if (mData.GuildID == PlayerManager.instance.Player.GuildInfo.GuildID)
                {
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.WM_LeagueHint, Color.red);
                    return;
                }

                if (!WOECamera.instance.buildSceneManager.HasArmy)
                {
                    DalteRen.instance.popupTips.PushTipDefault(LangMappingKeys.SCM_NOARMY);
                    return;
                }

                PurchaseChallengeTime();
            }
        }

        private void OnChallengeConfirm(NSSnsEvent evt)
        {
            ChallengeEvent recvEvt = null;
            recvEvt = evt as ChallengeEvent;

            if (null == recvEvt) return;

            // Detach takes effect at the next Notify, so it does not change the observer list that
            // this call is made from.
            ChallengeManager.Instance.Detach(OnChallengeConfirm);
            if (recvEvt.Data.code == 0)
            {
                // SendMessage calls OnCloseClick by name on the receiver's GameObject.
                mMessageReceiver.SendMessage("OnCloseClick");
            }
        }

        private void SetLeftNumber()
        {
            int maxTime = 0;
            VipData vip = PlayerManager.instance.Player.vip;
            PrivilegeConf conf = VipConfManager.Instance.GetPrivilegeByCost(vip.cost, PrivilegeType.ChallengeCount);
            if (conf != null)
            {
                // Without a privilege entry, the maximum shows as 0.
                maxTime = (int)conf.number;
            }

            txtLeftTime.text = string.Format(LangMappingKeys.Pvp_LeftTimes, vip.challenge_times, maxTime);
        }

        private void PurchaseChallengeTime()
        {
            int gem = 0;
            string dialogText = string.Empty;
            VipData vip = PlayerManager.instance.Player.vip;
            // A non-positive price stops here, with the same tip as the limit check below.
            gem = ChallengeConfManager.Instance.GetGem(vip.challenge_times);
            if (gem <= 0)
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.Pvp_Enough, Color.red);
                return;
            }

            PrivilegeConf conf = VipConfManager.Instance.GetPrivilegeByCost(vip.cost, PrivilegeType.ChallengeCount);
            // The privilege for the player's VIP cost caps challenges; reaching its number, or
            // having no entry, stops the purchase.
            if (conf == null || vip.challenge_times >= (int)conf.number)
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.Pvp_Enough, Color.red);
                return;
            }

            dialogText = string.Format(LangMappingKeys.Pvp_BuyChallenge, gem);
            
			CustomDialogUI.sInstance.InitComplex(OnPurchaseConfirm, LangMappingKeys.Pvp_BtnChallenge , dialogText, 
				new string[]{LangMappingKeys.DC_YES , LangMappingKeys.DC_NO});
        }

        private void OnPurchaseConfirm(string result)
        {
            int gem = 0;
            VipData vip = null;
            if (LangMappingKeys.DC_YES == result)
            {
                vip = PlayerManager.instance.Player.vip;
                // The price is read again when the dialog is answered and compared with the
                // current gems; no gems are deducted here.
                gem = ChallengeConfManager.Instance.GetGem(vip.challenge_times);
                if (gem > PlayerManager.instance.Player.GetGem())
                {
                    DalteRen.instance.popupTips.PushTip(LangMappingKeys.Pvp_NoMoney, Color.red);
                    return;
                }

                // Attached before sending so that the reply's Notify reaches this widget.
                ChallengeManager.Instance.Attach(OnChallengeConfirm);
                ChallengeManager.Instance.ChallengePlayer(mData);
            }
        }
        #endregion
    }
}
