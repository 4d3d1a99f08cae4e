/*
 * Turns fixed language-table keys into static read-only string properties, so callers write a
 * property name instead of typing the key literal. Each getter passes its key to GetString on the
 * LangConfManager reached through BaseConf<LangConfManager>.Instance and returns that result
 * unchanged. No field holds any result, so every read repeats the lookup and reflects the
 * manager's state at that moment. The properties share no state with each other and need no order
 * of calls. The keys fall into groups by prefix: TUT_, Upwards_, VC_, VIP_ and WM_.
 */
namespace Conf {
/// <summary>
/// 多语言key
/// 多语言使用方法：使用该类替代原键值
///                 或者直接使用 BaseConf<LangConfManager>.Instance.GetString(key)
/// </summary>
public partial class LangMappingKeys {
    /// <summary>
    /// In every property, the string literal passed to GetString is the same text as the property
    /// name; TUT_MSG_10, for example, reads key "TUT_MSG_10". The literal, not the property name,
    /// decides which entry is read. Renaming a property leaves the lookup unchanged, while editing
    /// the literal points it at a different entry.
    /// </summary>
    public static string TUT_MSG_10 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_10"); } }

    /// <summary>
    /// Reading this property twice makes two separate GetString calls with "TUT_MSG_11". A caller
    /// that needs one stable value across a screen refresh has to keep the returned string itself.
    /// </summary>
    public static string TUT_MSG_11 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_11"); } }

    public static string TUT_MSG_12 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_12"); } }

    public static string TUT_MSG_13 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_13"); } }

    public static string TUT_MSG_14 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_14"); } }

