/*
 * Gives callers static, named access to localized text. Each property is a read-only getter that
 * asks the shared LangConfManager instance, reached through BaseConf<LangConfManager>.Instance,
 * for the string stored under a key. That key's text is the same as the property's own name.
 * Nothing is stored in this class, so every read goes back to LangConfManager and returns whatever
 * it answers at that moment. The two GetString methods at the end run the same lookup for keys
 * chosen at run time, one with an explicit language and one without.
 */
using Conf;

namespace Conf
{
    public partial class LangMappingKeys {

        // guild         
        public static string lblTotalBestAttackNum { get { return BaseConf<LangConfManager>.Instance.GetString("lblTotalBestAttackNum"); } }
        /// <summary>
        /// These getters hold no backing field and take no arguments. Reading lblAddStarNum twice
        /// makes two calls to LangConfManager.GetString. If LangConfManager's data changes between
        /// the two reads, the second read sees the new text. Callers that keep the returned string
        /// in their own variable keep the old text until they read the property again.
        /// </summary>
        public static string lblAddStarNum { get { return BaseConf<LangConfManager>.Instance.GetString("lblAddStarNum"); } }
        public static string lblAvgDamage { get { return BaseConf<LangConfManager>.Instance.GetString("lblAvgDamage"); } }
        
        // union war         
        public static string lblWinTime { get { return BaseConf<LangConfManager>.Instance.GetString("lblWinTime"); } }
        /// <summary>
        /// The key literal and the property name have to stay identical for the class to keep its
        /// naming rule. If a property is renamed and its literal is left alone, it still fetches
        /// the old key. If only the literal is edited, the property fetches a different entry under
        /// the same name.
        /// </summary>
        public static string lblLoseTime { get { return BaseConf<LangConfManager>.Instance.GetString("lblLoseTime"); } }
        /// <summary>
        /// The section headers such as "union war" and "guild" are plain comments. They group the
        /// declarations for readers only. Moving a property between groups, or reordering inside a
        /// group, changes no lookup, because each getter carries its own key literal.
        /// </summary>
        public static string lblLeftTime { get { return BaseConf<LangConfManager>.Instance.GetString("lblLeftTime"); } }
        public static string lblThreeStarAttack { get { return BaseConf<LangConfManager>.Instance.GetString("lblThreeStarAttack"); } }
        public static string lblTwoStarAttack { get { return BaseConf<LangConfManager>.Instance.GetString("lblTwoStarAttack"); } }
        public static string lblOneStarAttack { get { return BaseConf<LangConfManager>.Instance.GetString("lblOneStarAttack"); } }

