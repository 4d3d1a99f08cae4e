/*
 * Renders one entry in the union war history. Init stores a battle result and fills in both
 * unions' flags, names and star counts, the member counts, the time and the details button. The
 * result picks the background colour and decides which side shows a broken-flag marker. The
 * details button opens the statistics view for this record and closes the empire and rank UI.
 */
using UnityEngine;

namespace EWar
{
    [ExecuteInEditMode]
    public class EWarHistoryCard : MonoBehaviour
    {
        [System.Serializable]
        public class TeamRef
        {
            public UISprite sprFlagBroken;
            public UISprite sprFlag;
            public UILabel txtName;
            public UILabel txtStarNum;
        }

        public TeamRef myTeam;
        public TeamRef oppoTeam;
        public UILabel txtTime;
        public UILabel txtVsPeople;
        public UIButtonEx btnDetails;
        public UISprite sprBg;
        /// <summary>
        /// These are default tint colours for win, draw and loss, and the inspector can override
        /// them.
        /// </summary>
        public Color clrWin = Color.green;
        public Color clrDraw = Color.white;
        public Color clrLose = Color.red;

        EWarData.UnionBattleResultData mData;

        public void Init(EWarData.UnionBattleResultData dt)
        {
            mData = dt;
            RefreshUI();
        }

        // Use this for initialization
        void Start()
        {
            if (!Application.isPlaying) return;
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void OnDetailsClick()
        {
            var courtRoot = CocGameManager.instance.ShopUI.transform.parent;
            // Opens the statistics beside the shop UI, under its parent, using this record's index
            // and a z offset of -200.
            EWarStatistics.Open(courtRoot, mData.index, -200f);
            // SendMessage calls OnCloseClick on the empire and rank UI object, so that screen
            // closes once the statistics are open.
            CocGameManager.instance.empireAndRankUI.SendMessage("OnCloseClick");
        }

        void RefreshUI()
        {
            if (mData == null) return;

            myTeam.sprFlag.spriteName = "ES" + mData.my_union.flag.ToString();
            myTeam.txtName.text = mData.my_union.name;
            myTeam.txtStarNum.text = mData.all_win_star.ToString();
            oppoTeam.sprFlag.spriteName = "ES" + mData.opp_union.flag.ToString();
            oppoTeam.txtName.text = mData.opp_union.name;
            oppoTeam.txtStarNum.text = mData.opp_win_star.ToString();
            txtVsPeople.text = mData.join_member_num + " vs " + mData.opp_member_num;
            // The details button shows only when have_record is above 0.
            btnDetails.gameObject.SetActive(mData.have_record > 0 ? true : false);

            // The broken flag marks the losing side: the opponent's on a win, our own on a loss,
            // and neither on a draw.
            if(mData.is_win == 0)
            {
                sprBg.color = clrDraw;
                myTeam.sprFlagBroken.gameObject.SetActive(false);
                oppoTeam.sprFlagBroken.gameObject.SetActive(false);
            }
            else if (mData.is_win > 0)
            {
                sprBg.color = clrWin;
                myTeam.sprFlagBroken.gameObject.SetActive(false);
                oppoTeam.sprFlagBroken.gameObject.SetActive(true);
            }
            else
            {
                sprBg.color = clrLose;
                myTeam.sprFlagBroken.gameObject.SetActive(true);
                oppoTeam.sprFlagBroken.gameObject.SetActive(false);
            }

            // Formats the result's Unix timestamp for display.
            txtTime.text = WOEUtility.ConvertUnixTimestamp(mData.time);
        }
    }
}
