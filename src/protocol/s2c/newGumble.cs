using protocol.s2c;

//name="ptl"   type="short"         default="32100" desc="新大喇叭"
namespace protocol.s2c
{
    public class Scmd30001 : NSMessage
    {
        //name="a_type"         type="short"    default="0"                         desc="类型 10=掠夺2，11=合成4，12=强化5，13=礼包品质255"
        //name="b0_remain"      type="short"    default="0"                         desc="剩余次数"
        //name="b1_code"        type="short"    default="0"                         desc="code"
        public short a_type;
        public short b0_remain;
        public short b1_code;
    }
}
//name="ptl"   type="short"         default="30001" desc="喇叭消息"

namespace protocol.s2c
{
    public class Scmd31001 : NSMessage
    {
        //name="a_type"         type="short"    default=""                          desc="类型 0、普通聊天 1、喇叭邀请 2、军团系统 3、vip系统 4、红包"
        //name="b_exp"          type="int"      default=""                          desc="预留"
        //name="c_vip"          type="short"    default=""                          desc="vip"
        //name="d_uid"          type="stringex" default=""    encode="1"            desc="uid"
        //name="e_name"         type="stringex" default=""    encode="1"            desc="名字"
        //name="f_color_id"     type="short"    default=""                          desc="颜色"
        //name="g_guild_id"     type="stringex" default=""    encode="1"            desc="军团uid"
        //name="h_guild_name"   type="stringex" default=""    encode="1"            desc="军团名"
        //name="i0_guild_flag"  type="short"    default=""                          desc="军团图标"
        //name="i1_rank"        type="short"    default=""                          desc="玩家排行"
        //name="i2_sendTime"    type="short"    default="0"                         desc="发送时间"
        //name="j_message"      type="stringex" default=""    encode="1"            desc="消息"
        //name="k_message_id"   type="stringex" default=""    encode="1"            desc="k_message_id"
        public short a_type;
        public int b_exp;
        public short c_vip;
        public string d_uid;
        public string e_name;
        public short f_color_id;
        public string g_guild_id;
        public string h_guild_name;
        public short i0_guild_flag;
        public short i1_rank;
        public int i2_sendTime;
        public string j_message;
        public string k_message_id;

        /// <summary>
        /// 当前消息是否有军团
        /// </summary>
        public bool HasGuild
        {
            get
            {
                if (g_guild_id.Length < 16) return false;
                return true;
            }
        }
    }
}
//name="ptl"   type="short"         default="31001" desc="喇叭消息"


namespace protocol.s2c
{
    public class Scmd31002 : NSMessage
    {
        public enum EType
        {
            /// <summary>
            /// 掠夺获得物品
            /// </summary>
            Loot = 10,
            /// <summary>
            /// 合成物品
            /// </summary>
            Compound = 11,
            /// <summary>
            /// 强化物品
            /// </summary>
            Enhance = 12,
            /// <summary>
            /// 礼包开启
            /// </summary>
            Gift = 13
        }
        /// <summary>
        /// 类型 10=掠夺2，11=合成4，12=强化5，13=礼包品质255
        /// </summary>
        //name="a_type"     type="short"    default=""  desc="类型 10=掠夺2，11=合成4，12=强化5，13=礼包品质255"
        public short a_type;
        //name="b_item_level"   type="short"    default="0"     desc="物品品质"
        public short b_item_level;
        //name="c_item_code"    type="stringex" encode="1"  default=""  desc="物品"
        public string c_item_code;
        //name="d_nickname"     type="stringex" encode="1"  default=""  desc="玩家"
        public string d_nickname;

