using System;

namespace protocol     
{
    namespace s2c
    {
	
		/// <summary>
		/// Scmd10001 Client向Log Server请求全服务器列表的响应报文
		/// </summary>
        public class Scmd10001 : NSMessage {
			/// <summary>
			/// 全服务器列表
			/// </summary>
			public ServerList[] serverList;
            public Scmd10001()
            {      		
            }
         }
		/// <summary>
		/// 设置姓名
		/// </summary>
		public class Scmd10101 : NSMessage {
			/// <summary>
			/// 全服务器列表
			/// </summary>
			public ServerList[] a_serverList;
			public Scmd10101()
			{      		
			}
		}
	
		/// <summary>
		/// Scmd10000  登录游戏服务器的响应报文
		/// </summary>
		public class Scmd10000 : NSMessage {
			/// <summary>
			/// 错误码，-1，未处理，0，正常；
			/// </summary>
            public Int16 code = -1;
            
            public Scmd10000()
            {            	
            }
            
         }

		/// <summary>
		/// Scmd10004 登录游戏服务器的响应报文---返回玩家所有数据
		/// </summary>
		public class Scmd10004 : NSMessage {
			/// <summary>
			/// 错误码，-1，未处理，0，正常；
			/// </summary>
            public Int16 code = -1;
            
            public Scmd10004()
            {            	
            }            
         }

		//心跳
		public class Scmd10006 : NSMessage {
			
			public Scmd10006()
			{            	
			}            
		}
	
		//login,被挤下线
		public class Scmd10007 : NSMessage {
			/// <summary>
			/// 错误码，-1，未处理，0，正常；
			/// </summary>
            public Int16 a_code = -1;

            public Scmd10007()
            {            	
            }  
         }
		#region Global
		public class ServerList
		{
			
			/// <summary>
			/// assume我应该属于哪个server;
			/// </summary>
			public Int16 a_code;
			/// <summary>
			/// server的IP, "127.0.0.1"
			/// </summary>
            public string b_ip;
			/// <summary>
			/// server的port，80
			/// </summary>
            public Int16 c_port;
			/// <summary>
			/// 该服务器的维护状态，0：维护中，1：正常
			/// </summary>
            public Int16 d_state;
			/// <summary>
			/// 在线人数(0 ~ 100)
			/// </summary>
            public Int16 e_online_num;
		}
		#endregion	

		//被踢下线, 剩余时间为a_restTime秒
		public class Scmd10008 : NSMessage {

			/// <summary>
			/// Reconnect恢复时间
			/// </summary>
			public int a_restTime;

            public Scmd10008()
            {            	
            }            
         }

		/// <summary>
		/// volunteer服务器返回重定向到目标服务器
		/// </summary>
		public class Scmd31111 : NSMessage {
			public Int32 a_type = 0;

			public String b_did = String.Empty;

			public Scmd31111()
			{            	
			}            
		}

		/// <summary>
		/// Reconnect的确定
		/// </summary>
		public class Scmd10011 : NSMessage {
			/// <summary>
			/// 错误码，-1，未处理，0，正常；
			/// </summary>
            public Int16 a_code = -1;

            public Scmd10011()
            {            	
            }  
         }
		#region Guild
		/// <summary>
		/// 成功加入聊天系统
		/// </summary>
		public class Scmd11000 : NSMessage {
			/// <summary>
			/// 错误码，-1ea，未处理，0，正常；
			/// </summary>
            public Int16 a_code = -1;
			/// <summary>
			/// 最近聊天记录
			/// </summary>
			public Scmd11150[] b_chat_messages;
			/// <summary>
			/// 最近战队记录
			/// </summary>
			public Scmd11151[] c_notify_messages;
			/// <summary>
			/// 最近兵种记录
			/// </summary>
			public Scmd11152[] d_army_messages;
			/// <summary>
			/// 最近金币记录
			/// </summary>
			public Scmd11153[] e_money_messages;
			/// <summary>
			/// 最近红包记录
			/// </summary>
			public Scmd11154[] f_redpack_messages;

            
            public Scmd11000()
            {           	
            }  
         }
		