        /// <summary>
        /// This set of five keys shares the EWar_ prefix. The class has no enum or switch that maps
        /// a value to one of them, so a caller must name the wanted property directly. Otherwise it
        /// can build the key text and pass it to GetString below.
        /// </summary>
        public static string EWar_RuningWithoutSignup { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_RuningWithoutSignup"); } }
        public static string EWar_NotJoin { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_NotJoin"); } }
        public static string EWar_BattleReady { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_BattleReady"); } }
        public static string EWar_BattleIn { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_BattleIn"); } }
        public static string EWar_BattleEnd { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_BattleEnd"); } }

        /// <summary>
        /// The lbl_Ewar keys form a separate set from the EWar_ set just above. They use a
        /// different prefix and different casing, so each set resolves to its own entries. Both
        /// sets go through the same single-argument GetString call.
        /// </summary>
        public static string lbl_Ewarinto { get { return BaseConf<LangConfManager>.Instance.GetString("lbl_Ewarinto"); } }
        public static string lbl_Ewarready { get { return BaseConf<LangConfManager>.Instance.GetString("lbl_Ewarready"); } }
        public static string lbl_Ewarwar { get { return BaseConf<LangConfManager>.Instance.GetString("lbl_Ewarwar"); } }
        public static string lbl_Ewarend { get { return BaseConf<LangConfManager>.Instance.GetString("lbl_Ewarend"); } }

        // Formation         
        public static string PA_EXPIRATION_TIME { get { return BaseConf<LangConfManager>.Instance.GetString("PA_EXPIRATION_TIME"); } }
        /// <summary>
        /// The Formation header groups PA_EXPIRATION_TIME with two EWar_ keys. The headers have no
        /// effect on the code, so prefixes are not required to match within a group. Each getter
        /// fetches only the literal written inside it.
        /// </summary>
        public static string EWar_BattleUnused { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_BattleUnused"); } }
        public static string EWar_FormationEditor { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_FormationEditor"); } }

         // Error Code         
        public static string Error_30201 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30201"); } }
        /// <summary>
        /// The Error_ properties carry numeric codes as part of the key text. The declaration order
        /// is not sorted: Error_30214 sits between 30204 and 30205. That order is harmless, because
        /// each property looks up only its own literal. A new code needs a new property whose
        /// literal matches its key exactly.
        /// </summary>
        public static string Error_30202 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30202"); } }
        public static string Error_30203 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30203"); } }
        public static string Error_30204 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30204"); } }
        public static string Error_30214 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30214"); } }
        public static string Error_30205 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30205"); } }
        public static string Error_30206 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30206"); } }
        public static string Error_30207 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30207"); } }
        public static string Error_30208 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30208"); } }
        public static string Error_30209 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30209"); } }
        public static string Error_30210 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30210"); } }
        public static string Error_30211 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30211"); } }
        public static string Error_30213 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_30213"); } }
        /// EventWar                
        public static string Error_39301 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_39301"); } }
        /// <summary>
        /// The /// lines above Error_39301 and Error_39201 are written in documentation-comment
        /// form. The compiler attaches such text to the member that follows. In this file they
        /// serve only as section labels for the numbered error keys under them.
        /// </summary>
        public static string Error_39302 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_39302"); } }
        public static string Error_39303 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_39303"); } }
        public static string Error_39304 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_39304"); } }
        /// leagueWar                
        public static string Error_39201 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_39201"); } }
        /// <summary>
        /// For any numbered error, calling GetString("Error_" + code) gives the same key text as
        /// the matching property. For example, with code 39202 the concatenation produces
        /// "Error_39202", which is the literal used here. The dynamic call and the property
        /// therefore reach the same entry.
        /// </summary>
        public static string Error_39202 { get { return BaseConf<LangConfManager>.Instance.GetString("Error_39202"); } }

        // Reward
        public static string lbl_YouGet { get { return BaseConf<LangConfManager>.Instance.GetString("lbl_YouGet"); } }
        /// <summary>
        /// The Reward group mixes the lbl_ and EWar_ prefixes. The prefix is only part of the key
        /// text, and nothing in this class treats keys differently by prefix.
        /// </summary>
        public static string lbl_BattleGet { get { return BaseConf<LangConfManager>.Instance.GetString("lbl_BattleGet"); } }
        public static string EWar_RewardHint { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_RewardHint"); } }
     
        // Deploy
        public static string EWar_BadgeInfo { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_BadgeInfo"); } }
        /// <summary>
        /// The keys under the Deploy header follow the same pattern: a fixed literal passed on each
        /// read with no extra processing. Any placeholders the stored text may hold are left for
        /// callers to fill in. Nothing here formats the result.
        /// </summary>
        public static string EWar_UnionDetail { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_UnionDetail"); } }
        public static string EWar_PutAllBuildingHint { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_PutAllBuildingHint"); } }

        // Result
        public static string EWar_SettlementTitle { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_SettlementTitle"); } }
        /// <summary>
        /// The result getters below include EWar_BadgeInfo_Hint. It is a different key from
        /// EWar_BadgeInfo in the Deploy group above. A shared prefix does not make them share an
        /// entry, because the lookup uses the full literal.
        /// </summary>
        public static string EWar_SettlementDesc { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_SettlementDesc"); } }
        public static string lbl_bestAttack { get { return BaseConf<LangConfManager>.Instance.GetString("lbl_bestAttack"); } }
        public static string EWar_BadgeInfo_Hint { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_BadgeInfo_Hint"); } }
        public static string EWar_LblLoseHint_Empty { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_LblLoseHint_Empty"); } }
               
        // History
        public static string Ewar_SignUp_Ok { get { return BaseConf<LangConfManager>.Instance.GetString("Ewar_SignUp_Ok"); } }
        /// <summary>
        /// IRT_Draw appears under the History header but uses its own prefix. As with every
        /// property here, the header decides nothing, and only the exact literal reaches
        /// LangConfManager.
        /// </summary>
        public static string IRT_Draw { get { return BaseConf<LangConfManager>.Instance.GetString("IRT_Draw"); } }                

        // NextTime
        public static string EWar_SignUpNextTimeInfo { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_SignUpNextTimeInfo"); } }
        /// <summary>
        /// The NextTime getters work like the others. Each read of EWar_SignUpNextTime or
        /// EWar_record asks LangConfManager again. A screen that refreshes its text can read the
        /// property again to pick up whatever LangConfManager currently returns.
        /// </summary>
        public static string EWar_SignUpNextTime { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_SignUpNextTime"); } }
        public static string EWar_record { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_record"); } }       
        
        // Wechat
        public static string WM_NoWeixinHint { get { return BaseConf<LangConfManager>.Instance.GetString("WM_NoWeixinHint"); } }

        // Relic HintBox
        public static string ITEM_Name_2031001 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_2031001"); } }
        /// <summary>
        /// The ITEM_Name_ and ITEM_Info_ keys carry numeric suffixes and are declared in mixed
        /// order. Names and infos are interleaved, and 2031003 and 2031004 names come last. The
        /// order has no effect, because each getter is independent.
        /// </summary>
        public static string ITEM_Name_2031002 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_2031002"); } }
        public static string ITEM_Info_2031001 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Info_2031001"); } }
        public static string ITEM_Info_2031002 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Info_2031002"); } }
        public static string ITEM_Info_2031003 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Info_2031003"); } }
        public static string ITEM_Info_2031004 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Info_2031004"); } }
        public static string ITEM_Name_2031003 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_2031003"); } }
        public static string ITEM_Name_2031004 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_2031004"); } }

        // Bounty HintBox
        public static string Interact_Attack_Help { get { return BaseConf<LangConfManager>.Instance.GetString("Interact_Attack_Help"); } }
        /// <summary>
        /// These two keys sit under the Bounty HintBox header. Like all the getters, they pass
        /// their literal unchanged, so the spelling inside the quotes must match the stored key
        /// character for character.
        /// </summary>
        public static string IET_FIGHT_PALYER { get { return BaseConf<LangConfManager>.Instance.GetString("IET_FIGHT_PALYER"); } }
        // Bounty NEW -
        public static string BN_SlimeTower { get { return BaseConf<LangConfManager>.Instance.GetString("BN_SlimeTower"); } }
        /// <summary>
        /// BN_SlimeTower and INTRO_BID_SlimeTower share a suffix after different prefixes. They are
        /// separate keys, each with its own property.
        /// </summary>
        public static string INTRO_BID_SlimeTower { get { return BaseConf<LangConfManager>.Instance.GetString("INTRO_BID_SlimeTower"); } }
        public static string ITEM_Name_2060001 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_2060001"); } }
        public static string ITEM_Name_2060002 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_2060002"); } }
        public static string ITEM_Name_2060003 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_2060003"); } }
        public static string ITEM_Name_2060004 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_2060004"); } }
        public static string ITEM_Name_2060005 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_2060005"); } }
        public static string ITEM_Name_2060006 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_2060006"); } }
        public static string ITEM_Name_2060007 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_2060007"); } }
        public static string ITEM_Name_2060008 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_2060008"); } }
        /// <summary>
        /// The eight ITEM_Info_206000x keys follow the eight ITEM_Name_206000x keys with the same
        /// suffixes. A caller that holds only the number can build either key, for example
        /// "ITEM_Info_" + 2060003 gives "ITEM_Info_2060003", and pass it to GetString instead of
        /// choosing a property.
        /// </summary>
        public static string ITEM_Info_2060001 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Info_2060001"); } }
        public static string ITEM_Info_2060002 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Info_2060002"); } }
        public static string ITEM_Info_2060003 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Info_2060003"); } }
        public static string ITEM_Info_2060004 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Info_2060004"); } }
        public static string ITEM_Info_2060005 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Info_2060005"); } }
        public static string ITEM_Info_2060006 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Info_2060006"); } }
        public static string ITEM_Info_2060007 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Info_2060007"); } }
        public static string ITEM_Info_2060008 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Info_2060008"); } }

        // Bounty DailyTask
        public static string ITEM_Icontext_2060001 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Icontext_2060001"); } }
        /// <summary>
        /// The ITEM_Icontext_ run goes from 2060001 to 2060005, then Bounty_Icontext, then 2060008.
        /// Only the listed suffixes have properties. Any other suffix has to be requested through
        /// GetString with the built key.
        /// </summary>
        public static string ITEM_Icontext_2060002 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Icontext_2060002"); } }
        public static string ITEM_Icontext_2060003 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Icontext_2060003"); } }
        public static string ITEM_Icontext_2060004 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Icontext_2060004"); } }
        public static string ITEM_Icontext_2060005 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Icontext_2060005"); } }
        public static string Bounty_Icontext { get { return BaseConf<LangConfManager>.Instance.GetString("Bounty_Icontext"); } }
        public static string ITEM_Icontext_2060008 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Icontext_2060008"); } }

        // Debug
        public static string WM_NetError_5002 { get { return BaseConf<LangConfManager>.Instance.GetString("WM_NetError_5002"); } }
        /// <summary>
        /// The getters under the Debug header are ordinary lookups, like all the others. Nothing
        /// here checks a build setting or a flag before fetching them.
        /// </summary>
        public static string EWar_CloneHint { get { return BaseConf<LangConfManager>.Instance.GetString("EWar_CloneHint"); } }               
        // Item
        public static string ITEM_All { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_All"); } }
        /// <summary>
        /// The Item group names its keys by words rather than numbers. These properties therefore
        /// cannot be reached by appending an id to a prefix, and callers pick them by name.
        /// </summary>
        public static string ITEM_Artifact01 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Artifact01"); } }
        public static string ITEM_Artifact02 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Artifact02"); } }
        public static string ITEM_Accessory01 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Accessory01"); } }
        public static string ITEM_Accessory02 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Accessory02"); } }

        /// <summary>
        /// The blank lines between runs of ITEM_ words only group them visually. All of these
        /// getters are the same one-line lookup with a different literal.
        /// </summary>
        public static string ITEM_CommanderHorn { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_CommanderHorn"); } }
        public static string ITEM_CelticTalisman { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_CelticTalisman"); } }
        public static string ITEM_LegionBanner { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_LegionBanner"); } }
        public static string ITEM_GoldenShoulder { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_GoldenShoulder"); } }

        public static string ITEM_AngelicRing { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_AngelicRing"); } }
        public static string ITEM_WiseStaff { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_WiseStaff"); } }
        public static string ITEM_LifeAmulet { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_LifeAmulet"); } }
        public static string ITEM_GoldenRing { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_GoldenRing"); } }

        public static string ITEM_LuckyHorseshoe { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_LuckyHorseshoe"); } }
        public static string ITEM_QueensGift { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_QueensGift"); } }

        /// <summary>
        /// The ITEM_compound_ properties cover a fixed list of suffixes in blocks that are not in
        /// numeric order. Concatenating "ITEM_compound_" with 3020063 produces
        /// "ITEM_compound_3020063", the same key this property passes. So GetString with a built
        /// key and the property return the same text.
        /// </summary>
        public static string ITEM_compound_3020063 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020063"); } }
        public static string ITEM_compound_3020066 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020066"); } }
        public static string ITEM_compound_3020069 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020069"); } }
        public static string ITEM_compound_3020072 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020072"); } }
        public static string ITEM_compound_3020075 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020075"); } }
        public static string ITEM_compound_3020078 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020078"); } }
        public static string ITEM_compound_3020081 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020081"); } }
        public static string ITEM_compound_3020084 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020084"); } }
        public static string ITEM_compound_3020087 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020087"); } }
        public static string ITEM_compound_3020090 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020090"); } }

        public static string ITEM_compound_3020062 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020062"); } }
        public static string ITEM_compound_3020065 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020065"); } }
        public static string ITEM_compound_3020068 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020068"); } }
        public static string ITEM_compound_3020071 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020071"); } }
        public static string ITEM_compound_3020074 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020074"); } }
        public static string ITEM_compound_3020077 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020077"); } }
        public static string ITEM_compound_3020080 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020080"); } }
        public static string ITEM_compound_3020083 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020083"); } }
        public static string ITEM_compound_3020086 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020086"); } }
        public static string ITEM_compound_3020089 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020089"); } }

        /// <summary>
        /// This block's suffixes are not evenly spaced: 3020006, 3020009, then 3020015. A loop that
        /// steps through numbers and reads properties by name would not line up with this list.
        /// Building keys for GetString reaches only entries that LangConfManager holds.
        /// </summary>
        public static string ITEM_compound_3020006 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020006"); } }
        public static string ITEM_compound_3020009 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020009"); } }
        public static string ITEM_compound_3020015 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020015"); } }
        public static string ITEM_compound_3020018 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020018"); } }
        public static string ITEM_compound_3020024 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020024"); } }
        public static string ITEM_compound_3020033 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020033"); } }
        public static string ITEM_compound_3020042 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020042"); } }
        public static string ITEM_compound_3020045 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020045"); } }
        public static string ITEM_compound_3020051 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020051"); } }
        public static string ITEM_compound_3020054 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020054"); } }

        public static string ITEM_compound_3020027 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020027"); } }
        public static string ITEM_compound_3020036 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020036"); } }
        public static string ITEM_compound_3020061 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020061"); } }
        public static string ITEM_compound_3020064 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020064"); } }
        public static string ITEM_compound_3020067 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020067"); } }
        public static string ITEM_compound_3020070 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020070"); } }
        public static string ITEM_compound_3020073 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020073"); } }
        public static string ITEM_compound_3020076 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020076"); } }
        public static string ITEM_compound_3020079 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020079"); } }
        public static string ITEM_compound_3020082 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020082"); } }
        public static string ITEM_compound_3020085 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020085"); } }
        public static string ITEM_compound_3020088 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020088"); } }

        /// <summary>
        /// This last compound block ends at 3020053, which closes the ITEM_compound_ set declared
        /// in this class. Any compound key outside these blocks is reachable only through the
        /// GetString methods.
        /// </summary>
        public static string ITEM_compound_3020005 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020005"); } }
        public static string ITEM_compound_3020008 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020008"); } }
        public static string ITEM_compound_3020014 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020014"); } }
        public static string ITEM_compound_3020017 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020017"); } }
        public static string ITEM_compound_3020023 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020023"); } }
        public static string ITEM_compound_3020026 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020026"); } }
        public static string ITEM_compound_3020032 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020032"); } }
        public static string ITEM_compound_3020035 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020035"); } }
        public static string ITEM_compound_3020041 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020041"); } }
        public static string ITEM_compound_3020044 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020044"); } }
        public static string ITEM_compound_3020050 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020050"); } }
        public static string ITEM_compound_3020053 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_compound_3020053"); } }

        //Artifact              
        public static string IN_ITEM_Artifact { get { return BaseConf<LangConfManager>.Instance.GetString ("IN_ITEM_Artifact"); } }
        public static string IN_ITEM_ArtifactBale { get { return BaseConf<LangConfManager>.Instance.GetString ("IN_ITEM_ArtifactBale"); } }
        public static string ITEM_Sacrifice { get { return BaseConf<LangConfManager>.Instance.GetString ("ITEM_Sacrifice"); } }
        public static string BtnSelectedAll { get { return BaseConf<LangConfManager>.Instance.GetString ("BtnSelectedAll"); } }
		/// <summary>
		/// TUT_MSG_V2_UnlockArtifact follows the same rule as the rest: the property's name and its
		/// key literal are identical, including the V2 segment.
		/// </summary>
		public static string TUT_MSG_V2_UnlockArtifact{ get { return BaseConf<LangConfManager>.Instance.GetString ("TUT_MSG_V2_UnlockArtifact"); } } 
        /// <summary>
        ///  Hero skill effect Jump Dialog content
        /// </summary>

        public static string ITEM_HID_Mercenary_1070000 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_HID_Mercenary_1070000"); } }
        /// <summary>
        /// The ITEM_HID_ keys come in pairs that share a word and differ in their numeric suffix,
        /// 107xxxx and 108xxxx. The summary above this group describes the text they hold. As C#
        /// documentation it attaches to the next member, ITEM_HID_Mercenary_1070000.
        /// </summary>
        public static string ITEM_HID_Mercenary_1080000 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_HID_Mercenary_1080000"); } }

        public static string ITEM_HID_Centurion_1070010 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_HID_Centurion_1070010"); } }
        public static string ITEM_HID_Centurion_1080010 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_HID_Centurion_1080010"); } }

        public static string ITEM_HID_Athena_1070020 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_HID_Athena_1070020"); } }
        /// <summary>
        /// Each pair gets two separate properties. A caller that chooses between the two numbers at
        /// run time has to branch on them itself, or build the key and call GetString.
        /// </summary>
        public static string ITEM_HID_Athena_1080020 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_HID_Athena_1080020"); } }


        public static string ITEM_HID_Cleopatra_1070030 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_HID_Cleopatra_1070030"); } }
        public static string ITEM_HID_Cleopatra_1080030 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_HID_Cleopatra_1080030"); } }


        public static string ITEM_HID_Anthony_1070040 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_HID_Anthony_1070040"); } }
        public static string ITEM_HID_Anthony_1080040 { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_HID_Anthony_1080040"); } }

        /// <summary>
        /// ITEM_Scarfice_Hint and ITEM_Sacrifice are spelled differently and are two separate keys.
        /// Each property fetches only its own literal.
        /// </summary>
        public static string ITEM_Scarfice_Hint { get { return BaseConf<LangConfManager>.Instance.GetString("ITEM_Scarfice_Hint"); } }

        //Artifact Alert		
		public static string WM_Aft_SelectHero{ get { return BaseConf<LangConfManager>.Instance.GetString ("WM_Aft_SelectHero"); } }
		/// <summary>
		/// The Artifact Alert getters mix the WM_, Tit_ and Hint_ prefixes. LangConfManager
		/// receives the full literal in each case, and this class does not split or interpret the
		/// prefix.
		/// </summary>
		public static string WM_Aft_CantArmed{ get { return BaseConf<LangConfManager>.Instance.GetString ("WM_Aft_CantArmed"); } }
		public static string WM_Aft_Unlocked{ get { return BaseConf<LangConfManager>.Instance.GetString ("WM_Aft_Unlocked"); } }
		public static string Tit_Aft_UnlockedExtra{ get { return BaseConf<LangConfManager>.Instance.GetString ("Tit_Aft_UnlockedExtra"); } }
		public static string Hint_Aft_UnlockedExtra{ get { return BaseConf<LangConfManager>.Instance.GetString ("Hint_Aft_UnlockedExtra"); } }
        public static string Tit_Aft_IntroTitle { get { return BaseConf<LangConfManager>.Instance.GetString("Tit_Aft_IntroTitle"); } }
		public static string Hint_Aft_IntroDesc{ get { return BaseConf<LangConfManager>.Instance.GetString ("Hint_Aft_IntroDesc"); } }
		//Transform		
		public static string ITEM_Transform{ get { return BaseConf<LangConfManager>.Instance.GetString ("ITEM_Transform"); } }
		public static string ITEM_BtnTansform{ get { return BaseConf<LangConfManager>.Instance.GetString ("ITEM_BtnTansform"); } }
		public static string ITEM_Transform_info{ get { return BaseConf<LangConfManager>.Instance.GetString ("ITEM_Transform_info"); } }
		public static string SSD_HERO_WM_lock{ get { return BaseConf<LangConfManager>.Instance.GetString ("SSD_HERO_WM_lock"); } }
		public static string WM_Aft_NeedHero{ get { return BaseConf<LangConfManager>.Instance.GetString ("WM_Aft_NeedHero"); } }
				
		
		// New Barrack		
		public static string New_Barrack_Title1{ get { return BaseConf<LangConfManager>.Instance.GetString ("New_Barrack_Title1"); } }
		/// <summary>
		/// The New_Barrack keys use inconsistent casing, such as Info1 to Info4 next to info5 and
		/// info6. Each property passes its literal exactly as written, so callers must use the
		/// property name as it stands.
		/// </summary>
		public static string New_Barrack_Info1{ get { return BaseConf<LangConfManager>.Instance.GetString ("New_Barrack_Info1"); } }
		public static string New_Barrack_Info2{ get { return BaseConf<LangConfManager>.Instance.GetString ("New_Barrack_Info2"); } }
		public static string New_Barrack_Info3{ get { return BaseConf<LangConfManager>.Instance.GetString ("New_Barrack_Info3"); } }
		public static string New_Barrack_Info4{ get { return BaseConf<LangConfManager>.Instance.GetString ("New_Barrack_Info4"); } }
		public static string New_Barrack_Button1{ get { return BaseConf<LangConfManager>.Instance.GetString ("New_Barrack_Button1"); } }
		public static string New_Barrack_info5{ get { return BaseConf<LangConfManager>.Instance.GetString ("New_Barrack_info5"); } }
		public static string New_Barrack_info6{ get { return BaseConf<LangConfManager>.Instance.GetString ("New_Barrack_info6"); } }
		public static string New_Barrack_Cancel{ get { return BaseConf<LangConfManager>.Instance.GetString ("New_Barrack_Cancel"); } }
        /// <summary>
        /// Btn_Main_Mission and Btn_Main_Chat are grouped under the New Barrack header but do not
        /// share its prefix. As elsewhere, the header has no effect on the lookup.
        /// </summary>
        public static string Btn_Main_Mission{ get { return BaseConf<LangConfManager>.Instance.GetString("Btn_Main_Mission"); } }
        public static string Btn_Main_Chat { get { return BaseConf<LangConfManager>.Instance.GetString("Btn_Main_Chat"); } }

        public static string IN_Mission_Main { get { return BaseConf<LangConfManager>.Instance.GetString("IN_Mission_Main"); } }
        /// <summary>
        /// IN_Mission_Main and IN_Mission_Side are the last fixed-key properties. After them come
        /// the two methods that accept any key.
        /// </summary>
        public static string IN_Mission_Side { get { return BaseConf<LangConfManager>.Instance.GetString("IN_Mission_Side"); } }
        /// <summary>
        /// Runs the same single-argument lookup the properties use, but with a key supplied by the
        /// caller. GetString("lblWinTime") reaches the same entry as the lblWinTime property. That
        /// makes this the route for keys built at run time from a prefix and a number.
        /// </summary>
        public static string GetString(string key) {
            return BaseConf<LangConfManager>.Instance.GetString(key);
        }
        /// <summary>
        /// Forwards both the key and the requested ConfigData.Language unchanged to
        /// LangConfManager's two-argument GetString. Which text comes back for that language is
        /// decided there. None of the properties use this overload, so text in a specified language
        /// is only available through this method.
        /// </summary>
        public static string GetString(string key, ConfigData.Language lang) {
            return BaseConf<LangConfManager>.Instance.GetString(key, lang);
        }
    }

}
