/*
 * Request events for the tutorial data fetch and for picking a mission, each with a typed view of
 * the JSON reply.
 */
using System.Collections.Generic;
using SgJson;
using Inv;

namespace WoeTut
{
    public class WoeGetTutorialDataEvent : NSSnsEvent
    {
        private const string api_name = "tut.gettutorialdata";
        public WoeGetTutorialDataEvent()
            : base()
        {
        }


        public WoeTutorialData Data
        {
            get
            {
                // Parses RecvData again on every access, giving a new object each time.
                return JsonDataReflector.Instance.getCustomObjectFromJsonData<WoeTutorialData>(RecvData);
            }
        }
    }

    public class WoePickMissionEvent : NSSnsEvent
    {
        private const string api_name = "mission.pickNewMission";
        public WoePickMissionEvent()
            : base()
        {
        }

        public void SetData(string mid)
        {
            // Sends the chosen mission id under the key mission_id.
            addJsonData("mission_id", mid);
        }

        public ServerMissionData Data
        {
            get
            {
                return JsonDataReflector.Instance.getCustomObjectFromJsonData<ServerMissionData>(RecvData);
            }
        }

        /// <summary>
        /// Reply shape: result code, the updated mission, resource data and granted items.
        /// </summary>
        public class ServerMissionData
        {
            public int code;
            public WoeMissionData mission;
            public ServerResData res;
            public List<Item> items;
        }
    }

}