    /// <summary>
    /// TUT_MSG_E breaks the numeric pattern of its neighbours, but it is looked up exactly the same
    /// way. Keys are matched as whole strings, so no numbering or range is implied or checked here.
    /// </summary>
    public static string TUT_MSG_E { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_E"); } }

    public static string TUT_MSG_TIP_01 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_TIP_01"); } }

    /// <summary>
    /// The key literal must match the entry in the language data character for character. The class
    /// does no normalisation, trimming or case folding before calling GetString.
    /// </summary>
    public static string TUT_TIP_TAPANYWHERE { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_TIP_TAPANYWHERE"); } }

    /// <summary>
    /// The TUT_MSG_V2_ keys from 01 to 12 form a separate numbered series from TUT_MSG_10 to 14.
    /// Each property maps to exactly one key, and nothing picks a key by counting.
    /// </summary>
    public static string TUT_MSG_V2_01 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_01"); } }

    public static string TUT_MSG_V2_02 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_02"); } }

    public static string TUT_MSG_V2_03 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_03"); } }

    public static string TUT_MSG_V2_04 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_04"); } }

    public static string TUT_MSG_V2_05 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_05"); } }

    public static string TUT_MSG_V2_06 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_06"); } }

    public static string TUT_MSG_V2_07 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_07"); } }

    public static string TUT_MSG_V2_08 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_08"); } }

    public static string TUT_MSG_V2_09 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_09"); } }

    public static string TUT_MSG_V2_10 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_10"); } }

    public static string TUT_MSG_V2_11 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_11"); } }

    /// <summary>
    /// TUT_TIP_01 to TUT_TIP_08 are declared in two runs, with other keys in between. The order of
    /// declaration does not affect lookup, so a new key can go anywhere in the class.
    /// </summary>
    public static string TUT_TIP_01 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_TIP_01"); } }

    public static string TUT_TIP_02 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_TIP_02"); } }

    public static string TUT_TIP_03 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_TIP_03"); } }

    public static string TUT_TIP_04 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_TIP_04"); } }

    public static string TUT_TIP_05 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_TIP_05"); } }

    public static string TUT_TIP_06 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_TIP_06"); } }

    /// <summary>
    /// TUT_MSG_V2_10_2 is its own key. It is not built by appending "_2" to TUT_MSG_V2_10 at run
    /// time; the full literal is passed as one string.
    /// </summary>
    public static string TUT_MSG_V2_10_2 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_10_2"); } }

    /// <summary>
    /// The value of a property and the value of the key it names are both whatever GetString
    /// returns. Nothing in this getter checks for null or empty results before handing the string
    /// back.
    /// </summary>
    public static string TUT_MSG_V2_ECTIP { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_ECTIP"); } }

    public static string TUT_TIP_07 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_TIP_07"); } }

    public static string TUT_TIP_08 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_TIP_08"); } }

    /// <summary>
    /// Properties can be read from any caller in any order. Each getter depends only on the manager
    /// instance, not on earlier reads of other properties.
    /// </summary>
    public static string TUT_MSG_V2_NEWBIEEND { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_NEWBIEEND"); } }

    /// <summary>
    /// Mixed-case key parts such as "UnlockWorldBattle" are kept as written in both the property
    /// name and the literal. The lookup receives exactly that mixed-case text.
    /// </summary>
    public static string TUT_MSG_V2_UnlockWorldBattle { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_UnlockWorldBattle"); } }

    public static string TUT_MSG_V2_UnlockArch { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_UnlockArch"); } }

    public static string TUT_MSG_V2_12 { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_MSG_V2_12"); } }

    /// <summary>
    /// TUT_Hint and TUT_Tutorial continue the TUT_ prefix but use mixed case after it. They are
    /// still separate keys with no link to the upper-case TUT_ entries.
    /// </summary>
    public static string TUT_Hint { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_Hint"); } }

    public static string TUT_Tutorial { get { return BaseConf<LangConfManager>.Instance.GetString("TUT_Tutorial"); } }

    /// <summary>
    /// The Upwards_ group follows the same pattern. For example, Upwards_TitleUpwards forwards
    /// "Upwards_TitleUpwards" to GetString and returns its result with no formatting applied.
    /// </summary>
    public static string Upwards_TitleUpwards { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_TitleUpwards"); } }

    /// <summary>
    /// Any placeholders inside the returned text are not filled in by this class. Callers that need
    /// substitution must apply it to the string they receive.
    /// </summary>
    public static string Upwards_RequiredScores { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_RequiredScores"); } }

    public static string Upwards_LeftTime { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_LeftTime"); } }

    public static string Upwards_Rewards { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_Rewards"); } }

    public static string Upwards_NextMatch { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_NextMatch"); } }

    public static string Upwards_LblLevel { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_LblLevel"); } }

    public static string Upwards_Promotion { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_Promotion"); } }

    public static string Upwards_UpwardsInfo { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_UpwardsInfo"); } }

    public static string Upwards_LblBonus { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_LblBonus"); } }

    /// <summary>
    /// Upwards_MatchLevel and Upwards_LblLevel are different literals and so different lookups.
    /// Sharing the word "Level" gives them no shared value here.
    /// </summary>
    public static string Upwards_MatchLevel { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_MatchLevel"); } }

    public static string Upwards_Congratulations { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_Congratulations"); } }

    public static string Upwards_NewRewards { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_NewRewards"); } }

    public static string Upwards_Confirm { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_Confirm"); } }

    public static string Upwards_AttackWins { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_AttackWins"); } }

    public static string Upwards_DefenseWins { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_DefenseWins"); } }

    public static string Upwards_NextPromotionAwards { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_NextPromotionAwards"); } }

    /// <summary>
    /// The three Upwards_NoLadder keys differ only in their suffix, and each suffix is part of its
    /// own literal. A mistyped suffix would silently read a different entry, or none, because the
    /// compiler cannot check the literal against the data.
    /// </summary>
    public static string Upwards_NoLadderWithNoPoint { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_NoLadderWithNoPoint"); } }

    public static string Upwards_NoLadderWithNoWar { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_NoLadderWithNoWar"); } }

    public static string Upwards_NoLadderRewardsHint { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_NoLadderRewardsHint"); } }

    /// <summary>
    /// Adding a key to a group means adding one more property of the same shape, with a name and
    /// literal that match. No list or registry elsewhere in this class needs updating.
    /// </summary>
    public static string Upwards_UpToMax { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_UpToMax"); } }

    public static string Upwards_NotStartHint { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_NotStartHint"); } }

    public static string Upwards_DemotionHint { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_DemotionHint"); } }

    public static string Upwards_DiamondHint { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_DiamondHint"); } }

    public static string Upwards_GetRewardsHint { get { return BaseConf<LangConfManager>.Instance.GetString("Upwards_GetRewardsHint"); } }

    /// <summary>
    /// The VC_ keys come in MSG/BTN pairs, for a new version and for a failed version check. Each
    /// half of a pair is fetched by its own call, so the two strings can come from different states
    /// of the manager if it changes between the reads.
    /// </summary>
    public static string VC_MSG_NEW_VERSION { get { return BaseConf<LangConfManager>.Instance.GetString("VC_MSG_NEW_VERSION"); } }

    public static string VC_BTN_NEW_VERSION { get { return BaseConf<LangConfManager>.Instance.GetString("VC_BTN_NEW_VERSION"); } }

    /// <summary>
    /// The literal "VC_MSG_FAILD_CHECK_VERSION" is passed exactly as spelled. Its spelling has to
    /// stay identical to the entry in the language data for the lookup to hit it.
    /// </summary>
    public static string VC_MSG_FAILD_CHECK_VERSION { get { return BaseConf<LangConfManager>.Instance.GetString("VC_MSG_FAILD_CHECK_VERSION"); } }

    public static string VC_BTN_FAILD_CHECK_VERSION { get { return BaseConf<LangConfManager>.Instance.GetString("VC_BTN_FAILD_CHECK_VERSION"); } }

    /// <summary>
    /// VIP_RECHARGE here and VIP_Recharge further down are two separate properties whose literals
    /// differ only in letter case. Whether they reach one entry or two depends on how GetString
    /// compares keys, not on this class.
    /// </summary>
    public static string VIP_RECHARGE { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_RECHARGE"); } }

    public static string VIP_RECHARGE_TIP { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_RECHARGE_TIP"); } }

    /// <summary>
    /// Spellings in names such as VIP_LEVEL_PREVILEGE are shared by the property and its literal.
    /// Changing only one of them breaks the usual name-equals-key rule, and changing the literal
    /// changes which entry is read.
    /// </summary>
    public static string VIP_LEVEL_PREVILEGE { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LEVEL_PREVILEGE"); } }

    public static string VIP_ORIGIN_PRICE { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_ORIGIN_PRICE"); } }

    public static string VIP_CURRENT_PRICE { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_CURRENT_PRICE"); } }

    public static string VIP_PACK_LABEL { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_PACK_LABEL"); } }

    public static string VIP_FREE_GET { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_FREE_GET"); } }

    public static string VIP_PREVILEGE { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_PREVILEGE"); } }

    /// <summary>
    /// VIP_LIST_1 to VIP_LIST_22 are individual properties rather than an indexed accessor. Code
    /// that wants entry n must name the matching property; there is no way to pass a number here.
    /// </summary>
    public static string VIP_LIST_1 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_1"); } }

    public static string VIP_LIST_2 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_2"); } }

    public static string VIP_LIST_3 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_3"); } }

    public static string VIP_LIST_4 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_4"); } }

    public static string VIP_LIST_5 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_5"); } }

    /// <summary>
    /// The _ADD keys, such as VIP_LIST_5_ADD, are full keys of their own. Reading VIP_LIST_5 does
    /// not fetch or attach the _ADD text; callers needing both read both properties.
    /// </summary>
    public static string VIP_LIST_5_ADD { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_5_ADD"); } }

    public static string VIP_LIST_6 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_6"); } }

    public static string VIP_LIST_7 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_7"); } }

    public static string VIP_LIST_8 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_8"); } }

    public static string VIP_LIST_8_ADD { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_8_ADD"); } }

    public static string VIP_LIST_9 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_9"); } }

    public static string VIP_LIST_10 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_10"); } }

    public static string VIP_LIST_10_ADD { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_10_ADD"); } }

    public static string VIP_LIST_11 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_11"); } }

    public static string VIP_LIST_11_ADD { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_11_ADD"); } }

    public static string VIP_LIST_12 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_12"); } }

    public static string VIP_LIST_13 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_13"); } }

    public static string VIP_LIST_14 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_14"); } }

    public static string VIP_LIST_15 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_15"); } }

    public static string VIP_LIST_16 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_16"); } }

    public static string VIP_LIST_17 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_17"); } }

    public static string VIP_LIST_18 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_18"); } }

    public static string VIP_LIST_19 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_19"); } }

    public static string VIP_LIST_20 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_20"); } }

    public static string VIP_LIST_21 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_21"); } }

    public static string VIP_LIST_22 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_22"); } }

    /// <summary>
    /// The VIP_LIST_PAK_ series from 1 to 4 is separate from the VIP_LIST_ numbers. VIP_LIST_PAK_1
    /// and VIP_LIST_1 are different literals and different lookups.
    /// </summary>
    public static string VIP_LIST_PAK_1 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_PAK_1"); } }

    public static string VIP_LIST_PAK_2 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_PAK_2"); } }

    public static string VIP_LIST_PAK_3 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_PAK_3"); } }

    public static string VIP_LIST_PAK_4 { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LIST_PAK_4"); } }

    /// <summary>
    /// The VIP_PACK_ keys are looked up one by one, like every other property in this class. None
    /// of them is derived from VIP_PACK_LABEL.
    /// </summary>
    public static string VIP_PACK_GOLD { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_PACK_GOLD"); } }

    public static string VIP_PACK_FOOD { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_PACK_FOOD"); } }

    public static string VIP_PACK_GEM { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_PACK_GEM"); } }

    public static string VIP_PACK_WHORN { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_PACK_WHORN"); } }

    /// <summary>
    /// From here the VIP_ group switches to mixed-case suffixes such as VIP_Dungeons. The lookup
    /// rule is unchanged: the literal equals the property name.
    /// </summary>
    public static string VIP_Dungeons { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_Dungeons"); } }

    public static string VIP_EmpireOfRaids { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_EmpireOfRaids"); } }

    public static string VIP_Bless { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_Bless"); } }

    public static string VIP_Alchemy { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_Alchemy"); } }

    public static string VIP_ChargeInfo { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_ChargeInfo"); } }

    /// <summary>
    /// VIP_Name returns whatever text is stored under that key. It does not carry any player or
    /// level data; any such values have to be added by the caller.
    /// </summary>
    public static string VIP_Name { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_Name"); } }

    public static string VIP_NextRatio { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_NextRatio"); } }

    public static string VIP_Sweeping { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_Sweeping"); } }

    public static string VIP_SweepSuccess { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_SweepSuccess"); } }

    public static string VIP_Awards { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_Awards"); } }

    public static string VIP_RunOut { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_RunOut"); } }

    public static string VIP_LeftDungeons { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LeftDungeons"); } }

    /// <summary>
    /// VIP_LeftEmpireOfRand and VIP_EmpireOfRaids are separate literals as written. Each property
    /// reads only its own key.
    /// </summary>
    public static string VIP_LeftEmpireOfRand { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_LeftEmpireOfRand"); } }

    public static string VIP_BtnSweep { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_BtnSweep"); } }

    public static string VIP_BtnEnter { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_BtnEnter"); } }

    public static string VIP_SingleTitle { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_SingleTitle"); } }

    public static string VIP_SingleInfo { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_SingleInfo"); } }

    public static string VIP_SpecialItems { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_SpecialItems"); } }

    public static string VIP_CantSweep { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_CantSweep"); } }

    /// <summary>
    /// Count-style keys such as VIP_ChallengeCount return only stored text. Any numbers a caller
    /// shows alongside them come from elsewhere and are combined by that caller.
    /// </summary>
    public static string VIP_ChallengeCount { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_ChallengeCount"); } }

    public static string VIP_GetIron { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_GetIron"); } }

    /// <summary>
    /// VIP_Recharge is the mixed-case counterpart named in the note on VIP_RECHARGE. Both
    /// properties exist side by side, and callers pick one by name.
    /// </summary>
    public static string VIP_Recharge { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_Recharge"); } }

    public static string VIP_HeroAnthony { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_HeroAnthony"); } }

    public static string VIP_HeroRewardInfo { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_HeroRewardInfo"); } }

    public static string VIP_ItemRewardInfo { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_ItemRewardInfo"); } }

    public static string VIP_ItemBenefitInfo { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_ItemBenefitInfo"); } }

    public static string VIP_VipShop { get { return BaseConf<LangConfManager>.Instance.GetString("VIP_VipShop"); } }

    /// <summary>
    /// The WM_ group is the largest and follows the same forwarding pattern. WM_LOSTSHIELD, for
    /// example, calls GetString("WM_LOSTSHIELD") on every read.
    /// </summary>
    public static string WM_LOSTSHIELD { get { return BaseConf<LangConfManager>.Instance.GetString("WM_LOSTSHIELD"); } }

    public static string WM_SHIELDACTIVE { get { return BaseConf<LangConfManager>.Instance.GetString("WM_SHIELDACTIVE"); } }

    public static string WM_GETMORE { get { return BaseConf<LangConfManager>.Instance.GetString("WM_GETMORE"); } }

    public static string WM_GOSHOP { get { return BaseConf<LangConfManager>.Instance.GetString("WM_GOSHOP"); } }

    public static string WM_BUYMISS { get { return BaseConf<LangConfManager>.Instance.GetString("WM_BUYMISS"); } }

    public static string WM_SPEEDUPBUILDING { get { return BaseConf<LangConfManager>.Instance.GetString("WM_SPEEDUPBUILDING"); } }

    public static string WM_LOGINWAIT { get { return BaseConf<LangConfManager>.Instance.GetString("WM_LOGINWAIT"); } }

    /// <summary>
    /// WM_SELECTLANGUAE and WM_CHANGELANGUAE keep their spelling in both name and literal. Because
    /// values are not stored, text read after the manager changes language comes from its current
    /// state.
    /// </summary>
    public static string WM_SELECTLANGUAE { get { return BaseConf<LangConfManager>.Instance.GetString("WM_SELECTLANGUAE"); } }

    public static string WM_CHANGELANGUAE { get { return BaseConf<LangConfManager>.Instance.GetString("WM_CHANGELANGUAE"); } }

    public static string WM_VERSIONERROR { get { return BaseConf<LangConfManager>.Instance.GetString("WM_VERSIONERROR"); } }

    public static string WM_USEDIAMOND { get { return BaseConf<LangConfManager>.Instance.GetString("WM_USEDIAMOND"); } }

    public static string WM_EMPIRERANKREWARD { get { return BaseConf<LangConfManager>.Instance.GetString("WM_EMPIRERANKREWARD"); } }

    public static string WM_PLAYERRANKREWARD { get { return BaseConf<LangConfManager>.Instance.GetString("WM_PLAYERRANKREWARD"); } }

    public static string WM_EVENTNOTSTART { get { return BaseConf<LangConfManager>.Instance.GetString("WM_EVENTNOTSTART"); } }

    public static string WM_GAMENAME { get { return BaseConf<LangConfManager>.Instance.GetString("WM_GAMENAME"); } }

    public static string WM_EMPIRETOURNAMENT { get { return BaseConf<LangConfManager>.Instance.GetString("WM_EMPIRETOURNAMENT"); } }

    public static string WM_PLAYERTOURNAMENT { get { return BaseConf<LangConfManager>.Instance.GetString("WM_PLAYERTOURNAMENT"); } }

    public static string WM_TOPEMPIREREWARD { get { return BaseConf<LangConfManager>.Instance.GetString("WM_TOPEMPIREREWARD"); } }

    public static string WM_TOPPLAYERREWARD { get { return BaseConf<LangConfManager>.Instance.GetString("WM_TOPPLAYERREWARD"); } }

    public static string WM_TOPPLAYERREWARDNUMBER { get { return BaseConf<LangConfManager>.Instance.GetString("WM_TOPPLAYERREWARDNUMBER"); } }

    /// <summary>
    /// The WM_NOOP keys are split into message, title and button. Each part is a separate read, and
    /// the caller decides how the parts are laid out.
    /// </summary>
    public static string WM_NOOPMESSAGE { get { return BaseConf<LangConfManager>.Instance.GetString("WM_NOOPMESSAGE"); } }

    public static string WM_NOOPTITLE { get { return BaseConf<LangConfManager>.Instance.GetString("WM_NOOPTITLE"); } }

    public static string WM_NOOPBUTTON { get { return BaseConf<LangConfManager>.Instance.GetString("WM_NOOPBUTTON"); } }

    public static string WM_QUITWARNING { get { return BaseConf<LangConfManager>.Instance.GetString("WM_QUITWARNING"); } }

    /// <summary>
    /// The error-text keys from WM_DATACHECKERROR to WM_COMDATACHECKERROR only supply text.
    /// Choosing which one applies to a given failure is left to the caller, and this class makes no
    /// such decision.
    /// </summary>
    public static string WM_DATACHECKERROR { get { return BaseConf<LangConfManager>.Instance.GetString("WM_DATACHECKERROR"); } }

    public static string WM_NETERROR { get { return BaseConf<LangConfManager>.Instance.GetString("WM_NETERROR"); } }

    public static string WM_SSOERROR { get { return BaseConf<LangConfManager>.Instance.GetString("WM_SSOERROR"); } }

    public static string WM_CLOSEERROR { get { return BaseConf<LangConfManager>.Instance.GetString("WM_CLOSEERROR"); } }

    public static string WM_OTHERERROR { get { return BaseConf<LangConfManager>.Instance.GetString("WM_OTHERERROR"); } }

    public static string WM_SOCKETERROR { get { return BaseConf<LangConfManager>.Instance.GetString("WM_SOCKETERROR"); } }

    public static string WM_COMDATACHECKERROR { get { return BaseConf<LangConfManager>.Instance.GetString("WM_COMDATACHECKERROR"); } }

    /// <summary>
    /// The WM_INVITE_ keys cover several outcomes, each with its own literal. A new outcome needs
    /// its own property; none is built from a shared prefix plus a code.
    /// </summary>
    public static string WM_INVITE_INPUT_SUC { get { return BaseConf<LangConfManager>.Instance.GetString("WM_INVITE_INPUT_SUC"); } }

    public static string WM_INVITE_HAS_INPUT { get { return BaseConf<LangConfManager>.Instance.GetString("WM_INVITE_HAS_INPUT"); } }

    public static string WM_INVITE_INVALID_CODE { get { return BaseConf<LangConfManager>.Instance.GetString("WM_INVITE_INVALID_CODE"); } }

    public static string WM_INVITE_FULL_LIST { get { return BaseConf<LangConfManager>.Instance.GetString("WM_INVITE_FULL_LIST"); } }

    public static string WM_INVITE_HAS_GET_AWARD { get { return BaseConf<LangConfManager>.Instance.GetString("WM_INVITE_HAS_GET_AWARD"); } }

    public static string WM_INVITE_GET_AWARD_ERROR { get { return BaseConf<LangConfManager>.Instance.GetString("WM_INVITE_GET_AWARD_ERROR"); } }

    public static string WM_INVITE_GET_AWARD_SUC { get { return BaseConf<LangConfManager>.Instance.GetString("WM_INVITE_GET_AWARD_SUC"); } }

    public static string WM_CANCEL_DEFENCE { get { return BaseConf<LangConfManager>.Instance.GetString("WM_CANCEL_DEFENCE"); } }

    public static string WM_DEFENCE { get { return BaseConf<LangConfManager>.Instance.GetString("WM_DEFENCE"); } }

    public static string WM_DOWNLOAD_FAILED { get { return BaseConf<LangConfManager>.Instance.GetString("WM_DOWNLOAD_FAILED"); } }

    public static string WM_LOGIN_AGAIN { get { return BaseConf<LangConfManager>.Instance.GetString("WM_LOGIN_AGAIN"); } }

    public static string WM_FEED_BACK { get { return BaseConf<LangConfManager>.Instance.GetString("WM_FEED_BACK"); } }

    public static string WM_COMMINT { get { return BaseConf<LangConfManager>.Instance.GetString("WM_COMMINT"); } }

    public static string WM_COMMINTLIST { get { return BaseConf<LangConfManager>.Instance.GetString("WM_COMMINTLIST"); } }

    /// <summary>
    /// WM_NOTIF_BUILD and WM_NOTIF_TRAIN are read through the same singleton path as the on-screen
    /// strings. The result is simply whatever GetString returns for those keys.
    /// </summary>
    public static string WM_NOTIF_BUILD { get { return BaseConf<LangConfManager>.Instance.GetString("WM_NOTIF_BUILD"); } }

    public static string WM_NOTIF_TRAIN { get { return BaseConf<LangConfManager>.Instance.GetString("WM_NOTIF_TRAIN"); } }

    /// <summary>
    /// Platform-named keys such as WM_IOS_SK_SUCCESS are not guarded by any platform check here.
    /// They can be read on any platform, and they return whatever GetString gives for them.
    /// </summary>
    public static string WM_IOS_GC_AUTHFAILED { get { return BaseConf<LangConfManager>.Instance.GetString("WM_IOS_GC_AUTHFAILED"); } }

    public static string WM_IOS_SK_SUCCESS { get { return BaseConf<LangConfManager>.Instance.GetString("WM_IOS_SK_SUCCESS"); } }

    public static string WM_IOS_SK_FAILED { get { return BaseConf<LangConfManager>.Instance.GetString("WM_IOS_SK_FAILED"); } }

    public static string WM_IOS_SK_CANCEL { get { return BaseConf<LangConfManager>.Instance.GetString("WM_IOS_SK_CANCEL"); } }

    public static string WM_LOGIN_SERVER_ERROR { get { return BaseConf<LangConfManager>.Instance.GetString("WM_LOGIN_SERVER_ERROR"); } }

    /// <summary>
    /// WM_AntiAddictionMoreTime and WM_AntiAddictionTitle are separate lookups. Neither property
    /// reads or formats a time value.
    /// </summary>
    public static string WM_AntiAddictionMoreTime { get { return BaseConf<LangConfManager>.Instance.GetString("WM_AntiAddictionMoreTime"); } }

    public static string WM_LoginFrequently { get { return BaseConf<LangConfManager>.Instance.GetString("WM_LoginFrequently"); } }

    public static string WM_AntiAddictionTitle { get { return BaseConf<LangConfManager>.Instance.GetString("WM_AntiAddictionTitle"); } }

    public static string WM_LeagueHint { get { return BaseConf<LangConfManager>.Instance.GetString("WM_LeagueHint"); } }

    /// <summary>
    /// WM_CaesarTOURNAMENT mixes cases inside a single key. The literal is passed with that exact
    /// casing, matching the property name.
    /// </summary>
    public static string WM_CaesarTOURNAMENT { get { return BaseConf<LangConfManager>.Instance.GetString("WM_CaesarTOURNAMENT"); } }

    public static string WM_TopCaesarReward { get { return BaseConf<LangConfManager>.Instance.GetString("WM_TopCaesarReward"); } }

    public static string WM_TopCaesarRewardInfo { get { return BaseConf<LangConfManager>.Instance.GetString("WM_TopCaesarRewardInfo"); } }

    public static string WM_Clear { get { return BaseConf<LangConfManager>.Instance.GetString("WM_Clear"); } }

    public static string WM_InsertCheckCode { get { return BaseConf<LangConfManager>.Instance.GetString("WM_InsertCheckCode"); } }

    public static string WM_CheatPunishment { get { return BaseConf<LangConfManager>.Instance.GetString("WM_CheatPunishment"); } }

    /// <summary>
    /// The repeated prefix in WM_WM_BARRACKS_UPDATEING is part of both the name and the literal.
    /// Removing one "WM_" from the literal would change which entry GetString is asked for.
    /// </summary>
    public static string WM_WM_BARRACKS_UPDATEING { get { return BaseConf<LangConfManager>.Instance.GetString("WM_WM_BARRACKS_UPDATEING"); } }

    public static string WM_LongName { get { return BaseConf<LangConfManager>.Instance.GetString("WM_LongName"); } }

    public static string WM_SET_DEFENCE { get { return BaseConf<LangConfManager>.Instance.GetString("WM_SET_DEFENCE"); } }

    public static string WM_DEFENCED { get { return BaseConf<LangConfManager>.Instance.GetString("WM_DEFENCED"); } }

    /// <summary>
    /// WM_UserNetError and WM_NETERROR are separate keys with separate literals, even though their
    /// names look alike. Each read fetches only its own entry.
    /// </summary>
    public static string WM_UserNetError { get { return BaseConf<LangConfManager>.Instance.GetString("WM_UserNetError"); } }

    public static string WM_AccBarracks { get { return BaseConf<LangConfManager>.Instance.GetString("WM_AccBarracks"); } }

    public static string WM_AccCollector { get { return BaseConf<LangConfManager>.Instance.GetString("WM_AccCollector"); } }

    /// <summary>
    /// Like every property above, WM_IronOverflow is get-only with no setter and no backing field.
    /// Its text can be changed only through the language data behind GetString.
    /// </summary>
    public static string WM_IronOverflow { get { return BaseConf<LangConfManager>.Instance.GetString("WM_IronOverflow"); } }
}
}
