/*
 * Request that closes a PvP battle by reporting a user status for the opponent's uid.
 */
using UnityEngine;
using cn.sharesdk.unity3d;
using SgJson;

namespace Pvp
{
    public class PvpEndBattleEvent : NSSnsEvent
    {
        #region 常量定义
        string api_name = "challenge.endBattle";
        #endregion

        #region interface
        /// <summary>
        /// 编码数据到Hashtable
        /// </summary>
        public override void encode()
        {
            base.encode();
        }
        /// <summary>
        /// 从Hashtable中解析数据
        /// </summary>
        public override void decode()
        {
            base.decode();
        }
        #endregion

        public void SetStatusData(UserStatus status)
        {
            // api_name is written here rather than in encode, so SetStatusData must be called
            // before sending. A status outside the four mapped values adds no "status" entry.
            addJsonData("api_name", api_name);
            if (status == UserStatus.US_Normal)
            {
                addJsonData("status", "online");
            }
            else if (status == UserStatus.US_Offline)
            {
                addJsonData("status", "offline");
            }
            else if (status == UserStatus.US_Shield)
            {
                addJsonData("status", "shield");
            }
            else if (status == UserStatus.US_OnAttack)
            {
                addJsonData("status", "onattack");
            }
            addJsonData("uid", PlayerManager.instance.Opponent.GUID);
        }
    }
}
