/*
 * Named protocol numbers stored as short constants. Several of them match numbers set in the Ccmd
 * constructors, such as PTL_LOGIN for 10000 and PTL_GUILD_MSG for the Ccmd11100 chat message.
 */
namespace protocol
{
    public class ProtocolDefs	
    {
		public const short PTL_LOGIN = 10000;
		public const short PTL_REQUEST_SERVER = 10001;
		public const short PTL_Reconnect = 10011;
		public const short PTL_HEART_BEAT = 10006;
		
        public const short PTL_JOIN = 11000;		
		
		public const short PTL_GUILD_MSG = 11100;
		
		public const short PTL_KICK_USER = 10010;
		public const short PTL_UPDATE_EXP = 10050;
		
		public const short PTL_GLOBAL_MSG = 30001;//全局广播
		
		#region magic box
		public const short PTL_LOGIN_RECV = 10004;
		#endregion magic box
		
		/// <summary>
		/// The 20000 block matches Ccmd20000 through Ccmd20011 one to one, with 20000 being the
		/// batching message.
		/// </summary>
		public const short PTL_CHECK_RES_CMD_LIST = 20000;
		public const short PTL_BUILDING_DEAL = 20001;
		public const short PTL_SOLDIER_DEAL = 20002;
		public const short PTL_RESEARCH_DEAL = 20003;
		public const short PTL_BATTLE_LOOT = 20004;
		public const short PTL_SHOP_GOT = 20005;
		public const short PTL_NOVICE_TASK_GOT = 20006;
		public const short PTL_FIND_OPPONENT_COST = 20007;
		public const short PTL_DAILY_LOGIN_REWARD = 20008;
		public const short PTL_RESOURCE_COLLECT = 20009;
		public const short PTL_REWARD_IN_MAIL_GOT = 20010;
		public const short PTL_CREATE_EMPIRE_COST = 20011;
		
		public const short PTL_NEW_CHAT = 30010;

};
}
