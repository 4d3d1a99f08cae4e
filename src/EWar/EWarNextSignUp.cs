/*
 * Shown while waiting for the next union war signup. It displays an info text and a countdown to
 * the next calendar entry whose state is signup. The join button queues a signup event. On success
 * the reply marks the player as signed in and shows a tip; otherwise it shows an error popup.
 * Either way the panel then destroys itself. The intro button opens EWarIntro beside this panel.
 */
using UnityEngine;

namespace EWar
{
    [ExecuteInEditMode]
    public class EWarNextSignUp : MonoBehaviour
    {  
        public UILabel txtTime;
        public UILabel txtInfo;

        EWarData.UnionWarData mData;

        public static void Open(Transform root)
        {
            EWarNextSignUp prefab = PrefabAssets.Instance.ewarPfbs.pfbNextSignUp;
            EWarNextSignUp obj = Instantiate(prefab) as EWarNextSignUp;
            obj.transform.SetParent(root);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }
	
        // Use this for initialization
        void Start()
        {
            if (!Application.isPlaying) return;
            
            mData = Gof.Singleton<EWarDataManager>.Instance.Data;
            // If the manager has no data yet, it requests the calendar and OnUnionDataChanged
            // refreshes when the data arrives. The refresh below still runs at once, because the
            // texts it sets come from localisation and the manager's calendar.
            if (mData == null)
            {
                Gof.Singleton<EWarDataManager>.Instance.LoadUsrEWarCalendarData(OnUnionDataChanged);
            }
            
            RefreshUis();
        }

        void OnUnionDataChanged()
        {
            mData = Gof.Singleton<EWarDataManager>.Instance.Data;
            RefreshUis();
        }

        void OnDestroy()
        {
        }
        
        // Update is called once per frame
        void Update()
        {
            if (!Application.isPlaying) return;   
        }

        void OnEnterBattleMap()
        {
            GameObject.Destroy(gameObject);
        }

        public void OnJoinClick()
        {
            var ev = new UnionWarSignupEvent();
            ev.SetSnsDlg(OnSnsReceived);
            NSSnsProxy.Instance.addToSendQueue(ev);
        }

        public void OnClosedClick()
        {
            GameObject.Destroy(gameObject);
        }

        public void OnIntroClick()
        {
            EWarIntro.Open(transform.parent,-100f);
        }

        void OnSnsReceived(NSSnsEvent evt)
        {
            if (evt.CodeErr == 0)
            {
                Gof.Singleton<EWarDataManager>.Instance.SetSignIn();
                string tipKey = "Ewar_SignUp_Ok";
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString(tipKey));
            }
            else
            {
                DalteRen.instance.PopupUnkowError(evt.CodeErr);
            }
            // Runs after both success and failure, so each open of the panel allows one signup
            // attempt.
            GameObject.Destroy(gameObject);
        }

        void RefreshUis()
        {
            txtInfo.text = Conf.LangMappingKeys.EWar_SignUpNextTimeInfo;
            RefreshTime();
        }
        
        void RefreshTime()
        {
            // Looks up the next calendar entry whose state is named "signup", the enum member's
            // string form.
            var calendar = Gof.Singleton<EWarDataManager>.Instance.NextCalendarState(EWarData.EWarStateSk.signup.ToString());
            // The label gets an auto-refreshing countdown: a prefix text, then the entry's time as
            // the end point.
            var cdt = CocUI.AutoRefreshCoolDown.AddCoolDown(txtTime);
            cdt.SetPreText(Conf.LangMappingKeys.EWar_SignUpNextTime, null);
            cdt.SetEndTime(calendar.time);
        }
    }
}
