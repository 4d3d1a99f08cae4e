/*
 * Request that starts a PvP challenge against a ranked player, with the typed form of its reply.
 * The reply carries the battle id, opponent, point arrays, awards, synced resources, privilege and
 * remaining challenge count. Negative reply codes correspond to ChallengeErr members.
 */
using SgJson;
using UnityEngine;

namespace Pvp
{
    public class ChallengeEvent : NSSnsEvent
    {
        #region 常量定义
        const string api_name = "challenge.challenge";
        #endregion
        #region 变量
        private PvpData mDcData;
        private PlayerRankData mOpponent;
        #endregion
        #region interface
        /// <summary>
        /// 编码数据到Hashtable
        /// </summary>
        public override void encode()
        {
            base.encode();

            addJsonData("api_name", api_name);
            // The opponent's UID is read here, so SetOpponent must be called before encoding.
            addJsonData("challenge_uid", mOpponent.UID);
        }
        /// <summary>
        /// 从Hashtable中解析数据
        /// </summary>
        public override void decode()
        {
            base.decode();
        }
        #endregion

        public void SetOpponent(PlayerRankData data)
        {
            mOpponent = data;
        }

        public PvpData Data
        {
            get
            {
                // Converted once and cached, so later changes to RecvData are not seen.
                if (null == mDcData)
                {
                    mDcData = JsonDataReflector.Instance.getCustomObjectFromJsonData<PvpData>(RecvData);
                }

                return mDcData;
            }
        }

        public class BattleData
        {
            public string opponent_id = string.Empty;
            public string battle_id = string.Empty;
            public int[] attack;
            public int[] beattack;
            public int[] attack_honor;
            public SearchOpponentEvent.MedalAward extra_awards;
        }

		public class PvpData
		{
			public int code;
			public int times;
			[ServerName("data")]
			public BattleData info;
            [ServerName("res")]
            public ServerResData svRes;

            [ServerName("privilege")]
            public PrivilegeData privilege;

            [ServerName("challenge_times")]
            public int challenge_times;
        }

        #region enum define

        /// <summary>
        /// ChallengeManager casts the reply code to this type and uses the member name as a
        /// localization key. For example, -4 becomes "Pvp_NoMoney", while a code with no member,
        /// such as -6, formats as the number.
        /// </summary>
        public enum ChallengeErr
        {
            Pvp_None = 0,
            Pvp_PlayerBeAttack = -1,
            Pvp_OppInBattle = -2,
            Pvp_OppBeAttacked = -3,
            Pvp_NoMoney = -4,
            Pvp_MoreDefeateds = -5,
            Pvp_OutOfChallenge = -7,
        }
        #endregion
    }

}
