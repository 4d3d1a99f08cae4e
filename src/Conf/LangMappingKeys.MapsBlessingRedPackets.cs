/*
 * Exposes a fixed set of string keys as static read-only properties. Each getter asks the shared
 * BaseConf<LangConfManager>.Instance for the string stored under a key spelled exactly like the
 * property's own name. There is no field, cache or setter, so every read goes back to the manager
 * and returns whatever it yields at that moment, and the properties can be read in any order.
 * Callers write a property name instead of a raw key, so the compiler catches a misspelled
 * property, but the key literal inside each getter is matched only at run time.
 */
namespace Conf
{
    public partial class LangMappingKeys
    {
        /// <summary>
        /// The property name and the key literal must stay identical. Renaming one side only still
        /// compiles for every caller, but the getter then asks the manager for a key spelled
        /// differently from the property. The property has no backing storage, so nothing needs
        /// initializing before the first read.
        /// </summary>
        public static string WM_AddictionHint
        {
            // The expression BaseConf<LangConfManager>.Instance is evaluated again on every access
            // rather than captured once. The lookup therefore uses whichever object that generic
            // base returns at the moment of the read, not one saved at class load.
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_AddictionHint"); }
        }

        public static string WM_AddictionTitle
        {
            // This getter is independent of WM_AddictionHint even though the names pair up. A
            // caller that shows both texts makes two separate lookups, and each can return a
            // different result if the manager's content changes between them.
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_AddictionTitle"); }
        }

        public static string WM_BuyHeroSuccess
        {
            // The key literal here is exactly "WM_BuyHeroSuccess". The getter passes the text
            // unchanged and adds no prefix, suffix or language code, so the literal must equal the
            // stored key character for character.
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_BuyHeroSuccess"); }
        }

        public static string WM_SearchToMore
        {
            // Declaration order in this class has no effect on lookup, because each getter names
            // its key directly. For example, WM_SearchToMore and WM_SearchingHint are far apart
            // here but are resolved the same way.
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_SearchToMore"); }
        }

        public static string WM_CenterTowerLevelUp
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_CenterTowerLevelUp"); }
        }

        public static string WM_ChooseFeedback
        {
            // Each read is a method call on the manager, not a field load. Code that reads the
            // same property many times in a loop repeats the lookup each time, and can hold the
            // returned string in a local if that matters.
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_ChooseFeedback"); }
        }

