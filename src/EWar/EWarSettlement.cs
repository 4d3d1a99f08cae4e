/*
 * Shows the union war settlement phase with a countdown to the next calendar entry. Start reads
 * the manager's data and sets the inherited state to CoolDown, with the free state as the next
 * one. The base Update drives the state. When the next state is reached, OnEnterNextState opens
 * EWarFree under the same parent and destroys this panel. A calendar change refreshes the
 * countdown.
 */
using UnityEngine;

namespace EWar
{
    [ExecuteInEditMode]
	public class EWarSettlement : EWarBaseState
    {  
        public UILabel txtTime;
        public UILabel txtInfo;

        EWarData.UnionWarData mData;

        public static void Open(Transform root)
        {
            EWarSettlement prefab = PrefabAssets.Instance.ewarPfbs.pfbSettlement;
            EWarSettlement obj = Instantiate(prefab) as EWarSettlement;
            obj.transform.SetParent(root);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }
	
        // Use this for initialization
        void Start()
        {
            mData = Gof.Singleton<EWarDataManager>.Instance.Data;

            // mState and mNextState are inherited from EWarBaseState, which moves on to the "free"
            // state.
            mState = EWarSK.CoolDown;
            mNextState = EWarData.EWarStateSk.free.ToString();

            RefreshUis();
        }

        void OnDestroy()
        {
            StopAllCoroutines();
        }
        
        // Update is called once per frame
        protected override void Update()
        {
            base.Update();
        }

        protected override void OnEnterNextState()
        {
            // Disabling stops Update from running again before the deferred Destroy removes the
            // object.
            enabled = false;

            EWarFree.Open(transform.parent);
            GameObject.Destroy(gameObject);
        }

        public void OnClosedClick()
        {
            GameObject.Destroy(gameObject);
        }

        public void OnIntroClick()
        {
			EWarIntro.Open(transform.parent, -100f);
        }

        void RefreshUis()
        {
            var calendar = Gof.Singleton<EWarDataManager>.Instance.NextCalendar;
            var cdt = CocUI.AutoRefreshCoolDown.AddCoolDown(txtTime);
            cdt.SetPreText(Conf.LangMappingKeys.EWAR_REMAIN_TIME, null);
            cdt.SetEndTime(calendar.time);
            // RefreshTime fills the label at once from NextCalendarTime, with the same prefix text
            // as the countdown.
            RefreshTime();
        }

        void RefreshTime()
        {
            int sdTime = Gof.Singleton<EWarDataManager>.Instance.NextCalendarTime;
            txtTime.text = Conf.LangMappingKeys.EWAR_REMAIN_TIME + WOEUtility.ConvertToString(sdTime);
        }

        protected override void OnCalendarDataChanged()
        {
            RefreshUis();
        }
    }
}
