/*
 * Request that reports a finished PvP battle. SetBattleData fills in the replay, the result, the
 * opponent's uid, and the star and score values before sending.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;
using SgJson;

namespace Pvp
{
    public class PvpBattleLogEvent : NSSnsEvent
    {
        #region 常量定义
        const string api_name = "challenge.cmdCalls";
        #endregion

        #region interface
        /// <summary>
        /// 编码数据到Hashtable
        /// </summary>
        public override void encode()
        {
            base.encode();

            addJsonData("api_name", api_name);
        }
        /// <summary>
        /// 从Hashtable中解析数据
        /// </summary>
        public override void decode()
        {
            base.decode();
        }
        #endregion
        public bool SetBattleData(int star, int score)
        {
            bool bSuccess = false;
            System.Collections.Hashtable dsHT = null;
            System.Collections.Hashtable resultHT = null;
            dsHT = new System.Collections.Hashtable();
            // The replay and result tables are filled by helpers of the regular battle events. The
            // returned flag reflects only SetResultData, because its value replaces this one.
            bSuccess = SaveBattleLogEvent.SetBattleLog(dsHT);

            addJsonData("replay", dsHT);

            resultHT = new System.Collections.Hashtable();
            bSuccess = EndBattleEvent.SetResultData(resultHT, false);
            addJsonData("result", resultHT);
            addJsonData("uid", PlayerManager.instance.Opponent.GUID);

            addJsonData("star", star);
            addJsonData("score", score);
            
            return bSuccess;
        }
    }
}