        public static string WM_FeedbackDetail
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_FeedbackDetail"); }
        }

        public static string WM_RemoteLoginError
        {
            // The returned text is handed back as is. If it contains any placeholders, they are
            // not filled here, so a caller that needs values inserted must format the string after
            // reading it.
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_RemoteLoginError"); }
        }

        public static string WM_SearchingHint
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_SearchingHint"); }
        }

        public static string WM_NotSupportCash
        {
            // The getter only returns text and makes no decision of its own. Any check that leads
            // to this text being shown happens wherever the property is read.
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_NotSupportCash"); }
        }

        public static string WM_CreatedUnionHint
        {
            // The WM_ keys appear in two places. This opening block runs from WM_AddictionHint to
            // WM_LagHint, and WM_Received_RedPacket sits much further down among the red packet
            // keys. The prefix alone does not say where a key is declared.
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_CreatedUnionHint"); }
        }

        public static string WM_LagHint
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_LagHint"); }
        }

        /// <summary>
        /// Ladder_0 through Ladder_8 are nine separate properties whose keys are numbered from
        /// zero. This code offers no lookup by number, so code that picks one by an integer must
        /// map it to a member itself. For example, 3 selects Ladder_3, whose getter passes the
        /// literal "Ladder_3".
        /// </summary>
        public static string Ladder_0
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Ladder_0"); }
        }

        public static string Ladder_1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Ladder_1"); }
        }

        public static string Ladder_2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Ladder_2"); }
        }

        public static string Ladder_3
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Ladder_3"); }
        }

        public static string Ladder_4
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Ladder_4"); }
        }

        public static string Ladder_5
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Ladder_5"); }
        }

        public static string Ladder_6
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Ladder_6"); }
        }

        public static string Ladder_7
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Ladder_7"); }
        }

        public static string Ladder_8
        {
            // Ladder_8 is the highest number in this run. A value above 8 has no matching property
            // here.
            get { return BaseConf<LangConfManager>.Instance.GetString("Ladder_8"); }
        }

        public static string Chat_CD
        {
            // Chat_CD follows the same one-line getter shape as every other member. Its key, like
            // all the others, mixes upper and lower case exactly as the property name does.
            get { return BaseConf<LangConfManager>.Instance.GetString("Chat_CD"); }
        }

        public static string IET_Pre_EMAIL
        {
            // The three IET_ keys here only supply text. The getters check no email address or
            // password themselves; they return the same lookup result whatever input the caller
            // has.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_Pre_EMAIL"); }
        }

        public static string IET_EMailWithEmptyChars
        {
            // The key literal keeps the capitals exactly as written, EMail with an upper-case M.
            // The getter passes this spelling unchanged to GetString.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_EMailWithEmptyChars"); }
        }

        public static string IET_PasswordWithEmptyChars
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_PasswordWithEmptyChars"); }
        }

        /// <summary>
        /// The map-name keys begin here. The named ones are Default, Server and TutMap. The
        /// numbered runs follow: S1M1–S1M4, S2M1–S2M6, EC01–EC09, S3M1–S3M9, S3M0, S3M11–S3M14,
        /// then TutSelf, EC10–EC12 and S4M1–S4M10.
        /// </summary>
        public static string MapName_Default
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_Default"); }
        }

        public static string MapName_Server
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_Server"); }
        }

        public static string MapName_TutMap
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_TutMap"); }
        }

        /// <summary>
        /// The numbered map keys follow the pattern MapName_S&lt;n&gt;M&lt;m&gt; with unpadded
        /// numbers. In this block the S1 run has four members, ending at S1M4.
        /// </summary>
        public static string MapName_S1M1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S1M1"); }
        }

        public static string MapName_S1M2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S1M2"); }
        }

        public static string MapName_S1M3
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S1M3"); }
        }

        public static string MapName_S1M4
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S1M4"); }
        }

        /// <summary>
        /// The S2 run has six members, from S2M1 to S2M6. As with the other runs, each one is
        /// written out as its own property.
        /// </summary>
        public static string MapName_S2M1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S2M1"); }
        }

        public static string MapName_S2M2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S2M2"); }
        }

        public static string MapName_S2M3
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S2M3"); }
        }

        public static string MapName_S2M4
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S2M4"); }
        }

        public static string MapName_S2M5
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S2M5"); }
        }

        public static string MapName_S2M6
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S2M6"); }
        }

        /// <summary>
        /// The EC keys are zero-padded to two digits: EC01 to EC09 here and EC10 to EC12 further
        /// down. The padding is part of the literal, so a key written as MapName_EC1 would be
        /// different text from the one passed here.
        /// </summary>
        public static string MapName_EC01
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_EC01"); }
        }

        public static string MapName_EC02
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_EC02"); }
        }

        public static string MapName_EC03
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_EC03"); }
        }

        public static string MapName_EC04
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_EC04"); }
        }

        public static string MapName_EC05
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_EC05"); }
        }

        public static string MapName_EC06
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_EC06"); }
        }

        public static string MapName_EC07
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_EC07"); }
        }

        public static string MapName_EC08
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_EC08"); }
        }

        public static string MapName_EC09
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_EC09"); }
        }

        /// <summary>
        /// The S3 run starts at S3M1 and has the largest set of map keys in this class. They are
        /// declared as S3M1–S3M9, then S3M0, then S3M11–S3M14.
        /// </summary>
        public static string MapName_S3M1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M1"); }
        }

        public static string MapName_S3M2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M2"); }
        }

        public static string MapName_S3M3
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M3"); }
        }

        public static string MapName_S3M4
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M4"); }
        }

        public static string MapName_S3M5
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M5"); }
        }

        public static string MapName_S3M6
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M6"); }
        }

        public static string MapName_S3M7
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M7"); }
        }

        public static string MapName_S3M8
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M8"); }
        }

        public static string MapName_S3M9
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M9"); }
        }

        public static string MapName_S3M0
        {
            // The literal passed here is "MapName_S3M0". It sits between S3M9 and S3M11 in
            // declaration order, and the next property in the run is S3M11.
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M0"); }
        }

        public static string MapName_S3M11
        {
            // Keys from S3M11 on use two-digit numbers without padding. In the S pattern, the M
            // part grows from one digit to two, unlike the EC keys.
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M11"); }
        }

        public static string MapName_S3M12
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M12"); }
        }

        public static string MapName_S3M13
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M13"); }
        }

        public static string MapName_S3M14
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S3M14"); }
        }

        /// <summary>
        /// TutSelf and EC10–EC12 are declared after the S3 run, not next to MapName_TutMap and
        /// EC09. Placement does not affect lookup, so new keys can be added anywhere in the class.
        /// </summary>
        public static string MapName_TutSelf
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_TutSelf"); }
        }

        public static string MapName_EC10
        {
            // EC10 carries on the zero-padded EC numbering, although it is declared after the S3
            // keys rather than right after EC09.
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_EC10"); }
        }

        public static string MapName_EC11
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_EC11"); }
        }

        public static string MapName_EC12
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_EC12"); }
        }

        /// <summary>
        /// The S4 run has ten members, from S4M1 to S4M10. It is the last block of map-name keys.
        /// </summary>
        public static string MapName_S4M1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S4M1"); }
        }

        public static string MapName_S4M2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S4M2"); }
        }

        public static string MapName_S4M3
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S4M3"); }
        }

        public static string MapName_S4M4
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S4M4"); }
        }

        public static string MapName_S4M5
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S4M5"); }
        }

        public static string MapName_S4M6
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S4M6"); }
        }

        public static string MapName_S4M7
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S4M7"); }
        }

        public static string MapName_S4M8
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S4M8"); }
        }

        public static string MapName_S4M9
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S4M9"); }
        }

        public static string MapName_S4M10
        {
            // S4M10 is the only two-digit member of the S4 run. Its literal is "MapName_S4M10",
            // with no padding on the earlier S4 keys.
            get { return BaseConf<LangConfManager>.Instance.GetString("MapName_S4M10"); }
        }

        /// <summary>
        /// The BS_Name_ keys carry a seven-digit number. Numbers 5010001 through 5010041 form a
        /// contiguous run of 41 properties. After that come four 5020 numbers, declared out of
        /// numeric order.
        /// </summary>
        public static string BS_Name_5010001
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010001"); }
        }

        public static string BS_Name_5010002
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010002"); }
        }

        public static string BS_Name_5010003
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010003"); }
        }

        public static string BS_Name_5010004
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010004"); }
        }

        public static string BS_Name_5010005
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010005"); }
        }

        public static string BS_Name_5010006
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010006"); }
        }

        public static string BS_Name_5010007
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010007"); }
        }

        public static string BS_Name_5010008
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010008"); }
        }

        public static string BS_Name_5010009
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010009"); }
        }

        public static string BS_Name_5010010
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010010"); }
        }

        /// <summary>
        /// As in every BS_Name_ getter, the number is written into the key literal, not computed.
        /// The string here is "BS_Name_5010011", and no arithmetic on 5010011 happens in this code.
        /// </summary>
        public static string BS_Name_5010011
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010011"); }
        }

        public static string BS_Name_5010012
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010012"); }
        }

        public static string BS_Name_5010013
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010013"); }
        }

        public static string BS_Name_5010014
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010014"); }
        }

        public static string BS_Name_5010015
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010015"); }
        }

        public static string BS_Name_5010016
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010016"); }
        }

        public static string BS_Name_5010017
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010017"); }
        }

        public static string BS_Name_5010018
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010018"); }
        }

        public static string BS_Name_5010019
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010019"); }
        }

        public static string BS_Name_5010020
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010020"); }
        }

        public static string BS_Name_5010021
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010021"); }
        }

        public static string BS_Name_5010022
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010022"); }
        }

        public static string BS_Name_5010023
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010023"); }
        }

        public static string BS_Name_5010024
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010024"); }
        }

        public static string BS_Name_5010025
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010025"); }
        }

        public static string BS_Name_5010026
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010026"); }
        }

        public static string BS_Name_5010027
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010027"); }
        }

        public static string BS_Name_5010028
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010028"); }
        }

        public static string BS_Name_5010029
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010029"); }
        }

        public static string BS_Name_5010030
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010030"); }
        }

        public static string BS_Name_5010031
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010031"); }
        }

        public static string BS_Name_5010032
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010032"); }
        }

        public static string BS_Name_5010033
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010033"); }
        }

        public static string BS_Name_5010034
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010034"); }
        }

        public static string BS_Name_5010035
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010035"); }
        }

        public static string BS_Name_5010036
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010036"); }
        }

        public static string BS_Name_5010037
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010037"); }
        }

        public static string BS_Name_5010038
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010038"); }
        }

        public static string BS_Name_5010039
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010039"); }
        }

        public static string BS_Name_5010040
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010040"); }
        }

        public static string BS_Name_5010041
        {
            // BS_Name_5010041 closes the contiguous 501 run. The four properties that follow use
            // the 502 prefix.
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5010041"); }
        }

        public static string BS_Name_5020029
        {
            // The four 5020 keys are declared in the order 5020029, 5020030, 5020026, 5020024, not
            // in numeric order. The same four appear in that same order among the BS_Info_ keys.
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5020029"); }
        }

        public static string BS_Name_5020030
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5020030"); }
        }

        public static string BS_Name_5020026
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5020026"); }
        }

        public static string BS_Name_5020024
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Name_5020024"); }
        }

        /// <summary>
        /// Every BS_Name_ number here also has a BS_Info_ property, and the reverse is true as
        /// well. For example, BS_Name_5010012 pairs with BS_Info_5010012. The two getters are still
        /// independent, so either can be read without the other.
        /// </summary>
        public static string BS_Info_5010001
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010001"); }
        }

        public static string BS_Info_5010002
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010002"); }
        }

        public static string BS_Info_5010003
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010003"); }
        }

        public static string BS_Info_5010004
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010004"); }
        }

        public static string BS_Info_5010005
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010005"); }
        }

        public static string BS_Info_5010006
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010006"); }
        }

        public static string BS_Info_5010007
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010007"); }
        }

        public static string BS_Info_5010008
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010008"); }
        }

        public static string BS_Info_5010009
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010009"); }
        }

        public static string BS_Info_5010010
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010010"); }
        }

        public static string BS_Info_5010011
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010011"); }
        }

        public static string BS_Info_5010012
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010012"); }
        }

        public static string BS_Info_5010013
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010013"); }
        }

        public static string BS_Info_5010014
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010014"); }
        }

        public static string BS_Info_5010015
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010015"); }
        }

        public static string BS_Info_5010016
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010016"); }
        }

        public static string BS_Info_5010017
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010017"); }
        }

        public static string BS_Info_5010018
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010018"); }
        }

        public static string BS_Info_5010019
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010019"); }
        }

        public static string BS_Info_5010020
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010020"); }
        }

        public static string BS_Info_5010021
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010021"); }
        }

        public static string BS_Info_5010022
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010022"); }
        }

        public static string BS_Info_5010023
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010023"); }
        }

        public static string BS_Info_5010024
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010024"); }
        }

        public static string BS_Info_5010025
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010025"); }
        }

        public static string BS_Info_5010026
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010026"); }
        }

        public static string BS_Info_5010027
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010027"); }
        }

        public static string BS_Info_5010028
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010028"); }
        }

        public static string BS_Info_5010029
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010029"); }
        }

        public static string BS_Info_5010030
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010030"); }
        }

        public static string BS_Info_5010031
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010031"); }
        }

        public static string BS_Info_5010032
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010032"); }
        }

        public static string BS_Info_5010033
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010033"); }
        }

        public static string BS_Info_5010034
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010034"); }
        }

        public static string BS_Info_5010035
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010035"); }
        }

        public static string BS_Info_5010036
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010036"); }
        }

        public static string BS_Info_5010037
        {
            // The contiguous BS_Info_ run stops at 5010037 at this point. The next four
            // declarations are the 5020 keys, and 5010038 to 5010041 follow after them.
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010037"); }
        }

        public static string BS_Info_5020029
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5020029"); }
        }

        public static string BS_Info_5020030
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5020030"); }
        }

        public static string BS_Info_5020026
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5020026"); }
        }

        public static string BS_Info_5020024
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5020024"); }
        }

        public static string BS_Info_5010038
        {
            // BS_Info_5010038 through BS_Info_5010041 appear here, after the 5020 info keys. The
            // BS_Name_ keys for the same four numbers sit inside the contiguous name run instead.
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010038"); }
        }

        public static string BS_Info_5010039
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010039"); }
        }

        public static string BS_Info_5010040
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010040"); }
        }

        public static string BS_Info_5010041
        {
            // BS_Info_5010041 matches the last BS_Name_ number in the 501 run. Name and info each
            // therefore cover 45 numbers.
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Info_5010041"); }
        }

        public static string BS_Btn_Bless_All
        {
            // These are the button-caption keys. Bless, Sell and PickUp each have both a plain key
            // and an _All key. Compound has only BS_Btn_Compound_All here, and Setting, Back and
            // Summon have only a plain key.
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Btn_Bless_All"); }
        }

        public static string BS_Btn_Sell_All
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Btn_Sell_All"); }
        }

        public static string BS_Btn_PickUp_All
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Btn_PickUp_All"); }
        }

        public static string BS_Btn_PickUp
        {
            // BS_Btn_PickUp is declared after BS_Btn_PickUp_All, and the same is true for Sell.
            // The order does not matter to the getters, since each asks for its own literal.
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Btn_PickUp"); }
        }

        public static string BS_Btn_Sell
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Btn_Sell"); }
        }

        public static string BS_Btn_Compound_All
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Btn_Compound_All"); }
        }

        public static string BS_Btn_Setting
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Btn_Setting"); }
        }

        public static string BS_Btn_Back
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Btn_Back"); }
        }

        public static string BS_Btn_Bless
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Btn_Bless"); }
        }

        public static string BS_Btn_Summon
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Btn_Summon"); }
        }

        public static string BS_Setting_Info
        {
            // BS_Setting_Info is followed by four color-named setting keys: Green, Blue, Purple
            // and Yellow. Each is a separate property with its own literal.
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Setting_Info"); }
        }

        public static string BS_Setting_Green
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Setting_Green"); }
        }

        public static string BS_Setting_Blue
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Setting_Blue"); }
        }

        public static string BS_Setting_Purple
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Setting_Purple"); }
        }

        public static string BS_Setting_Yellow
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Setting_Yellow"); }
        }

        public static string BS_God_1
        {
            // BS_God_1 through BS_God_5 are numbered from 1, unlike Ladder_, which starts at 0.
            // This code has no BS_God_0, so an index counted from zero has to be shifted by one
            // before it is mapped to these members.
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_God_1"); }
        }

        public static string BS_God_2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_God_2"); }
        }

        public static string BS_God_3
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_God_3"); }
        }

        public static string BS_God_4
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_God_4"); }
        }

        public static string BS_God_5
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_God_5"); }
        }

        public static string BS_BASE_EXP
        {
            // BS_BASE_EXP and BS_VIP_TIME use an all-capitals key, while nearby keys such as
            // BS_NoTip mix cases. Each literal is passed exactly as shown, so the casing has to
            // match the stored key.
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_BASE_EXP"); }
        }

        public static string BS_VIP_TIME
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_VIP_TIME"); }
        }

        public static string BS_NoTip
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_NoTip"); }
        }

        public static string BS_Drag_Tips
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Drag_Tips"); }
        }

        public static string BS_Warn_Bless_Lvl_Max
        {
            // The two BS_Warn_ getters only return text. Whatever condition leads to a warning
            // being shown is checked by the code that reads them, not here.
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Warn_Bless_Lvl_Max"); }
        }

        public static string BS_Warn_Bless_Unfit
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("BS_Warn_Bless_Unfit"); }
        }

        public static string IET_REDPACK_COLLECT
        {
            // The red packet keys span four prefixes: IET_, ITEM_, WM_ and RP_. A search by prefix
            // alone will not find all of them.
            get { return BaseConf<LangConfManager>.Instance.GetString("IET_REDPACK_COLLECT"); }
        }

        public static string ITEM_redpacket_01
        {
            // ITEM_redpacket_01 to _03 use lower case after the prefix and two-digit padding. The
            // literal "ITEM_redpacket_01" must keep both the casing and the leading zero.
            get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_redpacket_01"); }
        }

        public static string ITEM_redpacket_02
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_redpacket_02"); }
        }

        public static string ITEM_redpacket_03
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_redpacket_03"); }
        }

        public static string WM_Received_RedPacket
        {
            // WM_Received_RedPacket follows the same pattern as the other WM_ keys, but it is
            // declared here, away from the opening WM_ block.
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_Received_RedPacket"); }
        }

        public static string RP_BTN_SendRedPacket
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_BTN_SendRedPacket"); }
        }

        public static string RP_NOT_IN_UNION
        {
            // This is the start of a block of all-capitals RP_ keys, running from RP_NOT_IN_UNION
            // to RP_REDPACK_TIME_LIMIT. Mixed-case RP_ keys follow it.
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_NOT_IN_UNION"); }
        }

        public static string RP_REDPACK_NOT_ENOUGH
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_REDPACK_NOT_ENOUGH"); }
        }

        public static string RP_ALREADY_GET_REDPACK
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_ALREADY_GET_REDPACK"); }
        }

        public static string RP_REDPACK_NOT_EXITS
        {
            // The property and the literal are both spelled RP_REDPACK_NOT_EXITS. If either is
            // renamed, the other must change with it, or the getter will ask for a key that
            // differs from its own name.
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_REDPACK_NOT_EXITS"); }
        }

        public static string RP_REDPACK_TIME_LIMIT
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_REDPACK_TIME_LIMIT"); }
        }

        public static string RP_Arrange_Num
        {
            // RP_Arrange_Num returns raw text. Any number shown with it is added by the caller,
            // because no value is passed to GetString here.
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_Arrange_Num"); }
        }

        public static string RP_RedPacket
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_RedPacket"); }
        }

        public static string RP_Default_Info
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_Default_Info"); }
        }

        public static string RP_SendRedPacketSuccess
        {
            // RP_SendRedPacketSuccess and RP_SendRedPacketFail are two independent lookups.
            // Choosing between them is up to the caller, and nothing here decides the outcome.
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_SendRedPacketSuccess"); }
        }

        public static string RP_SendRedPacketFail
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_SendRedPacketFail"); }
        }

        public static string RP_OpenPacketInfo
        {
            // RP_OpenPacketInfo and RP_OpenPacketGreeting_info are separate keys. The second mixes
            // an underscore with a lower-case "info", and that spelling must be kept as written.
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_OpenPacketInfo"); }
        }

        public static string RP_OpenPacketGreeting_info
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_OpenPacketGreeting_info"); }
        }

        public static string RP_CheckInfo
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_CheckInfo"); }
        }

        public static string RP_EmptyInfo
        {
            // RP_EmptyInfo and RP_LateInfo are plain lookups like the rest. Which of them applies
            // is decided wherever they are read.
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_EmptyInfo"); }
        }

        public static string RP_LateInfo
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_LateInfo"); }
        }

        public static string RP_BTN_OpenPacket
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_BTN_OpenPacket"); }
        }

        public static string RP_ReceiveInfo
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_ReceiveInfo"); }
        }

        public static string RP_PacketNumber
        {
            // RP_PacketNumber returns the stored string unchanged. Any count is combined with it
            // by the caller.
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_PacketNumber"); }
        }

        public static string RP_SendPacketError
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_SendPacketError"); }
        }

        public static string RP_SenderTitle01
        {
            // RP_SenderTitle01 is the last member. A new key can follow it with the same getter
            // shape, as long as the literal equals the property name.
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_SenderTitle01"); }
        }
    }
}
