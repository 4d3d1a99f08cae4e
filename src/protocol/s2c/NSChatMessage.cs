using System.Collections;
using System.Collections.Generic;

//name="ptl"   type="short"         default="10001" desc="聊天消息"
namespace protocol.s2c
{
    public class Scmd30020 : NSMessage
    {
        //name="world_messages" type="Scmd31001[]"   default="call::Scmd31001[]::" desc="消息"
        public Scmd31001[] world_messages;
    }
    public class Scmd30010 : NSMessage
    {
        /**
        * ChatType  类型
       MESSAGE_TYPE_UNION_INVITE = 101              //军团邀请
       MESSAGE_TYPE_PLAYER_INVITE = 102             //玩家邀请
       MESSAGE_TYPE_SOLIDER = 1                               //派兵新消息
       MESSAGE_TYPE_NOTIFY = 3                                 //职务变更新消息
       MESSAGE_TYPE_CHAT = 4                                      //喇叭新消息
       MESSAGE_TYPE_REDPACK  =5                                //红包新消息
       MESSAGE_TYPE_WORLD = 7                                   //世界（普通）新消息
       MESSAGE_TYPE_SYSTEM = 8                                 //世界（系统）新消息
       MESSAGE_TYPE_UNION_SYSTEM = 9                     //军团（系统）新消息
       MESSAGE_TYPE_EWAR_SOLIDER = 10                   //派兵军团战消息
        * */
        public enum ChatType
        {
            None = 0,
            MESSAGE_TYPE_SOLIDER         = 1,
            MESSAGE_TYPE_NOTIFY          = 3,
            MESSAGE_TYPE_CHAT            = 4,
            MESSAGE_TYPE_REDPACK         = 5,
            MESSAGE_TYPE_WORLD           = 7,
            MESSAGE_TYPE_FIGHT_Data      = 71,
            MESSAGE_TYPE_SYSTEM          = 8,
            MESSAGE_TYPE_SYSTEM_Fight    = 81,
            MESSAGE_TYPE_UNION_SYSTEM    = 9,
            MESSAGE_TYPE_EWAR_SOLIDER    = 10,
            MESSAGE_TYPE_UNION_INVITE = 101,
            MESSAGE_TYPE_PLAYER_INVITE = 102,
        }

        //name="a_type"     type="short"		default="1"     desc="类型 MESSAGE_TYPE_SOLIDER MESSAGE_TYPE_NOTIFY MESSAGE_TYPE_CHAT MESSAGE_TYPE_REDPACK MESSAGE_TYPE_WORLD MESSAGE_TYPE_SYSTEM MESSAGE_TYPE_UNION_SYSTEM" 
        public short   a_type ;   
        //name="b_message"  type="stringex"	default=""	    encode="1" desc="数据"
        public string  b_message = string.Empty;

		public NewGeneralMessage GetMessageData(){
            NewGeneralMessage msg = null;
            Hashtable ht = NSSnsProxy.Instance.jsonDecode(b_message) as Hashtable;
            msg = WOEUtility.GetNewMsgFromJosnData(a_type,ht);
            return msg;
		} 

        /// <summary>
        /// 通知消息
        /// </summary>
        public class NewGeneralMessage
        {
            //name="id"     type="stringex"     default=""      encode="1" desc="消息id"
            //name="type"   type="int"          default="1"     desc="消息类型"
            public string id = string.Empty;
            public int    type;
            
            //name="send_ts"    type="int"      default="1"     desc="发送时间"
            //name="charm"      type="stringex" default=""      encode="1" desc="消息id"
            public int    send_ts;
            public string charm = string.Empty;
            
            //name="player_info"     type="Scmd30010::NewMsgPlayerInfo"    default="Scmd30010::NewMsgPlayerInfo::"      desc="消息玩家对象"
            public NewMsgPlayerInfo    player_info;

            //name="union_info"     type="Scmd30010::NewMsgUnionInfo"        default="Scmd30010::NewMsgUnionInfo::"            desc="消息军团对象"
            public NewMsgUnionInfo     union_info;
        }

        /// <summary>
        /// 世界消息
        /// </summary>
        public class NewWorldMessage : Scmd30010.NewGeneralMessage
        {
            //name="message_body"   type="Scmd30010::NewMsgChatBody"  default="Scmd30010::NewMsgChatBody::"    desc="聊天内容"
            public NewMsgChatBody   message_body;
        }

        /// <summary>
        /// 军团、玩家邀请
        /// </summary>
        public class NewInviteMessage : Scmd30010.NewGeneralMessage
        {
            //name="message_body"   type="Scmd30010::NewMsgInviteBody"  default="Scmd30010::NewMsgInviteBody::"    desc="内容"
            public NewMsgInviteBody message_body;
        }

        /// <summary>
        /// 系统消息
        /// </summary>
        public class NewSystemMessage : Scmd30010.NewWorldMessage
        {
            
        }

        /// <summary>
        /// 军团系统消息
        /// </summary>
        public class NewSystemUnionMessage : Scmd30010.NewWorldMessage
        {
            
        }

        /// <summary>
        /// 军团普通消息
        /// </summary>
        public class NewGuildMessage : Scmd30010.NewWorldMessage
        {

        }

        /// <summary>
        /// 军团职务变更消息
        /// </summary>
        public class NewGuildNotifyMessage : Scmd30010.NewGeneralMessage
        {
            //name="message_body"   type="Scmd30010::NewMsgNotifyBody"  default="Scmd30010::NewMsgNotifyBody::"    desc="内容"
            public NewMsgNotifyBody message_body;
        }


