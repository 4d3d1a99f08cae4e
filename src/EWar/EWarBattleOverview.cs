/*
 * Fills a battle result summary panel from one BattleResultDetailData. Init stores the record, and
 * when it is non-null the panel is activated and the title gets both union names, both flags and
 * the star score. Each side's attack and star counts are then copied into that side's own set of
 * labels. The nested serializable classes only group label and sprite references, so the same
 * filling code serves both sides.
 */
using UnityEngine;

namespace EWar
{
    [ExecuteInEditMode]
    public class EWarBattleOverview : MonoBehaviour
    {
        #region CompNestClass
        [System.Serializable]
        public class UITeamRef
        {
            public UILabel txtName;
            public UISprite sprFlag;
        }

        [System.Serializable]
        public class UITitleRef
        {
            public UITeamRef myTeam;
            public UITeamRef oppoTeam;
            public UILabel txtScores;

            /// <summary>
            /// Shows "all_win_star-opp_win_star", so 7 and 5 stars give "7-5"; the union names and
            /// flags come from the overload below.
            /// </summary>
            public void RefreshUI(EWarData.BattleResultDetailData dt)
            {
                RefreshUI(dt.result_summary.my_union, dt.result_summary.opp_union);
                txtScores.text = dt.result_summary.all_win_star + "-" + dt.result_summary.opp_win_star;
            }

            public void RefreshUI(EWarData.UnionData myDt, EWarData.UnionData oppoDt)
            {
                myTeam.txtName.text = myDt.name;
                // The sprite name is the flag number appended to a fixed prefix, so flag 3 selects
                // sprite "ES3"; the opponent's flag uses the same rule.
                myTeam.sprFlag.spriteName = "ES" + myDt.flag.ToString();

                oppoTeam.txtName.text = oppoDt.name;
                oppoTeam.sprFlag.spriteName = "ES" + oppoDt.flag.ToString();
            }

        }

        [System.Serializable]
        public class UIResultRef
        {
            public UILabel txtAll;
            public UILabel txtWin;
            public UILabel txtLost;
            public UILabel txtLeft;
            public UILabel txtStar3;
            public UILabel txtStar2;
            public UILabel txtStar1;
            public UILabel txtPBattle;
            public UILabel txtAvgRate;
        }

        #endregion


        public UITitleRef title;
        public UIResultRef myTeam;
        public UIResultRef oppoTeam;

        /// <summary>
        /// Stays null until Init is called; RefreshUI does nothing while it is null.
        /// </summary>
        private EWarData.BattleResultDetailData mData = null;

        public void Init(EWarData.BattleResultDetailData dt)
        {
            mData = dt;
            RefreshUI();
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        private void RefreshUI()
        {
            if(mData == null)
            {
                return;
            }
            // The panel is activated only once there is data to show, so an Init with null leaves
            // its active state as it was.
            gameObject.SetActive(true);

            title.RefreshUI(mData);
            SetTeamData(myTeam, mData.count.my_union);
            SetTeamData(oppoTeam, mData.count.opp_union);
        }

        private void SetTeamData(UIResultRef uiRef, EWarData.TeamOverview dt)
        {
            uiRef.txtAll.text = dt.all_use_attacks.ToString();
            uiRef.txtWin.text = dt.win_attacks.ToString();
            uiRef.txtLost.text = dt.lost_attacks.ToString();
            uiRef.txtLeft.text = dt.left_attacks.ToString();
            uiRef.txtStar3.text = dt.star3.ToString();
            uiRef.txtStar2.text = dt.star2.ToString();
            uiRef.txtStar1.text = dt.star1.ToString();
            // star_p_battle is already text and is shown unchanged, while avg_rate gets a percent
            // sign appended, so 45 shows as "45%".
            uiRef.txtPBattle.text = dt.star_p_battle;
            uiRef.txtAvgRate.text = dt.avg_rate + "%";
        }

    }


}
