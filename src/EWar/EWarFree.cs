/*
 * Shows the summary of a union war's free phase: the two unions' names and flags, the result, the
 * stars, the win rates and the total rewards. Open instantiates the prefab under a root. In play
 * mode Start asks EWarDataManager to load the free-phase data and passes OnSnsFreeDataReceived as
 * the callback. That callback stores the data and fills the labels. If the server returns an error
 * code, RefreshUI shows an error popup instead and leaves the labels as they were.
 */
using UnityEngine;

namespace EWar
{
    [ExecuteInEditMode]
    public class EWarFree : MonoBehaviour
    {
        [System.Serializable]
        public class UIResultRef
        {
            public UILabel txtResult;
            public UILabel txtStar;
            public UILabel txtMyRate;
            public UILabel txtOppoRate;
            public UILabel txtDetail;
        }

        [System.Serializable]
        public class UIRewardsRef
        {
            public UILabel txtGold;
            public UILabel txtOil;
            public UILabel txtIron;
        }

        public EWarBattleOverview.UITeamRef myTeam;
        public EWarBattleOverview.UITeamRef oppoTeam;
        public UIResultRef uiResult;
        public UIRewardsRef uiRewards;

        /// <summary>
        /// Stays null until the load callback arrives, and RefreshUI does nothing while it is null.
        /// </summary>
        EWarData.UnionBattleFreeData mData;
        
        public static void Open(Transform root)
        {
            EWarFree prefab = PrefabAssets.Instance.ewarPfbs.pfbFree;
            EWarFree obj = Instantiate(prefab) as EWarFree;
            obj.transform.SetParent(root);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }
        
        public void OnClosedClick()
        {
            GameObject.Destroy(this.gameObject);
        }

        // Use this for initialization
        void Start()
        {
            // ExecuteInEditMode makes Start run in the editor too, and this guard stops edit mode
            // from requesting data.
            if (!Application.isPlaying) return;

            Gof.Singleton<EWarDataManager>.Instance.LoadEWarFreeData(OnSnsFreeDataReceived);
        }

        void OnSnsFreeDataReceived(EWarData.UnionBattleFreeData dt)
        {
            mData = dt;
            RefreshUI();
        }

        // Update is called once per frame
        void Update()
        {
        }

        void RefreshUI()
        {
            if (mData == null) return;

            if (mData.code != 0)
            {
                DalteRen.instance.PopupUnkowError(mData.code);
                return;
            }
            EWarData.UnionData u = mData.result_summary.my_union;
            myTeam.txtName.text = u.name;
            // The sprite name is "ES" followed by the flag value, so flag 3 gives "ES3". The
            // opponent's flag on the lines below uses the same rule.
            myTeam.sprFlag.spriteName = "ES" + u.flag;
            u = mData.result_summary.opp_union;
            oppoTeam.txtName.text = u.name;
            oppoTeam.sprFlag.spriteName = "ES" + u.flag;

            // The sign of is_win picks the text: 0 is a draw, above 0 a victory, below 0 a defeat.
            if (mData.result_summary.is_win == 0)
            {
                uiResult.txtResult.text = Conf.LangMappingKeys.IRT_Draw;
            }
            else
            {
                uiResult.txtResult.text = mData.result_summary.is_win > 0 ? Conf.LangMappingKeys.IRT_VICTORY : Conf.LangMappingKeys.IRT_DEFEAT;
            }
            // Shows both star totals separated by a dash, for example "12-9". Each rate below gets
            // a "%" suffix.
            uiResult.txtStar.text = mData.result_summary.all_win_star + "-" + mData.result_summary.opp_win_star;
            uiResult.txtMyRate.text = mData.result_summary.all_win_rate + "%";
            uiResult.txtOppoRate.text = mData.result_summary.opp_win_rate + "%";

            uiRewards.txtGold.text = mData.all_reward.gold.ToString();
            uiRewards.txtOil.text = mData.all_reward.oil.ToString();
            uiRewards.txtIron.text = mData.all_reward.iron.ToString();
        }
    }
}