		/// <summary>
		/// 离开系统成功
		/// </summary>
		public class Scmd11001 : NSMessage {
			/// <summary>
			/// 错误码，-1，未处理，0，正常；
			/// </summary>
            public Int16 a_code = -1;

            public Scmd11001()
            {            	
            }  
         }
		
		//加入战队, 成功
		public class Scmd11100 : NSMessage {
			/// <summary>
			/// 错误码，-1，未处理，0，正常；
			/// </summary>
            public Int16 a_code = -1;

            public Scmd11100()
            {            	
            }  
         }
		
		/// <summary>
		/// 战队邀请
		/// </summary>
		public class Scmd11200 : NSMessage {
			public String a_guild_id;

			public String b_guild_name;

			public String c_inviter_id;

			public String d_inviter_name;			

            public Scmd11200()
            {            	
            }  
         }

		/// <summary>
		/// 兵种要求
		/// </summary>
		public class Scmd11112: NSMessage {
			/// <summary>
			/// 请求者
			/// </summary>
			public String a_from;

			/// <summary>
			/// 请求兵种和数量
			/// </summary>
			public String b_army;
			
			/// <summary>
			/// 请求兵种等级
			/// </summary>
			public Int32 c_level;
			
			public Scmd11112()
			{
			}  
		}		
		#endregion Guild

		#region Gold
		//黄金满了, 成功
		public class Scmd11110 : NSMessage {
			/// <summary>
			/// 错误码，-1，未处理，0，正常；
			/// </summary>
            public Int16 a_code = -1;

            public Scmd11110()
            {            	
            }  
         }
		
		//食物满了, 成功
		public class Scmd11120 : NSMessage {
			/// <summary>
			/// 错误码，-1，未处理，0，正常；
			/// </summary>
            public Int16 code = -1;

            public Scmd11120()
            {            	
            }  
         }
		#endregion Gold

		#region Chat
		/// <summary>
		/// 得到的聊天信息
		/// chat, 聊天消息
		/// </summary>
		public class Scmd11150 : GeneralMessage {
			/// <summary>
			/// 消息
			/// </summary>
			public String e_message;			

            public Scmd11150()
            {            	
            }  
         }

		/// <summary>
		/// guild, 战队
		/// </summary>
		public class Scmd11151 : GeneralMessage {
			/// <summary>
			/// 聊天动作类型
			/// </summary>
			public Int32 e_op_type;
			/// <summary>
			/// 玩家Id
			/// </summary>
			public String f_target_id;
			public String g_target_name;
			/// <summary>
			/// 玩家Id
			/// </summary>
			public String h_op_id;
			public String i_op_name;

            public Scmd11151()
            {            	
            }  
         }
		
		/// <summary>
		/// army, 兵团
		/// </summary>
		public class Scmd11152 : GeneralMessage {
			/// <summary>
			/// 当前兵种Id
			/// </summary>
			public Int32 e_current;
			
			/// <summary>
			/// 最大兵种Id
			/// </summary>
			public Int32 f_max;

            public Scmd11152()
            {            	
            }  
         }
		
		/// <summary>
		/// money, 黄金
		/// </summary>
		public class Scmd11153 : GeneralMessage {
			/// <summary>
			/// 当前兵种Id
			/// </summary>
			public Int32 e_current;
			
			/// <summary>
			/// 最大兵种Id
			/// </summary>
			public Int32 f_max;
			
            public Scmd11153()
            {            	
            }  
         }
		
		/// <summary>
		/// redpack, 红包
		/// </summary>
		public class Scmd11154 : GeneralMessage {
			/// <summary>
			/// 当前兵种Id
			/// </summary>
			public Int32 e_current;
			
