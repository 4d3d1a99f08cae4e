/*
 * Request that saves the battle map under the PvP API name.
 */
using UnityEngine;
using cn.sharesdk.unity3d;
using SgJson;

namespace Pvp
{
    public class PvpSaveBattleMapEvent : NSSnsEvent
    {
        #region 常量定义
        const string api_name = "challenge.saveBattleMap";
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
        public void setData()
        {
            // encode adds no api_name, so setData must run before sending. SaveBattleMapEvent
            // writes the map fields straight into SendData.
            addJsonData("api_name", api_name);
            SaveBattleMapEvent.SetBattleMapData(SendData);
        }
    }
}
