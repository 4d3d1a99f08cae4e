/*
 * Request for PvP challenge information; the reply is converted to ChallengeInfo on the first read
 * of Data and cached after that.
 */
using UnityEngine;
using cn.sharesdk.unity3d;
using SgJson;

namespace Pvp
{
    public class PvpInfoEvent : NSSnsEvent
    {
        #region 常量定义
        const string api_name = "challenge.info";
        #endregion
        #region 变量
        private ChallengeInfo mPvpData;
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

        public ChallengeInfo Data
        {
            get
            {
                if (null == mPvpData)
                {
                    mPvpData = JsonDataReflector.Instance.getCustomObjectFromJsonData<ChallengeInfo>(RecvData);
                }

                return mPvpData;
            }
        }
    }
}
