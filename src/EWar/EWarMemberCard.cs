/*
 * Displays one guild member row: a number, the nickname and ladder icons taken from the member's
 * upward_level. InitData stores the member and position and then refreshes, and RefreshUI does
 * nothing until data has been set.
 */
using UnityEngine;

namespace EWar
{
    public class EWarMemberCard : MonoBehaviour
    {
        public UILabel txtNumber;
        public UISprite tntIcon;
        public UISprite tntLv;
        public UILabel txtPoint;
        public UILabel txtNickname;
        public UIButton btnJoin;

        GuildMemberDetailData mData;
        int mOrder;

        // Use this for initialization
        void Start()
        {   

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void InitData(GuildMemberDetailData dt,int order)
        {
            mOrder = order;
            mData = dt;
            RefreshUI();
        }

        public void RefreshUI()
        {
            if (mData == null) return;

            // Shows the position the caller passed; EWarSelectedMembers numbers its cards from 1.
            txtNumber.text = mOrder.ToString();
            txtNickname.text = mData.NickName;
            CocUIUtility.SetLadderIcons(tntIcon, tntLv, mData.upward_level);
        }
    }
}
