/*
 * Wraps the "unionwar.getWarSettlement" reply, converting RecvData into UnionBattleFreeData on the
 * first read of Data.
 */
using SgJson;

namespace EWar
{
    public class EWarGetFreeDataEvent : NSSnsEvent
    {
		private const string			api_name        = "unionwar.getWarSettlement";

        private EWarData.UnionBattleFreeData mResultData = null;

        public EWarGetFreeDataEvent()
        {
        }

        public EWarData.UnionBattleFreeData Data
        {
            get
            {
                // The result is cached, so the conversion runs only once per event.
                if (mResultData == null)
                {
                    mResultData = JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarData.UnionBattleFreeData>(RecvData);
                }

                return mResultData;
            }
        }
    }
}// namespace EWar