        /// <summary>
        /// 红包消息消息
        /// </summary>
        public class NewRedPackMessage : Scmd30010.NewGeneralMessage
        {
            //name="message_body"   type="Scmd30010::NewMsgRedpackBody"  default="Scmd30010::NewMsgRedpackBody::"    desc="内容"
            public NewMsgRedpackBody message_body;
        }

        /// <summary>
        /// 派兵消息
        /// </summary>
        public class NewSendArmyMessage : Scmd30010.NewGeneralMessage
        {
            //name="message_body"   type="Scmd30010::NewMsgArmyBody"  default="Scmd30010::NewMsgArmyBody::"    desc="内容"
            public NewMsgArmyBody message_body;
        }

        /// <summary>
        /// 军团战派兵消息
        /// </summary>
        public class NewEWarSendArmyMessage : Scmd30010.NewGeneralMessage
        {
            //name="message_body"   type="Scmd30010::NewEWarSendArmyBody"  default="Scmd30010::NewEWarSendArmyBody::"    desc="内容"
            public NewEWarSendArmyBody message_body;
        }

       /// <summary>
        /// 战斗数据消息
        /// </summary>
        public class FightDataMessage : Scmd30010.NewGeneralMessage
        {
            //name="message_body"   type="Scmd30010::NewMsgChatBody"  default="Scmd30010::NewMsgChatBody::"    desc="内容"
            public NewMsgChatBody message_body;
            //值={uid,current} name="target_uid"  type="stringex" default="" encode="1" desc="uid或NpcCode"
            public string target_uid = string.Empty;
            //值={uid,current} name="current_hp" type="int" default="" encode="1" desc="current_hp"
            public int    current_hp ;
        }

         /// <summary>
        /// 系统战斗消息
        /// </summary>
        public class SystemFightMessage : Scmd30010.NewWorldMessage
        {
        }

        public class NewEWarSendArmyBody
        {
            //name="uid"    type="stringex"        default=""      desc="用户id" encode="1"	
            public string uid = string.Empty;
            
            //name="castle_soldiers" type="EWarData.EWarArmy"  default="EWarData.EWarArmy::" encode="1" desc="军团战派兵消息"
            public List<EWarData.EWarArmy> castle_soldiers;
        }

        public class NewMsgPlayerInfo
        {
            //name="uid" type="stringex" default="" encode="1" desc="角色id"
            //name="nickname" type="stringex" default="" encode="1" desc="角色名字"
            //name="avatar" type="int" default="" desc="头像编码"
            //name="avatar_frame" type="int" default="" desc="头像框编码"
            //name="curr_upward_level" type="int" default="" desc="vip等级"
            //name="avatar_title" type="stringex" default="" encode="1" desc="头衔"
            //name="special_icon" type="stringex" default="" encode="1" desc="特殊记号图标"
            public string uid = string.Empty;
            public string nickname = string.Empty;
            public int avatar;
            public int avatar_frame;
            public int curr_upward_level;
            public string avatar_title = string.Empty;
            public string special_icon = string.Empty;
        }

        public class NewMsgUnionInfo
        {
            //name="union_id"   type="stringex"     default=""      encode="1" desc="军团id"
            //name="union_flag"   type="int"        default=""      desc="军团图标"
            public string union_id = string.Empty;
            public int union_flag;

            //name="union_name" type="stringex"     default=""      encode="1" desc="军团名字"
            //name="job"        type="int"          default=""      desc="职务"
            public string union_name = string.Empty;
            public int job;
        }

        /// <summary>
        /// 聊天消息实体信息
        /// </summary>
        public class NewMsgChatBody
        {
            //name="message" type="stringex" default="" encode="1" desc="聊天内容"
            public string message = string.Empty;
        }

        /// <summary>
        /// 派兵兵力消息实体信息
        /// </summary>
        public class NewMsgArmyBody
        {
            //name="current" type="int" default="" desc="派兵数量"
            //name="max" type="int" default="" desc="派兵数量上限"
            public int current;
            public int max;
        }

        /// <summary>
        /// 领取红包消息实体信息
        /// </summary>
        public class NewMsgRedpackBody
        {
            //name="message" type="stringex" default="" desc="红包提示信息"
            //name="current" type="int" default="" desc="已领取红包数量"
            //name="max" type="int" default="" desc="总共红包数量"
            public string message = string.Empty;
            public int current;
            public int max;
        }

        /// <summary>
        /// 通知消息实体信息
        /// </summary>
        public class NewMsgNotifyBody
        {
            //name="op_type" type="int" default="" desc="任免来源"
            //name="op_id" type="stringex" default="" encode="1" desc="任免者UID"
            //name="op_name" type="stringex" default="" encode="1" desc="任免者昵称"
            //name="target_id" type="stringex" default="" encode="1" desc="被任免者UID"
            //name="target_name" type="stringex" default="" encode="1" desc="被任免者昵称"
            public int    op_type;
            public string op_id      = string.Empty;
            public string op_name    = string.Empty;
            public string target_id  = string.Empty;
            public string target_name= string.Empty;
        }

        /// <summary>
        /// 邀请消息实体信息
        /// </summary>
        public class NewMsgInviteBody
        {
            //name="bugle_remain"   type="int"          default=""      desc="剩余喇叭"
            //name="message"        type="stringex"     default=""      encode="1" desc="公会邀请消息"
            public int    bugle_remain;
            public string message = string.Empty;
        }
    }
}
