/*
 * Client-to-server message classes. Each one derives from NSMessage, sets its protocol number in
 * the constructor and carries its payload in public fields. Login and reconnect requests share the
 * same four fields and defaults. Ccmd20000 batches other messages in a list, and messages 20001 to
 * 20011 report gold and food amounts, some with an id, level, action or day.
 */
using System;
using System.Collections.Generic;

namespace protocol     
{
    namespace c2s
    {
        //
        // Client 到  MServer 协议消息
        //
        //请求全服务器的ip，port
		public class Ccmd10001 : NSMessage {
            public Ccmd10001()
            {
				// These numbers line up with the PTL_ constants in ProtocolDefs, for example 10001
				// with PTL_REQUEST_SERVER.
				this.protocol = 10001;///c2s_request_server
            }
            
         }
        
		//set user name
		public class Ccmd10101 : NSMessage {
			public Ccmd10101()
			{
				this.protocol = 10101;
			}
			
		}
		
       //login成功时向服务器要数据
		public class Ccmd10000 : NSMessage {
            /// <summary>
            /// The field initializers give a_sn 20 and fixed account strings, which are sent
            /// unchanged unless the caller assigns new values.
            /// </summary>
            public Int16 a_sn = 20;

			public String b_acc_id = "1000";

			public String c_acc_name = "demo_player";

			public String d_tick = "ok";

			public Ccmd10000()
			{
				this.protocol = 10000;
			}
		}

        //exp包
		public class Ccmd10050 : NSMessage
		{
			public int a_exp = 0;

			public Ccmd10050()
			{
				this.protocol = 10050;
			}
		}

		//心跳包
		public class Ccmd10006 : NSMessage {
			
			public Ccmd10006() {
				this.protocol = 10006;
			}
		}
		//kick包
		public class Ccmd10010 : NSMessage {
			public Ccmd10010() {
				this.protocol = 10010;
			}
		}
		
		//断线重连
		public class Ccmd10011 : NSMessage {
            /// <summary>
            /// Same fields and defaults as the login message Ccmd10000, sent under 10011,
            /// PTL_Reconnect.
            /// </summary>
            public Int16 a_sn = 20;

			public String b_acc_id = "1000";

			public String c_acc_name = "demo_player";

			public String d_tick = "ok";
           
            public Ccmd10011()
            {
				this.protocol = 10011;
            }
            
         }
		
        //请求加入战队
		public class Ccmd11000 : NSMessage {
			public string a_guild_id = "demo_guild";

			public string b_guild_name = "demo_player";

            
            public Ccmd11000()
            {
				this.protocol = 11000;
            }
            
         }

		//请求邀请战队加入
		public class Ccmd11010 : NSMessage {
			public string a_guild_id = "demo_guild";
			
			/// <summary>
			/// 是玩家ID
			/// </summary>
			public string b_guild_name = "demo_player";

			public Ccmd11010()
			{
				this.protocol = 11010;
			}
			
		}
		
        //发送聊天信息
		public class Ccmd11100 : NSMessage {
			public string a_message = "Helloworld!";

            
            public Ccmd11100()
            {
				this.protocol = 11100;
            }
            
         }
		
        //黄金满了
		public class Ccmd11110 : NSMessage {
			
			/// <summary>
			/// Current and maximum gold; Ccmd11120 carries the same pair for food.
			/// </summary>
			public int a_current;
			
			public int b_max;
			
            
            public Ccmd11110()
            {
				this.protocol = 11110;
            }
            
         }
		
        //食物满了
		public class Ccmd11120 : NSMessage {
			
			public int a_current;
			
			public int b_max;
			
            
            public Ccmd11120()
            {
				this.protocol = 11120;
            }
            
         }
		
		//延迟输入操作
		public class Ccmd20000 : NSMessage {
			/// <summary>
			/// Created empty in the constructor so addMessage works at once; waitintCmdNum returns
			/// how many messages are queued.
			/// </summary>
			public List<NSMessage> messageList;
			
			public Ccmd20000()
			{
				this.protocol = 20000;//Protocol_RESOURCE_COST_CMD
				messageList = new List<NSMessage>();
			}
			
