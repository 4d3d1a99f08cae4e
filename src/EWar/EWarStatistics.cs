/*
 * Battle statistics window with four tabs: overview, war events, my team and opposing team. Open
 * creates it, keeps the live instance in a static field for ForceClose, and stores the record
 * index before Start runs. During play, Start hooks up the tab checkboxes, shows the network lag
 * overlay and requests all statistics for that index. The reply hides the overlay and fills the
 * overview. Picking a tab hides every tab view and starts the chosen one with the loaded data.
 */
using UnityEngine;
using System.Collections.Generic;
using DalsaVan;

namespace EWar
{
    [ExecuteInEditMode]
    public class EWarStatistics : MonoBehaviour
    {
        /// <summary>
        /// The values match positions in ckTabs; OnCheckBoxChanged compares the checked box's index
        /// with them.
        /// </summary>
        public enum TabPage
        {
            Overview = 0,
            Warevent,
            Warmyteam,
            Waroppoteam,
        }

        /// <summary>
        /// Only "all", as its ToString name, is passed as the record kind here.
        /// </summary>
        public enum TabRecord
        {
            all = 0,
            count,
            war_events,
            my_union,
            opp_union,
        }

        public List<UICheckbox> ckTabs;
        public EWarBattleOverview tabOverview;
        public EWarBattleEventsUI tabBattleEvents;
        public EWarTeamView tabTeamView;
        public GameObject tabNetLag;

        EWarData.BattleResultDetailData mData = null;
        int mIdx = -1;

        /// <summary>
        /// Each Open overwrites it and OnDestroy clears it, so ForceClose only reaches the newest
        /// window.
        /// </summary>
        static EWarStatistics sInstance = null;

        /// <summary>
        /// idx defaults to -1; uiZ becomes the local z offset, so uiZ -100 places the window at (0,
        /// 0, -100).
        /// </summary>
        public static void Open(Transform root, int idx = -1, float uiZ = 0f)
        {
            Vector3 offset = Vector3.zero;
            offset.z = uiZ;

            EWarStatistics pfb = PrefabAssets.Instance.ewarPfbs.pfbStatistics;
            sInstance = Instantiate<EWarStatistics>(pfb);
            sInstance.transform.SetParent(root);
            sInstance.transform.localPosition = offset;
            sInstance.transform.localScale = Vector3.one;
            // Runs right after the window is created and before Start, so mIdx is already set when
            // the request goes out.
            sInstance.SetRecordIndex(idx);
        }

        public static void ForceClose()
        {
            if (null == sInstance)
            {
                return;
            }
            Destroy(sInstance.gameObject);
        }

        void Start()
        {
            if (false == Application.isPlaying)
            {
                return;
            }
            AttachTabDlgs();
            tabNetLag.SetActive(true);
            Gof.Singleton<EWarDataManager>.Instance.LoadEWarStatisticsData(OnSnsStatisticsDataReceived, EWarStatistics.TabRecord.all.ToString(), mIdx);
        }

        void OnDestroy()
        {
            sInstance = null;
        }

        void Update()
        {

        }
        
        public void OnClosedClick()
        {
            // Removes the checkbox handlers that Start added, then destroys the window.
            DetachTabDlgs();
            Destroy(this.gameObject);
        }

        void SetRecordIndex(int idx)
        {
            mIdx = idx;
        }

        void OnSnsStatisticsDataReceived(EWarData.BattleResultDetailData dt)
        {
            mData = dt;
            tabNetLag.SetActive(false);
            tabOverview.Init(mData);
        }

        void AttachTabDlgs()
        {
            foreach (UICheckbox ck in ckTabs)
            {
                ck.onStateChange += OnCheckBoxChanged;
            }
        }

        void DetachTabDlgs()
        {
            foreach (UICheckbox ck in ckTabs)
            {
                ck.onStateChange -= OnCheckBoxChanged;
            }
        }

        /// <summary>
        /// Unchecked events are ignored, so only the newly checked tab acts; UICheckbox.current
        /// tells which box fired. The overview tab is only started again once data has arrived.
        /// </summary>
        void OnCheckBoxChanged(bool bChecked)
        {
            if (false == bChecked)
            {
                return;
            }
            int idx = ckTabs.IndexOf(UICheckbox.current);
            HideAllTabs();
            if (idx == (int)EWarStatistics.TabPage.Overview)
            {
                if (null != mData)
                {
                    tabOverview.Init(mData);
                }
            }
            else if (idx == (int)EWarStatistics.TabPage.Warevent)
            {
                tabBattleEvents.Init(mData);
            }
            else if (idx == (int)EWarStatistics.TabPage.Warmyteam)
            {
                tabTeamView.Init(mData, EWarStatistics.TabPage.Warmyteam);
            }
            else if (idx == (int)EWarStatistics.TabPage.Waroppoteam)
            {
                tabTeamView.Init(mData, EWarStatistics.TabPage.Waroppoteam);
            }
        }

        /// <summary>
        /// Hides all three tab views; EWarTeamView.Init turns its own object back on when it is
        /// chosen.
        /// </summary>
        void HideAllTabs()
        {
            tabOverview.gameObject.SetActive(false);
            tabBattleEvents.gameObject.SetActive(false);
            tabTeamView.gameObject.SetActive(false);
        }
    }
}
