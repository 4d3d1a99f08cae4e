/*
 * The success code in the reply of mission.pickNewMission (ServerMissionData.code, an int).
 */
namespace WoeTut
{
    public static class Res_GetNotReward
    {
        public const int Success = 0;
    }
}