			public void addMessage(NSMessage msg)
			{
				messageList.Add(msg);
			}
			
			
			public int waitintCmdNum()
			{
				return messageList.Count;
			}
			
		}
		//建筑操作
		public class Ccmd20001 : NSMessage {
			/// <summary>
			/// a_action defaults to 1; Ccmd20002 and Ccmd20003 use the same five fields for
			/// soldiers and research.
			/// </summary>
			public short a_action = 1;

			public int b_id;

			public int c_level;

			public int d_gold;

			public int e_food;

			public Ccmd20001()
			{
				this.protocol = 20001;
			}
		}

		//兵种操作
		public class Ccmd20002 : NSMessage {
			public Int16 a_action = System.Convert.ToInt16(1);

			public int b_id;

			public int c_level;

			public int d_gold;

			public int e_food;

			public Ccmd20002()
			{
				this.protocol = 20002;
			}
		}
		
		//研究操作
		public class Ccmd20003 : NSMessage {
			public Int16 a_action = 1;
			
			public int b_id;
			
			public int c_level;
			
			public int d_gold;
			
			public int e_food;
			
			public Ccmd20003()
			{
				this.protocol = 20003;
			}
		}
		
		//战斗胜利操作
		public class Ccmd20004 : NSMessage {
			/// <summary>
			/// Battle, shop, mail and empire messages (20004, 20005, 20010, 20011) carry only a
			/// gold amount and a food amount.
			/// </summary>
			public int a_gold;
			
			public int b_food;

			public Ccmd20004()
			{
				this.protocol = 20004;
			}
		}
		
		//商店购买操作
		public class Ccmd20005 : NSMessage {
			public int a_gold;
			
			public int b_food;
			
			public Ccmd20005()
			{
				this.protocol = 20005;
			}
		}
		//任务完成操作
		public class Ccmd20006 : NSMessage {
			public int a_id;
			
			public int b_gold;
			
			public int c_food;
			
			public Ccmd20006()
			{
				this.protocol = 20006;
			}
		}
		
		//搜索对手操作
		public class Ccmd20007 : NSMessage {
			/// <summary>
			/// The town level defaults to 1 and is sent with the gold and food cost.
			/// </summary>
			public Int16 a_townLevel = 1;
			
			public int b_gold;
			
			public int c_food;
			
			public Ccmd20007()
			{
				this.protocol = 20007;
			}
		}
		
		//每日登录操作
		public class Ccmd20008 : NSMessage {
			/// <summary>
			/// The day defaults to 1, as the level does in Ccmd20009.
			/// </summary>
			public Int16 a_day = 1;
			
			public int b_gold;
			
			public int c_food;
			
			
			public Ccmd20008()
			{
				this.protocol = 20008;
			}
		}
		
		//收集资源操作
		public class Ccmd20009 : NSMessage {
			public int  a_id;

			public int b_level = 1;
			
			public int c_gold;
			
			public int d_food;
			
			public Ccmd20009()
			{
				this.protocol = 20009;
			}
		}

        //领取邮件奖励
        public class Ccmd20010 : NSMessage
        {
            public int a_gold;

            public int b_food;
						
			public Ccmd20010()
            {
                this.protocol = 20010;
            }
        }

        //领取创帝国奖励
        public class Ccmd20011 : NSMessage
        {
            public int a_gold;

            public int b_food;
			
			public Ccmd20011()
            {
                this.protocol = 20011;
            }
        }
		
		//聊天
		public class Ccmd30001: NSMessage{
			/// <summary>
			/// 1 - chat, 2 - guild, 3 - ...
			/// </summary>
			public Int16 a_type;

			/// <summary>
			/// Color id and text have no initializer, so the text is null unless the caller sets
			/// it.
			/// </summary>
			public Int16 b0_color_id;
			
			public String b1_message;
			
			public Ccmd30001()
			{
				this.protocol = 30001;
			}
		}

        //检测是否连接
		public class Ccmd30020 : NSMessage {		
			
			public Ccmd30020()
			{
				this.protocol = 30020;
			}
		}
        
        
	}
}