			/// <summary>
			/// 最大兵种Id
			/// </summary>
			public Int32 f_max;
			/// <summary>
			/// game settings config
			/// </summary>
			public String g_desc = null;
			
			public Scmd11154()
			{            	
			}  
		}
		
		public class GeneralMessage : NSMessage
		{
			/// <summary>
			/// 聊天类型
			/// </summary>
			public Int16 a_type;
			/// <summary>
			/// 聊天时间
			/// </summary>
			public Int32 b_sendTime;
			/// <summary>
			/// 玩家Id
			/// </summary>
			public String c0_player_id;
			/// <summary>
			/// 玩家Id
			/// </summary>
			public String c1_player_name;
			public Int16 c2_player_rank;
			
			/// <summary>
			/// 消息id
			/// </summary>
			public String d_message_id;
			// player exp
			public int z_player_exp = 0;
			public Int16 z0_player_title;
			public Int16 z1_player_avatar;
			public Int16 z2_player_frame;

		}
		#endregion Chat
		
		#region Multi
		/// <summary>
		/// 成功加入聊天系统
		/// </summary>
		public class Scmd11010 : NSMessage {
			/// <summary>
			/// 错误码，-1ea，未处理，0，正常；
			/// </summary>
            public Int16 a_code = -1;
			/// <summary>
			/// 最近聊天记录
			/// </summary>
			public Scmd11150[] b_chat_messages;
			/// <summary>
			/// 最近战队记录
			/// </summary>
			public Scmd11151[] c_notify_messages;
			/// <summary>
			/// 最近兵种记录
			/// </summary>
			public Scmd11152[] d_army_messages;
			/// <summary>
			/// 最近金币记录
			/// </summary>
			public Scmd11153[] e_money_messages;
			/// <summary>
			/// 最近红包记录
			/// </summary>
			public Scmd11154[] f_redpack_messages;
			
			public Scmd11010()
			{           	
			}  
		}
		#endregion Multi
		
		#region Experience
		public class Scmd11150New : Scmd11150 {
			// player exp
			public Int32 z_player_exp;
		}
		public class Scmd11151New: Scmd11151 {
			// player exp
			public Int32 z_player_exp;
		}
		public class Scmd11152New: Scmd11152 {
			// player exp
			public Int32 z_player_exp;
		}
		public class Scmd11153New: Scmd11153 {
			// player exp
			public Int32 z_player_exp;
		}
		
		public class GeneralMessageNew : GeneralMessage
		{
			// player exp
			public Int32 z_player_exp;
		}
		#endregion Experience
		
		#region Convert
		#region Query siege
		/// <summary>
		/// query siege level
		/// </summary>
		public class Scmd10040 : NSMessage {
			/// <summary>
			/// Operation Code
			/// </summary>
			public Int16 a_code = -1;
			
			public Scmd10040()
			{            	
			}            
		}
		#endregion Query siege
		
		#region Update Chat Ui Force
		public class Scmd11114 : NSMessage {
			/// <summary>
			/// 红包数量
			/// </summary>
            public Int16 a_current = 0;

			/// <summary>
			/// 红包数量最大值
			/// </summary>
            public Int16 b_total = 0;

			public Scmd11114()
			{            	
			}  
		}
		#endregion Update Chat Ui Force

		#region 设置玩家昵称
		public class Scmd10051 : NSMessage {
			/// <summary>
			/// 玩家昵称
			/// </summary>
			public String a_NickName = string.Empty;
			
			/// <summary>
			/// 玩家成就点
			/// </summary>
			public Int32 b_AchievePoint = 0;
			
			public Scmd10051()
			{            	
			}            
		}
		#endregion
		#endregion Convert

		public class Scmd20000 : NSMessage {
			public Int32 a_currentGold;

			public Int32 b_currentFood;

			public Scmd20000()
			{
			}
		}
	}
}