        public string Message
        {
            get
            {
                string nickname = null; //玩家
                string itemName = null; //物品
                string itemColorName = null;   //颜色名称
                ItemConfig ic = null;   //入口物品配置
                ItemConfig resultIc = null;    //合成后物品配置

                ic = Conf.BaseConf<Conf.ItemConfManager>.Instance.getItemConfig(c_item_code); //玩家获得的物品配置
                if (ic is Conf.CompoundsConf) //合成道具内的物品获得合成成品
                {
                    resultIc = Conf.BaseConf<Conf.ItemConfManager>.Instance.getItemConfig((ic as Conf.CompoundsConf).target_item_code);
                }
                

                //颜色
                itemColorName = NGUITools.EncodeColor(ItemAssets.Instance.getQualityColor(ic));
                itemName = WOEUtility.GetItemName(ic);

                if (resultIc != null) //合成物品名称
                {
                    itemName = itemName + "(" + WOEUtility.GetItemName(resultIc) + ")";
                }

                string lang = string.Empty;
                if (a_type == 10) //类型 10=掠夺2，11=合成4，12=强化5，13=礼包品质255
                {
                    lang = Conf.LangMappingKeys.ITEM_LootHint;
                    nickname = string.Format(lang, d_nickname, itemColorName, itemName);
                }
                else if (a_type == 12)
                {
                    lang = Conf.LangMappingKeys.ITEM_EnhanceHint;
                    nickname = string.Format(lang, d_nickname, itemColorName, itemName, b_item_level);
                }
                else if (a_type == 11)
                {
                    lang = Conf.LangMappingKeys.ITEM_CompoundHint;
                    nickname = string.Format(lang, d_nickname, itemColorName, itemName, b_item_level);
                }

                return nickname;
            }
        }
    }
}
//name="ptl"   type="short"         default="31002" desc="物品消息"

namespace protocol.s2c
{
    public class Scmd31003 : NSMessage
    {
        /**
		 * 是否还有下一条 0=没有1=有
		 * */
        //name="a_last"     type="short"    default=""  desc="是否还有下一条"
        public short a_last;
        //name="b_gm_message"   type="stringex" encode="1"  default=""  desc="内容"
        public string b_gm_message;
    }
}
//name="ptl"   type="short"         default="31003" desc="GM"

namespace protocol.s2c
{
    public class Scmd31004 : NSMessage
    {
        //name="a_type"         type="short"    default=""  desc="未使用"
        //name="b_item_level"   type="short"    default=""  desc="稀有度"
        //name="c_gift_code"    type="stringex" default=""  desc="未使用"
        //name="d_item_code"    type="stringex" default=""  desc="礼包code"
        //name="e_nickname"     type="stringex" default=""  desc="玩家昵称"
        public short a_type;
        public short b_item_level;
        public string c_gift_code;
        public string d_item_code;
        public string e_nickname;

        public string Message
        {
            get
            {
                string nickname = null;
                string itemName = null;
                string itemName2 = null;
                string itemColorName = null;
                string needColor = null;
                ItemConfig needItem = null;
                ItemConfig gradeItem = null;

                //pack50102 PACK
                gradeItem = Conf.BaseConf<Conf.ItemConfManager>.Instance.getItemConfig(c_gift_code);
                itemName = WOEUtility.GetItemName(gradeItem);
                needColor = NGUITools.EncodeColor(ItemAssets.Instance.getQualityColor(gradeItem));
                needColor = "[" + needColor + "]";
                //mat10107 DirtyWaterBottom
                needItem = Conf.BaseConf<Conf.ItemConfManager>.Instance.getItemConfig(d_item_code);
                itemName2 = WOEUtility.GetItemName(needItem);

                itemColorName = NGUITools.EncodeColor(ItemAssets.Instance.getQualityColor(needItem));

                itemColorName = "[" + itemColorName + "]";

                string lang = Conf.LangMappingKeys.ITEM_GiftHint;

                nickname = string.Format(lang, e_nickname, needColor, itemName, itemColorName, itemName2);
                return nickname;
            }
        }
    }
}
//name="ptl"   type="short"         default="31004" desc="聊天消息"


namespace protocol.s2c
{
    public class Scmd31005 : NSMessage
    {
        //name="a_type"     type="short"    default=""  desc="类型 1=前台活动结束提示3=公告"
        public short a_type;
        //name="b_gm_message"   type="stringex" encode="1"  default=""  desc="公告内容"
        public string b_gm_message;
    }
}
//name="ptl"   type="short"         default="31005" desc="公告"

namespace protocol.s2c
{
    public class Scmd31006 : NSMessage
    {
      
        public short a_type;
        public string b_gm_message;//json 容器

 
    }
}
//name="ptl"   type="short"         default="31006" desc="活动开启公告"
namespace protocol.s2c
{
    public class Scmd31007 : NSMessage
    {
      
        public short a_type;
        public string b_gm_message;//json 容器

 
    }
}
//name="ptl"   type="short"         default="31007" desc="活动结束公告"

namespace protocol.s2c
{
    public class Scmd30666 : NSMessage
    {
        public string a_api_name = string.Empty;//api_name      stringex    encode="1"              
        public string b_json_args = string.Empty;//json_args   stringex    encode="1" 
    }
}
//name="ptl"   type="short"         default="30666" desc="恶意数据信"
