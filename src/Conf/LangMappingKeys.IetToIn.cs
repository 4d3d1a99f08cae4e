/*
 * Serves localized text as read-only static string properties. Each getter passes a fixed key
 * string to GetString on the object returned by BaseConf<LangConfManager>.Instance and returns the
 * result unchanged. Nothing is cached or stored in this class, so every property read performs a
 * fresh lookup and reflects whatever the lookup object holds at that moment. The keys fall into an
 * IET_ group, whose summaries describe empire, chat, challenge, mail and account text, and an IN_
 * group, whose summaries describe shop items and top-up messages. The properties share no state
 * beyond that lookup object, and none of them needs to be read before another.
 */
using Conf;

namespace Conf
{
    public partial class LangMappingKeys
    {

        /// <summary>
        /// 关卡
        /// </summary>
        public static string IET_EDIT_LEVEL
        {
            // Every getter below has this shape: the key literal is spelled exactly like the
            // property name, and GetString's return value is handed back as is. The literal is
            // independent of the identifier, so renaming the property keeps reading the old key,
            // while editing only the literal silently switches which configuration entry is shown.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EDIT_LEVEL"); }
        }
        /// <summary>
        /// 成员
        /// </summary>
        public static string IET_EDIT_MEMBER
        {
            // The summary matches the one on IET_MEMBERS further down, but the two properties pass
            // different keys, so configuration can word them differently; choose by key, not by
            // summary text.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EDIT_MEMBER"); }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public static string IET_EDIT_NAME
        {
            // No value is kept between reads, so reading this property twice performs two lookups;
            // a caller that reads it inside a tight loop should store the result in a local first.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EDIT_NAME"); }
        }
        /// <summary>
        /// 要求
        /// </summary>
        public static string IET_EDIT_REQUIREMENT
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EDIT_REQUIREMENT"); }
        }
        /// <summary>
        /// 保存
        /// </summary>
        public static string IET_EDIT_SAVE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EDIT_SAVE"); }
        }
        /// <summary>
        /// 选择帝国旗帜
        /// </summary>
        public static string IET_EDIT_SELECTBANNER
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EDIT_SELECTBANNER"); }
        }
        /// <summary>
        /// \u2605
        /// </summary>
        public static string IET_EDIT_STAR
        {
            // The summary holds an escape sequence rather than plain text; what this returns is
            // the configured string for the key, so the summary is not a reliable preview of the
            // output.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EDIT_STAR"); }
        }
        /// <summary>
        /// 挑战
        /// </summary>
        public static string IET_EMPIRECHALL_CHALL
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_CHALL"); }
        }
        /// <summary>
        /// 已击杀怪物:
        /// </summary>
        public static string IET_EMPIRECHALL_COUNT
        {
            // Going by its summary, this label ends in a colon and carries no placeholder, so any
            // count shown next to it has to be joined on by the caller rather than substituted
            // through string.Format.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_COUNT"); }
        }
        /// <summary>
        /// 捐献
        /// </summary>
        public static string IET_EMPIRECHALL_DONATE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_DONATE"); }
        }
        /// <summary>
        /// 资源不足
        /// </summary>
        public static string IET_EMPIRECHALL_DONATEFAIL
        {
            // Shares its summary text with IET_LackOfRes, yet the keys differ, so the two messages
            // can be configured apart; changing one entry leaves the other untouched.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_DONATEFAIL"); }
        }
        /// <summary>
        /// 捐献成功, 帝国声望增加{0},帝国英雄头衔增加{1}
        /// </summary>
        public static string IET_EMPIRECHALL_DONATEOK
        {
            // The summary shows two placeholders. With string.Format(IET_EMPIRECHALL_DONATEOK, 30,
            // 1) the first argument, 30, fills {0} and the second, 1, fills {1}. If the configured
            // text keeps {1} and only one argument is passed, string.Format throws
            // FormatException.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_DONATEOK"); }
        }
        /// <summary>
        /// 报酬
        /// </summary>
        public static string IET_EMPIRECHALL_DONATEREP
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_DONATEREP"); }
        }
        /// <summary>
        /// 无权限
        /// </summary>
        public static string IET_EMPIRECHALL_JOBERR
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_JOBERR"); }
        }
        /// <summary>
        /// 捐献点击确认即获得对应点声望奖励
        /// </summary>
        public static string IET_EMPIRECHALL_Juanxiantishi
        {
            // The key mixes upper and lower case; the literal is passed exactly as written, so any
            // change of case in it reads a different entry unless the lookup ignores case.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_Juanxiantishi"); }
        }
        /// <summary>
        /// 地图挑战
        /// </summary>
        public static string IET_EMPIRECHALL_MAPNAME
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_MAPNAME"); }
        }
        /// <summary>
        /// 今天的挑战次数已尽，请等明天再来
        /// </summary>
        public static string IET_EMPIRECHALL_NOCOUNT
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_NOCOUNT"); }
        }
        /// <summary>
        /// 可获得星星{0}个
        /// </summary>
        public static string IET_EMPIRECHALL_STARS
        {
            // One placeholder per the summary: formatting with 3 yields the sentence with 3 in
            // place of {0}. Extra arguments beyond the highest referenced index are ignored by
            // string.Format, so passing more does not fail.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_STARS"); }
        }
        /// <summary>
        /// 挑战成功后，可以杀掉大钻石{0}个，道具{1}个
        /// </summary>
        public static string IET_EMPIRECHALL_TIP
        {
            // Two placeholders in order, {0} then {1}; for example, the arguments 2 and 5 place 2
            // at the first spot and 5 at the second. Swapping the arguments swaps the numbers in
            // the text without any error.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_TIP"); }
        }
        /// <summary>
        /// 领取奖励
        /// </summary>
        public static string IET_GOTREWARD
        {
            // The returned text is only a label; this getter triggers no reward logic, and reading
            // it has no effect beyond the lookup.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_GOTREWARD"); }
        }
        /// <summary>
        /// 收件箱 （有新信件未读）
        /// </summary>
        public static string IET_INBOXTIP
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_INBOXTIP"); }
        }
        /// <summary>
        /// 邀请
        /// </summary>
        public static string IET_INVITE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_INVITE"); }
        }
        /// <summary>
        /// 邀请查看者和SID加入该帝国
        /// </summary>
        public static string IET_INVITEMESSAGE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_INVITEMESSAGE"); }
        }
        /// <summary>
        /// 恺撒
        /// </summary>
        public static string IET_JOB_CAESAR
        {
            // IET_JOB_CAESAR, IET_JOB_ELDER, IET_JOB_MEMBER and IET_JOB_PRAETOR, together with
            // IET_JOB_GODDESS and IET_JOB_KNIGHT further down, are separate keys. This class
            // offers no mapping from a rank value to one of them, so the caller picks the
            // property.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_JOB_CAESAR"); }
        }
        /// <summary>
        /// 元老
        /// </summary>
        public static string IET_JOB_ELDER
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_JOB_ELDER"); }
        }
        /// <summary>
        /// 自由人
        /// </summary>
        public static string IET_JOB_MEMBER
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_JOB_MEMBER"); }
        }
        /// <summary>
        /// 执政官
        /// </summary>
        public static string IET_JOB_PRAETOR
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_JOB_PRAETOR"); }
        }
        /// <summary>
        /// 加入
        /// </summary>
        public static string IET_JOIN
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_JOIN"); }
        }
        /// <summary>
        /// 踢出玩家：
        /// </summary>
        public static string IET_KICK
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_KICK"); }
        }
        /// <summary>
        /// 离开
        /// </summary>
        public static string IET_LEAVE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_LEAVE"); }
        }
        /// <summary>
        /// 离开帝国后距上次离开帝国满 24 小时后才能加入帝国
        /// </summary>
        public static string IET_LEAVE_MSG
        {
            // The waiting period quoted in the summary lives only in the text; this getter
            // enforces no timer and reads no time value.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_LEAVE_MSG"); }
        }
        /// <summary>
        /// 建议您添加了以下物品到您的购物车：
        /// </summary>
        public static string IET_LEFT_MESSAGE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_LEFT_MESSAGE"); }
        }
        /// <summary>
        /// 达到帝国挑战最高关卡才能申请加入帝国！
        /// </summary>
        public static string IET_LEVELLIMIT
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_LEVELLIMIT"); }
        }
        /// <summary>
        /// 升级
        /// </summary>
        public static string IET_LEVELUP
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_LEVELUP"); }
        }
        /// <summary>
        /// 成员
        /// </summary>
        public static string IET_MEMBERS
        {
            // Distinct key from IET_EDIT_MEMBER despite the same summary wording.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_MEMBERS"); }
        }
        /// <summary>
        /// 暂无战报
        /// </summary>
        public static string IET_NOBATTLELOG
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_NOBATTLELOG"); }
        }
        /// <summary>
        /// 邮箱为空.
        /// </summary>
        public static string IET_NOMAIL
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_NOMAIL"); }
        }
        /// <summary>
        /// 需要：君王等级（ \n    1）
        /// </summary>
        public static string IET_PRE_LV
        {
            // The summary shows an escaped line break. Whether the returned string holds a real
            // newline depends on how the configured entry is stored, since this getter passes the
            // text through untouched.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PRE_LV"); }
        }
        /// <summary>
        /// 加入帝国需\n君王等级\nVIP等级
        /// </summary>
        public static string IET_PRE_VIP
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PRE_VIP"); }
        }
        /// <summary>
        /// 晋升
        /// </summary>
        public static string IET_PROMOTE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PROMOTE"); }
        }
        /// <summary>
        /// 拒绝
        /// </summary>
        public static string IET_REJECT
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REJECT"); }
        }
        /// <summary>
        /// 回放
        /// </summary>
        public static string IET_REPLAY
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REPLAY"); }
        }
        /// <summary>
        /// 再来一次
        /// </summary>
        public static string IET_REPLAY_AGAIN
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REPLAY_AGAIN"); }
        }
        /// <summary>
        /// 回放结束
        /// </summary>
        public static string IET_REPLAY_END
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REPLAY_END"); }
        }
        /// <summary>
        /// 任何人可进入
        /// </summary>
        public static string IET_REQ_ANYONE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REQ_ANYONE"); }
        }
        /// <summary>
        /// 未开放
        /// </summary>
        public static string IET_REQ_CLOSED
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REQ_CLOSED"); }
        }
        /// <summary>
        /// AP贡献达到1000点
        /// </summary>
        public static string IET_REQ_EP1000
        {
            // IET_REQ_EP1000, IET_REQ_EP1500, IET_REQ_EP2000 and IET_REQ_EP3000 each fix their
            // threshold in the text. A threshold outside these four, such as 2500, can only be
            // shown through IET_REQ_EP_Val, which takes the number as a format argument.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REQ_EP1000"); }
        }
        /// <summary>
        /// AP贡献达到1500点
        /// </summary>
        public static string IET_REQ_EP1500
        {
            // The number in this key is part of the key string only; nothing here parses it, so
            // the displayed figure comes entirely from configuration.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REQ_EP1500"); }
        }
        /// <summary>
        /// AP贡献达到2000点
        /// </summary>
        public static string IET_REQ_EP2000
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REQ_EP2000"); }
        }
        /// <summary>
        /// AP贡献达到3000点
        /// </summary>
        public static string IET_REQ_EP3000
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REQ_EP3000"); }
        }
        /// <summary>
        /// 邀请加入
        /// </summary>
        public static string IET_REQ_INVITE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REQ_INVITE"); }
        }
        /// <summary>
        /// 复仇
        /// </summary>
        public static string IET_REVENGE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REVENGE"); }
        }
        /// <summary>
        /// 获得
        /// </summary>
        public static string IET_REWARD
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REWARD"); }
        }
        /// <summary>
        /// 查询
        /// </summary>
        public static string IET_SEARCH
        {
            // IET_TAB_SEARCHEMPIRES carries the same summary wording; the keys stay separate, so a
            // button label and a tab title can diverge.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_SEARCH"); }
        }
        /// <summary>
        /// 请输入玩家名称/帝国名称
        /// </summary>
        public static string IET_SEARCH_NAME
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_SEARCH_NAME"); }
        }
        /// <summary>
        /// 系统
        /// </summary>
        public static string IET_SYSTEMINFO
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_SYSTEMINFO"); }
        }
        /// <summary>
        /// 成就排行
        /// </summary>
        public static string IET_TAB_ACHIEVEMENT
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_ACHIEVEMENT"); }
        }
        /// <summary>
        /// 战斗记录
        /// </summary>
        public static string IET_TAB_BATTLELOG
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_BATTLELOG"); }
        }
        /// <summary>
        /// 建立帝国
        /// </summary>
        public static string IET_TAB_CREATEEMPIRE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_CREATEEMPIRE"); }
        }
        /// <summary>
        /// 每日任务
        /// </summary>
        public static string IET_TAB_DAILYTASK
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_DAILYTASK"); }
        }
        /// <summary>
        /// 帝国挑战
        /// </summary>
        public static string IET_TAB_EMPIRECHALLENGE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_EMPIRECHALLENGE"); }
        }
        /// <summary>
        /// 收件箱
        /// </summary>
        public static string IET_TAB_INBOX
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_INBOX"); }
        }
        /// <summary>
        /// 邀请玩家
        /// </summary>
        public static string IET_TAB_INVITEPLAYER
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_INVITEPLAYER"); }
        }
        /// <summary>
        /// 加入的帝国
        /// </summary>
        public static string IET_TAB_JOINEMPIRE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_JOINEMPIRE"); }
        }
        /// <summary>
        /// 我的帝国
        /// </summary>
        public static string IET_TAB_MYEMPIRE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_MYEMPIRE"); }
        }
        /// <summary>
        /// 查询
        /// </summary>
        public static string IET_TAB_SEARCHEMPIRES
        {
            // Separate entry from IET_SEARCH even though both summaries read the same.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_SEARCHEMPIRES"); }
        }
        /// <summary>
        /// 帝国排行榜
        /// </summary>
        public static string IET_TAB_TOPEMPIRES
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_TOPEMPIRES"); }
        }
        /// <summary>
        /// 玩家排行
        /// </summary>
        public static string IET_TAB_TOPPLAYERS
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_TOPPLAYERS"); }
        }
        /// <summary>
        /// 帝国挑战(挑战结束后占据第一的玩家可获得指定金币奖励)
        /// </summary>
        public static string IET_TIP
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TIP"); }
        }
        /// <summary>
        /// 捐献兵力
        /// </summary>
        public static string IET_TROOPS_DONATE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TROOPS_DONATE"); }
        }
        /// <summary>
        /// 查看
        /// </summary>
        public static string IET_VIEW
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_VIEW"); }
        }
        /// <summary>
        /// 查看对方帝国并判定是否继续
        /// </summary>
        public static string IET_VISIT
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_VISIT"); }
        }
        /// <summary>
        /// 帝国挑战最高关第{0}关处才可以发起创建申请，（低于第10关系统自动拒绝）。
        /// </summary>
        public static string IET_DLG_LEVELUP_NEEDSTAR
        {
            // The summary combines a {0} placeholder with a level number typed into the sentence.
            // Only {0} changes with the format argument, for example 15; the typed number stays
            // whatever the configured text says.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_DLG_LEVELUP_NEEDSTAR"); }
        }
        /// <summary>
        /// 暂无
        /// </summary>
        public static string IET_TEXT_DEFDESC
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TEXT_DEFDESC"); }
        }
        /// <summary>
        /// 确定要踢掉这个成员吗
        /// </summary>
        public static string IET_CONFIRM_KICK
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_CONFIRM_KICK"); }
        }
        /// <summary>
        /// 女神
        /// </summary>
        public static string IET_JOB_GODDESS
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_JOB_GODDESS"); }
        }
        /// <summary>
        /// 骑士
        /// </summary>
        public static string IET_JOB_KNIGHT
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_JOB_KNIGHT"); }
        }
        /// <summary>
        /// 领取
        /// </summary>
        public static string IET_AWARD_BTN_TEXT
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_AWARD_BTN_TEXT"); }
        }
        /// <summary>
        /// 当前排名
        /// </summary>
        public static string IET_AWARD_RANK
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_AWARD_RANK"); }
        }
        /// <summary>
        /// 请尽快登录,获得排名 {0} 的可领奖品
        /// </summary>
        public static string IET_AWARD_TOP_TIP
        {
            // One placeholder for the rank, going by the summary; string.Format(IET_AWARD_TOP_TIP,
            // 3) puts 3 where {0} sits.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_AWARD_TOP_TIP"); }
        }
        /// <summary>
        /// 钻石奖励
        /// </summary>
        public static string IET_AWARD_DIAMOND_AWARD
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_AWARD_DIAMOND_AWARD"); }
        }
        /// <summary>
        /// AP贡献达到{0}点
        /// </summary>
        public static string IET_REQ_EP_Val
        {
            // Parameterized counterpart of the fixed IET_REQ_EP keys:
            // string.Format(IET_REQ_EP_Val, 2500) gives the requirement sentence with 2500
            // inserted. If the configured text lacks {0}, the argument is silently dropped and no
            // exception is raised.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REQ_EP_Val"); }
        }
        /// <summary>
        /// 恺撒排行
        /// </summary>
        public static string IET_Tab_TopCaesars
        {
            // Several IET_Tab_ keys use mixed case while others such as IET_TAB_TOPPLAYERS are all
            // capitals; both spellings are passed verbatim, so they name different entries.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_Tab_TopCaesars"); }
        }
        /// <summary>
        /// 保护盾
        /// </summary>
        public static string IET_SHIELD
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_SHIELD"); }
        }
        /// <summary>
        /// 确定
        /// </summary>
        public static string IET_CONFIRM
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_CONFIRM"); }
        }
        /// <summary>
        /// 帝国
        /// </summary>
        public static string IET_Tab_EmpireChannel
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_Tab_EmpireChannel"); }
        }
        /// <summary>
        /// 世界
        /// </summary>
        public static string IET_Tab_GlobalChannel
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_Tab_GlobalChannel"); }
        }
        /// <summary>
        /// 私聊
        /// </summary>
        public static string IET_Tab_TempChannel
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_Tab_TempChannel"); }
        }
        /// <summary>
        /// 屏蔽了该玩家
        /// </summary>
        public static string IET_INFO_BLOCK
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_INFO_BLOCK"); }
        }
        /// <summary>
        /// 已禁言！可用物品{0}解除禁言
        /// </summary>
        public static string IET_INFO_PROHIBIT
        {
            // Going by the summary, {0} stands for an item name or count supplied by the caller;
            // without a format call the braces would appear in the displayed text as is.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_INFO_PROHIBIT"); }
        }
        /// <summary>
        /// 已发出邀请，等待对方回应
        /// </summary>
        public static string IET_INFO_SENT_INVITATION
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_INFO_SENT_INVITATION"); }
        }
        /// <summary>
        /// 免费
        /// </summary>
        public static string IET_WORLD_INVITE_1
        {
            // IET_WORLD_INVITE_1 and IET_WORLD_ASK_1 share their summary text but read separate
            // keys, so the two labels can be changed independently.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_WORLD_INVITE_1"); }
        }
        /// <summary>
        /// ·{0}发送了组队邀请（免费） 
        /// </summary>
        public static string IET_WORLD_INVITE_2
        {
            // The summary ends with a trailing space. Any padding in the output comes from the
            // configured entry, because the getter neither trims nor pads the string.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_WORLD_INVITE_2"); }
        }
        /// <summary>
        /// 免费
        /// </summary>
        public static string IET_WORLD_ASK_1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_WORLD_ASK_1"); }
        }
        /// <summary>
        /// {0}寻求组队及帮助（免费）
        /// </summary>
        public static string IET_WORLD_ASK_2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_WORLD_ASK_2"); }
        }
        /// <summary>
        /// 挑衅一个玩家
        /// </summary>
        public static string IET_PROVOKE_PERSON_1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PROVOKE_PERSON_1"); }
        }
        /// <summary>
        /// · {0} 向 {1} 发起了挑衅P挑衅
        /// </summary>
        public static string IET_PROVOKE_PERSON_2
        {
            // Two placeholders appear in the order {0} then {1}, so the first format argument
            // lands before the second in the sentence; a configured translation may reorder the
            // indices without any change needed here.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PROVOKE_PERSON_2"); }
        }
        /// <summary>
        /// · {0} 向 {1} 发起了挑衅
        /// </summary>
        public static string IET_PROVOKE_PERSON_3
        {
            // Summary text matches IET_PROVOKE_GUILD_3, but the keys differ, so player and empire
            // versions can be worded differently.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PROVOKE_PERSON_3"); }
        }
        /// <summary>
        /// 挑衅帝国
        /// </summary>
        public static string IET_PROVOKE_GUILD_1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PROVOKE_GUILD_1"); }
        }
        /// <summary>
        /// · {0} 向{1} 发起了挑衅（P挑衅）
        /// </summary>
        public static string IET_PROVOKE_GUILD_2
        {
            // Like IET_PROVOKE_PERSON_2, this takes two arguments; passing only one when {1} is
            // present in the configured text throws FormatException.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PROVOKE_GUILD_2"); }
        }
        /// <summary>
        /// · {0} 向 {1} 发起了挑衅
        /// </summary>
        public static string IET_PROVOKE_GUILD_3
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PROVOKE_GUILD_3"); }
        }
        /// <summary>
        /// 购买{0}个 共计{1}钻石
        /// </summary>
        public static string IET_BUY_HORN
        {
            // Two placeholders: count and total. No arithmetic happens here, so a total such as 5
            // × 10 = 50 must be worked out before string.Format(IET_BUY_HORN, 5, 50) is called.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_BUY_HORN"); }
        }
        /// <summary>
        /// 求助号角
        /// </summary>
        public static string IET_ASK_HORN
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_ASK_HORN"); }
        }
        /// <summary>
        /// 邀请号角
        /// </summary>
        public static string IET_INVITE_HORN
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_INVITE_HORN"); }
        }
        /// <summary>
        /// 挑衅玩家
        /// </summary>
        public static string IET_PROVOKE_PALYER
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PROVOKE_PALYER"); }
        }
        /// <summary>
        /// 挑衅
        /// </summary>
        public static string IET_PROVOKE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PROVOKE"); }
        }
        /// <summary>
        /// ·已发起对{0}的挑衅，请等待对方回应！（每小时恢复1次）
        /// </summary>
        public static string IET_INFO_PROVOKE_PERSON
        {
            // The recovery rate mentioned in the summary is text only; no counter or timer is read
            // by this getter.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_INFO_PROVOKE_PERSON"); }
        }
        /// <summary>
        /// ·今日还可发送{0}次求助号角（随号角UP增加，不累积）
        /// </summary>
        public static string IET_INFO_HORN_NUMBER
        {
            // {0} takes the remaining count; string.Format(IET_INFO_HORN_NUMBER, 0) still yields a
            // full sentence showing 0, so an exhausted count needs no separate key.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_INFO_HORN_NUMBER"); }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public static string IET_CLOSE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_CLOSE"); }
        }
        /// <summary>
        /// 购买
        /// </summary>
        public static string IET_BUY
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_BUY"); }
        }
        /// <summary>
        /// 离开帝国
        /// </summary>
        public static string IET_LEAVE_EMPIRE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_LEAVE_EMPIRE"); }
        }
        /// <summary>
        /// 征服天下
        /// </summary>
        public static string IET_TAB_TOPWORLD
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_TAB_TOPWORLD"); }
        }
        /// <summary>
        /// 所有物资坑都被捐满了
        /// </summary>
        public static string IET_EMPIRECHALL_DONATE_FULL
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMPIRECHALL_DONATE_FULL"); }
        }
        /// <summary>
        /// 登录
        /// </summary>
        public static string IET_PLAYER_LOGIN
        {
            // IET_PLAYER_LOGIN and IET_LOGIN, like IET_PLAYER_REGISTER and IET_REGISTER, carry the
            // same summary text but separate keys; edit the entry that matches the control
            // actually bound.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PLAYER_LOGIN"); }
        }
        /// <summary>
        /// 注册
        /// </summary>
        public static string IET_PLAYER_REGISTER
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PLAYER_REGISTER"); }
        }
        /// <summary>
        /// 注册
        /// </summary>
        public static string IET_REGISTER
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REGISTER"); }
        }
        /// <summary>
        /// 登录
        /// </summary>
        public static string IET_LOGIN
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_LOGIN"); }
        }
        /// <summary>
        /// 账    号
        /// </summary>
        public static string IET_ACCOUNT
        {
            // The spaced-out wording in the summary suggests alignment through padding; any such
            // spacing comes from the configured entry, so layout tweaks of this kind belong in
            // configuration rather than in this getter.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_ACCOUNT"); }
        }
        /// <summary>
        /// 密    码
        /// </summary>
        public static string IET_PASS_WORD
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PASS_WORD"); }
        }
        /// <summary>
        /// 确认密码
        /// </summary>
        public static string IET_CONFIRM_PASS_WORD
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_CONFIRM_PASS_WORD"); }
        }
        /// <summary>
        /// 账号格式错误
        /// </summary>
        public static string IET_ACCOUNT_ERROR
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_ACCOUNT_ERROR"); }
        }
        /// <summary>
        /// 密码不能为空
        /// </summary>
        public static string IET_PASS_WORD_EMPTY
        {
            // Only the message text is supplied; the emptiness check it describes is not performed
            // here.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PASS_WORD_EMPTY"); }
        }
        /// <summary>
        /// 确认密码和密栋宇紃盅在丒锛?
        /// </summary>
        public static string IET_PASS_WORD_DIFFERENT
        {
            // The displayed wording is the configured entry for this key; the summary above has no
            // effect at run time, so changing what users see means editing configuration.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PASS_WORD_DIFFERENT"); }
        }
        /// <summary>
        /// 注册失败
        /// </summary>
        public static string IET_REGISTER_FAILD
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REGISTER_FAILD"); }
        }
        /// <summary>
        /// 注册成功，去登录
        /// </summary>
        public static string IET_REGISTER_SUCCESS
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REGISTER_SUCCESS"); }
        }
        /// <summary>
        /// 登录失败
        /// </summary>
        public static string IET_LOGIN_FAILD
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_LOGIN_FAILD"); }
        }
        /// <summary>
        /// 绑定邮箱
        /// </summary>
        public static string IET_BANDING_EMAIL
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_BANDING_EMAIL"); }
        }
        /// <summary>
        /// 邮  箱
        /// </summary>
        public static string IET_EMAIL
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMAIL"); }
        }
        /// <summary>
        /// 确认邮箱
        /// </summary>
        public static string IET_CONFIRM_EMAIL
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_CONFIRM_EMAIL"); }
        }
        /// <summary>
        /// 邮箱格式错误
        /// </summary>
        public static string IET_EMAIL_ERROR
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMAIL_ERROR"); }
        }
        /// <summary>
        /// 确认邮和暖欎盅刃栋
        /// </summary>
        public static string IET_EMAIL_DIFFERENT
        {
            // As with the password message, the run-time text comes from configuration alone, not
            // from the summary.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMAIL_DIFFERENT"); }
        }
        /// <summary>
        /// 奖励预览
        /// </summary>
        public static string IET_BtnPlayerAwards
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_BtnPlayerAwards"); }
        }
        /// <summary>
        /// 规则说明
        /// </summary>
        public static string IET_BtnPlayerRule
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_BtnPlayerRule"); }
        }
        /// <summary>
        /// PlayerAwardsInfo
        /// </summary>
        public static string IET_PlayerAwardsInfo
        {
            // The summary merely repeats the key's tail and gives no hint of the real text; look
            // up the configured entry to see the content.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PlayerAwardsInfo"); }
        }
        /// <summary>
        /// PlayerRuleInfo
        /// </summary>
        public static string IET_PlayerRuleInfo
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PlayerRuleInfo"); }
        }
        /// <summary>
        /// 星数不足
        /// </summary>
        public static string IET_LackOfStar
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_LackOfStar"); }
        }
        /// <summary>
        /// 资源不足
        /// </summary>
        public static string IET_LackOfRes
        {
            // Same summary wording as IET_EMPIRECHALL_DONATEFAIL, different key.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_LackOfRes"); }
        }
        /// <summary>
        /// 前往战斗
        /// </summary>
        public static string IET_GoToFight
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_GoToFight"); }
        }
        /// <summary>
        /// 晋升帝国所需金额
        /// </summary>
        public static string IET_DLG_LEVELUP_BYRES
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_DLG_LEVELUP_BYRES"); }
        }
        /// <summary>
        /// 晋升帝国所需金币
        /// </summary>
        public static string IET_Upgrade_Empire_Need
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_Upgrade_Empire_Need"); }
        }
        /// <summary>
        /// 星
        /// </summary>
        public static string IET_Star
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_Star"); }
        }
        /// <summary>
        /// 个

        /// "自己的个人总贡献"
        /// </summary>
        public static string IET_DevoteAchievement
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_DevoteAchievement"); }
        }
        /// <summary>
        /// EmpireHonerRule
        /// </summary>
        public static string IET_EmpireHonerRule
        {
            // Summary again echoes the key name; the actual rule text lives in configuration under
            // IET_EmpireHonerRule.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EmpireHonerRule"); }
        }
        /// <summary>
        /// EmpireHonerRule2
        /// </summary>
        public static string IET_EmpireHonerRuleDes
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EmpireHonerRuleDes"); }
        }
        /// <summary>
        /// 注：排名将于每周一重置。
        /// </summary>
        public static string IET_AvtivityDes
        {
            // The weekly reset stated in the summary is text only; IET_AvtivityDes2 holds the
            // daily variant, and neither getter performs any reset.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_AvtivityDes"); }
        }
        /// <summary>
        /// 天
        /// </summary>
        public static string IET_Days
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_Days"); }
        }
        /// <summary>
        /// 注：排名将于每天重置。
        /// </summary>
        public static string IET_AvtivityDes2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_AvtivityDes2"); }
        }
        /// <summary>
        /// 刷新
        /// </summary>
        public static string IET_Refresh
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_Refresh"); }
        }
        /// <summary>
        /// 召集
        /// </summary>
        public static string IET_Tab_RecruitChannel
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_Tab_RecruitChannel"); }
        }
        /// <summary>
        /// 发送
        /// </summary>
        public static string IET_SEND
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_SEND"); }
        }
        /// <summary>
        /// ·{0}发送了组队邀请（发送X个帝国成员）{1}
        /// </summary>
        public static string IET_RECRUIT_INVITE
        {
            // Two placeholders per the summary, {0} near the start and {1} at the end; the count
            // written in the middle of the summary is not a placeholder and cannot be filled by
            // string.Format.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_RECRUIT_INVITE"); }
        }
        /// <summary>
        /// ·{0}发送了组队邀请（发
        /// </summary>
        public static string IET_RECRUIT_INVITE_PART1
        {
            // IET_RECRUIT_INVITE_PART1, PART2 and PART3 are separate lookups. According to their
            // summaries, {0} sits in PART1 and {1} in PART3, so each piece must be formatted on
            // its own before any joining.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_RECRUIT_INVITE_PART1"); }
        }
        /// <summary>
        /// 送了个帝国成
        /// </summary>
        public static string IET_RECRUIT_INVITE_PART2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_RECRUIT_INVITE_PART2"); }
        }
        /// <summary>
        /// 员）{1}
        /// </summary>
        public static string IET_RECRUIT_INVITE_PART3
        {
            // If the configured text keeps {1} as the summary shows, formatting this piece alone
            // still needs two arguments, for example string.Format(IET_RECRUIT_INVITE_PART3, "",
            // name), because string.Format requires an argument for every index up to the highest
            // one used.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_RECRUIT_INVITE_PART3"); }
        }
        /// <summary>
        /// 离开召集大厅需等待：30秒
        /// </summary>
        public static string IET_Leave_Prompt
        {
            // The wait length appears inside the sentence itself; changing the real delay
            // elsewhere would not update this text, which must be edited in configuration to
            // match.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_Leave_Prompt"); }
        }
        /// <summary>
        /// ·{0}发送了组队邀请（发
        /// </summary>
        public static string IET_RECRUIT_ASK
        {
            // Its summary matches IET_RECRUIT_INVITE_PART1, yet it reads its own key, so the two
            // can differ.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_RECRUIT_ASK"); }
        }
        /// <summary>
        /// 弹劾
        /// </summary>
        public static string IET_IMPEACH
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_IMPEACH"); }
        }

        /// <summary>
        /// From here through IN_IID_FOOD_SOME the properties carry no summary; they still follow
        /// the same getter shape, with the key literal equal to the property name.
        /// </summary>
        public static string IN_IID_SHIELD_DAY
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_SHIELD_DAY"); }
        }
        /// <summary>
        /// IN_IID_SHIELD_DAY, IN_IID_SHIELD_2DAY and IN_IID_SHIELD_WEEK are three separate keys;
        /// the durations appear only in their names and are not computed anywhere here.
        /// </summary>
        public static string IN_IID_SHIELD_2DAY
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_SHIELD_2DAY"); }
        }
        public static string IN_IID_SHIELD_WEEK
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_SHIELD_WEEK"); }
        }
        /// <summary>
        /// Nine IN_IID_DIAMOND_ keys follow, from FIRST through LARGECHEST, each a separate lookup
        /// with no ordering or relation between them expressed in code.
        /// </summary>
        public static string IN_IID_DIAMOND_FIRST
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_DIAMOND_FIRST"); }
        }
        public static string IN_IID_DIAMOND_MONTH
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_DIAMOND_MONTH"); }
        }
        public static string IN_IID_DIAMOND_LIMIT
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_DIAMOND_LIMIT"); }
        }
        public static string IN_IID_DIAMOND_LITTLE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_DIAMOND_LITTLE"); }
        }
        public static string IN_IID_DIAMOND_SEVERAL
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_DIAMOND_SEVERAL"); }
        }
        public static string IN_IID_DIAMOND_SMALLBAG
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_DIAMOND_SMALLBAG"); }
        }
        public static string IN_IID_DIAMOND_LARGEBAG
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_DIAMOND_LARGEBAG"); }
        }
        public static string IN_IID_DIAMOND_SMALLCHEST
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_DIAMOND_SMALLCHEST"); }
        }
        public static string IN_IID_DIAMOND_LARGECHEST
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_DIAMOND_LARGECHEST"); }
        }
        /// <summary>
        /// IN_IID_GOLD_ and IN_IID_FOOD_ each come as LITTLE, SOME and MANY; the size word is part
        /// of the key string only, and nothing here maps it to an amount.
        /// </summary>
        public static string IN_IID_GOLD_LITTLE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_GOLD_LITTLE"); }
        }
        public static string IN_IID_GOLD_SOME
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_GOLD_SOME"); }
        }
        public static string IN_IID_GOLD_MANY
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_GOLD_MANY"); }
        }
        public static string IN_IID_FOOD_LITTLE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_FOOD_LITTLE"); }
        }
        public static string IN_IID_FOOD_SOME
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_FOOD_SOME"); }
        }
        /// <summary>
        /// FOODMany
        /// </summary>
        public static string IN_IID_FOOD_MANY
        {
            // Completes the FOOD trio; its summary just restates the key and gives no preview of
            // the configured text.
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IID_FOOD_MANY"); }
        }
        /// <summary>
        /// 稀有宝箱
        /// </summary>
        public static string IN_ITEM_Rare
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_Rare"); }
        }
        /// <summary>
        /// 一箱稀有宝箱
        /// </summary>
        public static string IN_ITEM_RareBale
        {
            // Single and Bale variants come in pairs for Rare, Epic and Bread, each pair being two
            // independent keys rather than one key with a quantity argument.
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_RareBale"); }
        }
        /// <summary>
        /// 史诗宝箱
        /// </summary>
        public static string IN_ITEM_Epic
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_Epic"); }
        }
        /// <summary>
        /// 一箱史诗宝箱
        /// </summary>
        public static string IN_ITEM_EpicBale
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_EpicBale"); }
        }
        /// <summary>
        /// 比萨饼
        /// </summary>
        public static string IN_ITEM_Bread
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_Bread"); }
        }
        /// <summary>
        /// 一箱比萨饼
        /// </summary>
        public static string IN_ITEM_BreadBale
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_BreadBale"); }
        }
        /// <summary>
        /// 恭喜获得首次充值优惠{0}次，获得{1}个\ 钻石！ \
        /// </summary>
        public static string IN_IN_TreasureFavorableFirst
        {
            // The summary shows two placeholders, {0} for a count and {1} for an amount; for
            // example, string.Format(IN_IN_TreasureFavorableFirst, 1, 100) inserts 1 and 100.
            // Stray backslashes in the summary tell nothing reliable about the configured text.
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IN_TreasureFavorableFirst"); }
        }
        /// <summary>
        /// 恭喜获得优惠充值{0}次，获得{1}个钻石！
        /// </summary>
        public static string IN_IN_TreasureFavorableNext
        {
            // Same two-argument pattern as the first-purchase message; both arguments must be
            // supplied whenever the configured text keeps {1}.
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IN_TreasureFavorableNext"); }
        }
        /// <summary>
        /// 恭喜获得每日充值{0}次，获得{1}个钻石！
        /// </summary>
        public static string IN_IN_TreasureDaily
        {
            // Two placeholders again, in the order count then amount.
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_IN_TreasureDaily"); }
        }
        /// <summary>
        /// 格雷厄姆之贺礼
        /// </summary>
        public static string IN_ITEM_ALTHORY
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_ALTHORY"); }
        }
        /// <summary>
        /// 等下！先休息一下！
        ///\n不要太拼命！
        /// </summary>
        public static string IN_ITEM_ENERGY
        {
            // The summary spans two lines; any line break in the shown text comes from the
            // configured entry, since the getter returns the string unchanged.
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_ENERGY"); }
        }
        /// <summary>
        /// 被侦查的冷却时间减少5分钟。
        /// </summary>
        public static string IN_ITEM_RESSHIED
        {
            // The cooldown change described in the summary is text only; this property alters no
            // timer.
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_RESSHIED"); }
        }
        /// <summary>
        /// 诺维达雪花已返城
        /// 等待下次挑战。
        /// </summary>
        public static string IN_ITEM_NOVSHIED
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_NOVSHIED"); }
        }
        /// <summary>
        /// X4助威
        /// 挑战你感兴趣的玩家
        /// 发送4次助威号角。
        /// </summary>
        public static string IN_ITEM_HORN1
        {
            // IN_ITEM_HORN1 to IN_ITEM_HORN4 are numbered 1 to 4, while their summaries quote 4,
            // 15, 40 and 80. The suffix is not the amount, and nothing here derives an amount from
            // it.
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_HORN1"); }
        }
        /// <summary>
        /// X15助威
        /// 挑战你感兴趣的玩家，
        /// 发送15次助威号角。
        /// </summary>
        public static string IN_ITEM_HORN2 {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_HORN2"); }
        }
        /// <summary>
        /// X40助威
        /// 挑战你感兴趣的玩家，
        /// 发送40次助威号角。
        /// </summary>
        public static string IN_ITEM_HORN3 {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_HORN3"); }
        }
        /// <summary>
        /// X80助威
        /// 挑战你感兴趣的玩家，
        /// 发送80次助威号角。
        /// </summary>
        public static string IN_ITEM_HORN4 {
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_HORN4"); }
        }
        /// <summary>
        /// 普通宝箱
        /// </summary>
        public static string IN_ITEM_Bronze {
            // Last key in the IN_ITEM_ series; like every property here, it reads configuration on
            // each access and returns what it gets.
            get { return BaseConf<LangConfManager>.Instance.GetString("IN_ITEM_Bronze"); }
        }
    }
}
