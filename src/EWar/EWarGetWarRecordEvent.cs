/*
 * Requests one page of union war records through "unionwar.getWarRecord" and converts the reply
 * into BattleResultDetailData on the first read of Data.
 */
using UnityEngine;
using SgJson;

namespace EWar
{
    /// <summary>
    /// 获取联盟战争记录
    /// </summary>
    public class EWarGetWarRecordEvent : NSSnsEvent
    {
		private const string			api_name = "unionwar.getWarRecord";

        private EWarData.BattleResultDetailData mResultData = null;

        public EWarGetWarRecordEvent()
        {
        }

        /// <summary>
        /// The page is sent as a string and the index as an int, both as top-level request keys.
        /// </summary>
        public void SetCustomArgs(string page, int index)
        {
            addJsonData("page", page);
            addJsonData("index", index);
        }

        public EWarData.BattleResultDetailData Data
        {
            get
            {
                // Cached after the first conversion, so later reads skip parsing.
                if (mResultData == null)
                {
                    mResultData = JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarData.BattleResultDetailData>(RecvData);
                }

                return mResultData;
            }
        }
    }
}
