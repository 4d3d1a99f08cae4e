/*
 * Exposes entries from the language configuration as read-only static string properties. Each
 * getter passes a fixed key, spelled exactly like its property name, to GetString on
 * BaseConf<LangConfManager>.Instance and returns the result unchanged. Nothing is stored in the
 * class, so every read repeats the lookup and returns whatever GetString yields at that moment.
 * The properties share no state and can be read in any order; the only dependency is that Instance
 * must be usable when a getter runs.
 */
using UnityEngine;


namespace Conf
{
    public partial class LangMappingKeys
    {

		/// <summary>
		/// The key is a string literal, not built from the property name at runtime, so renaming
		/// the property leaves the lookup as it is, while editing the literal points the getter at
		/// a different entry. For example, reading EWAR_BC_SHIELD_CD runs
		/// GetString("EWAR_BC_SHIELD_CD") and hands back its return value as is.
		/// </summary>
		public static string EWAR_BC_SHIELD_CD
		{
			// Instance is fetched on every call, not held in a field. A getter read before the
			// configuration is ready therefore behaves however Instance and GetString behave at
			// that point, because this getter adds no check or fallback of its own.
			get { return BaseConf<LangConfManager>.Instance.GetString("EWAR_BC_SHIELD_CD"); }
		}
 		/// <summary>
 		/// The EWAR_BC_ warning entries use the same pattern with different literals, so two
 		/// properties only ever read the same entry if their key strings are identical.
 		/// </summary>
 		public static string EWAR_BC_WARN_NO_EMPIRE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("EWAR_BC_WARN_NO_EMPIRE"); }
		}
 		/// <summary>
 		/// The literal EWAR_BC_WARN_BE_CAESER is passed to GetString exactly as written. The entry
 		/// in the language data is addressed by this spelling, not by any other spelling of the
 		/// word.
 		/// </summary>
 		public static string EWAR_BC_WARN_BE_CAESER
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("EWAR_BC_WARN_BE_CAESER"); }
		}
 		/// <summary>
 		/// EWAR_NONE is read like every other entry. The getter treats an empty or missing result
 		/// no differently and returns exactly what GetString gives.
 		/// </summary>
 		public static string EWAR_NONE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("EWAR_NONE"); }
		}
 		public static string EWAR_DC_BUY_ATTACK_CHANCE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("EWAR_DC_BUY_ATTACK_CHANCE"); }
		}
 		/// <summary>
 		/// FED_QUESTION01 to FED_QUESTION05 carry a two-digit suffix inside the literal. To read
 		/// question 3, a caller must name FED_QUESTION03, because no getter here builds a key from
 		/// a number.
 		/// </summary>
 		public static string FED_QUESTION01
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FED_QUESTION01"); }
		}
 		public static string FED_QUESTION02
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FED_QUESTION02"); }
		}
 		public static string FED_QUESTION03
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FED_QUESTION03"); }
		}
 		public static string FED_QUESTION04
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FED_QUESTION04"); }
		}
 		public static string FED_QUESTION05
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FED_QUESTION05"); }
		}
 		/// <summary>
 		/// FED_FEEDLIST and FED_RESULT are two plain lookups with no link to the numbered question
 		/// keys above them.
 		/// </summary>
 		public static string FED_FEEDLIST
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FED_FEEDLIST"); }
		}
 		public static string FED_RESULT
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FED_RESULT"); }
		}
 		/// <summary>
 		/// FED_QUESTION has no suffix and is a separate key from the numbered ones. It is looked up
 		/// on its own and is not an alias for FED_QUESTION01.
 		/// </summary>
 		public static string FED_QUESTION
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FED_QUESTION"); }
		}
 		/// <summary>
 		/// The FLT_ keys below mix upper-case and mixed-case spellings. Each literal is passed to
 		/// GetString exactly as written, casing included.
 		/// </summary>
 		public static string FLT_BATTLELOG
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_BATTLELOG"); }
		}
 		public static string FLT_ENEMYRAID
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_ENEMYRAID"); }
		}
 		public static string FLT_INFO
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_INFO"); }
		}
 		public static string FLT_OK
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_OK"); }
		}
 		/// <summary>
 		/// FLT_Totle is used with the same spelling in both the property name and the key literal.
 		/// The language data entry is addressed by this exact text.
 		/// </summary>
 		public static string FLT_Totle
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_Totle"); }
		}
 		public static string FLT_ANNOUNCE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_ANNOUNCE"); }
		}
 		public static string FLT_TEMPLE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_TEMPLE"); }
		}
 		/// <summary>
 		/// FLT_SELECTSERVER through FLT_SERVERCROWD are independent reads. No getter maps a status
 		/// value to one of FLT_SERVERNORMAL, FLT_SERVERBUSY or FLT_SERVERCROWD, so the caller must
 		/// choose the property by name.
 		/// </summary>
 		public static string FLT_SELECTSERVER
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_SELECTSERVER"); }
		}
 		public static string FLT_CURSERVER
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_CURSERVER"); }
		}
 		public static string FLT_ENTERSERVERLIST
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_ENTERSERVERLIST"); }
		}
 		public static string FLT_SERVER
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_SERVER"); }
		}
 		/// <summary>
 		/// Each of the three server status keys costs its own GetString call, and reading one never
 		/// reads the others.
 		/// </summary>
 		public static string FLT_SERVERNORMAL
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_SERVERNORMAL"); }
		}
 		public static string FLT_SERVERBUSY
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_SERVERBUSY"); }
		}
 		public static string FLT_SERVERCROWD
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_SERVERCROWD"); }
		}
 		public static string FLT_LOGOUT
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_LOGOUT"); }
		}
 		/// <summary>
 		/// The Senate and Caesar title keys use mixed case after the FLT_ prefix, and the literal
 		/// keeps that casing exactly.
 		/// </summary>
 		public static string FLT_SenateTitle
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_SenateTitle"); }
		}
 		public static string FLT_CaesarTitle
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_CaesarTitle"); }
		}
 		public static string FLT_NoCaesar
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_NoCaesar"); }
		}
 		public static string FLT_Welcome
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_Welcome"); }
		}
 		/// <summary>
 		/// FLT_Agreement, FLT_AcceptAgreement and FLT_AgreementWarning are three separate lookups.
 		/// Reading all three makes three GetString calls, because no result is shared or combined.
 		/// </summary>
 		public static string FLT_Agreement
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_Agreement"); }
		}
 		public static string FLT_AcceptAgreement
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_AcceptAgreement"); }
		}
 		public static string FLT_AgreementWarning
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_AgreementWarning"); }
		}
 		public static string FLT_Confirm
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_Confirm"); }
		}
 		/// <summary>
 		/// FLT_Rejest is spelled the same way in both the property name and the key literal, and
 		/// that literal is what GetString receives.
 		/// </summary>
 		public static string FLT_Rejest
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_Rejest"); }
		}
 		public static string FLT_BtnProtocol
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FLT_BtnProtocol"); }
		}
 		/// <summary>
 		/// FT_ANY, FT_DEFENSE, FT_RESOURCE and FT_WALL are four distinct keys. Each getter returns
 		/// only its own entry.
 		/// </summary>
 		public static string FT_ANY
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FT_ANY"); }
		}
 		public static string FT_DEFENSE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FT_DEFENSE"); }
		}
 		public static string FT_RESOURCE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FT_RESOURCE"); }
		}
 		public static string FT_WALL
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("FT_WALL"); }
		}
 		/// <summary>
 		/// The HELP_ properties are not declared in numeric order, and this has no effect. Each one
 		/// names its key directly, so HELP_TITLE04 always reads the HELP_TITLE04 entry wherever it
 		/// sits in the class.
 		/// </summary>
 		public static string HELP_TITLE04
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_TITLE04"); }
		}
 		/// <summary>
 		/// Body-text keys use the spelling HELP_INOF with the same two-digit suffix as the titles.
 		/// For example, HELP_TITLE04 and HELP_INOF04 share the suffix 04, but they are fetched by
 		/// separate calls and nothing here ties one to the other.
 		/// </summary>
 		public static string HELP_INOF04
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_INOF04"); }
		}
 		public static string HELP_TITLE03
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_TITLE03"); }
		}
 		public static string HELP_TITLE11
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_TITLE11"); }
		}
 		public static string HELP_INOF05
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_INOF05"); }
		}
 		public static string HELP_TITLE10
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_TITLE10"); }
		}
 		public static string HELP_TITLE09
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_TITLE09"); }
		}
 		public static string HELP_TITLE12
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_TITLE12"); }
		}
 		public static string HELP_TITLE06
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_TITLE06"); }
		}
 		public static string HELP_TITLE07
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_TITLE07"); }
		}
 		public static string HELP_TITLE01
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_TITLE01"); }
		}
 		public static string HELP_TITLE08
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_TITLE08"); }
		}
 		/// <summary>
 		/// Across these declarations, HELP_TITLE and HELP_INOF each run from 01 to 12. The set is
 		/// fixed at compile time, so a thirteenth pair needs two new properties, one for each key.
 		/// </summary>
 		public static string HELP_INOF08
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_INOF08"); }
		}
 		public static string HELP_TITLE02
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_TITLE02"); }
		}
 		public static string HELP_INOF10
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_INOF10"); }
		}
 		public static string HELP_INOF12
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_INOF12"); }
		}
 		public static string HELP_INOF03
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_INOF03"); }
		}
 		public static string HELP_TITLE05
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_TITLE05"); }
		}
 		public static string HELP_INOF11
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_INOF11"); }
		}
 		public static string HELP_INOF09
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_INOF09"); }
		}
 		public static string HELP_INOF06
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_INOF06"); }
		}
 		public static string HELP_INOF07
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_INOF07"); }
		}
 		public static string HELP_INOF02
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_INOF02"); }
		}
 		public static string HELP_INOF01
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HELP_INOF01"); }
		}
 		/// <summary>
 		/// The HM_ entries start here. Like the others, they are looked up by literal, with no
 		/// grouping object or prefix logic behind them.
 		/// </summary>
 		public static string HM_REBUILDGUILDTIP
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_REBUILDGUILDTIP"); }
		}
 		public static string HM_JOINGUILDTIP
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_JOINGUILDTIP"); }
		}
 		public static string HM_TITLE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_TITLE"); }
		}
 		/// <summary>
 		/// HM_MAIN_COUNT returns its entry as raw text. Any count shown with it is supplied by the
 		/// caller, because this getter takes no arguments.
 		/// </summary>
 		public static string HM_MAIN_COUNT
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_MAIN_COUNT"); }
		}
 		public static string HM_MAIN_EXPLAIN
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_MAIN_EXPLAIN"); }
		}
 		/// <summary>
 		/// HM_MAIN_EXPLAIN and HM_MAIN_EXPLAIN1 to HM_MAIN_EXPLAIN4 are five separate keys. The
 		/// unsuffixed one is not an alias for the first numbered one.
 		/// </summary>
 		public static string HM_MAIN_EXPLAIN1
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_MAIN_EXPLAIN1"); }
		}
 		public static string HM_MAIN_EXPLAIN2
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_MAIN_EXPLAIN2"); }
		}
 		public static string HM_MAIN_EXPLAIN3
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_MAIN_EXPLAIN3"); }
		}
 		public static string HM_MAIN_EXPLAIN4
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_MAIN_EXPLAIN4"); }
		}
 		public static string HM_MAIN_EXPLAIN_TIME
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_MAIN_EXPLAIN_TIME"); }
		}
 		public static string HM_MAIN_RECOVER_NOW
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_MAIN_RECOVER_NOW"); }
		}
 		/// <summary>
 		/// The four HM_SUB_ keys are plain lookups, and no getter here chooses between them.
 		/// </summary>
 		public static string HM_SUB_AVATAR
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_SUB_AVATAR"); }
		}
 		public static string HM_SUB_PROPERTY
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_SUB_PROPERTY"); }
		}
 		public static string HM_SUB_BAG
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_SUB_BAG"); }
		}
 		public static string HM_SUB_SKILL
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_SUB_SKILL"); }
		}
 		public static string HM_Centurion
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_Centurion"); }
		}
 		public static string HM_Anthony
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_Anthony"); }
		}
 		public static string HM_Athena
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_Athena"); }
		}
 		public static string HM_Cleopatra
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_Cleopatra"); }
		}
 		public static string HM_LEVELLIMIT
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_LEVELLIMIT"); }
		}
 		public static string HM_ALREADY_IN
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_ALREADY_IN"); }
		}
 		public static string HM_GEM_RECOVER_HP
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_GEM_RECOVER_HP"); }
		}
 		/// <summary>
 		/// HM_Whirlwind, HM_Aurora, HM_SupportCall and HM_FlashStorm each have a matching Desc key
 		/// declared further down, for example HM_Whirlwind and HM_WhirlwindDesc. The pairing exists
 		/// only in the naming, so a caller that shows both makes two lookups.
 		/// </summary>
 		public static string HM_Whirlwind
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_Whirlwind"); }
		}
 		public static string HM_Aurora
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_Aurora"); }
		}
 		public static string HM_SupportCall
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_SupportCall"); }
		}
 		public static string HM_FlashStorm
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_FlashStorm"); }
		}
 		public static string HM_WhirlwindDesc
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_WhirlwindDesc"); }
		}
 		public static string HM_AuroraDesc
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_AuroraDesc"); }
		}
 		public static string HM_SupportCallDesc
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_SupportCallDesc"); }
		}
 		public static string HM_FlashStormDesc
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_FlashStormDesc"); }
		}
 		/// <summary>
 		/// HM_DAY, HM_HOUR, HM_MINUTE and HM_SECOND each return one entry. Any duration text built
 		/// from them is assembled by the caller, not here.
 		/// </summary>
 		public static string HM_DAY
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_DAY"); }
		}
 		public static string HM_HOUR
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_HOUR"); }
		}
 		public static string HM_MINUTE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_MINUTE"); }
		}
 		public static string HM_SECOND
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_SECOND"); }
		}
 		/// <summary>
 		/// HM_FootCall and HM_FootCallDesc follow the same name/Desc pairing as the entries above,
 		/// but are declared separately, after the time units.
 		/// </summary>
 		public static string HM_FootCall
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_FootCall"); }
		}
 		public static string HM_FootCallDesc
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_FootCallDesc"); }
		}
 		/// <summary>
 		/// These keys have lower-case suffixes after HM_, and each is passed to GetString exactly
 		/// as written.
 		/// </summary>
 		public static string HM_huoshen
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_huoshen"); }
		}
 		public static string HM_zhanshen
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_zhanshen"); }
		}
 		public static string HM_aishen
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_aishen"); }
		}
 		public static string HM_zhihuishen
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_zhihuishen"); }
		}
 		public static string HM_shenwang
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("HM_shenwang"); }
		}
 		/// <summary>
 		/// The IBI_ keys also mix their casing. IBI_Capacity and IBI_StorageCapacity are distinct
 		/// literals, so neither lookup returns the other's entry.
 		/// </summary>
 		public static string IBI_Capacity
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_Capacity"); }
		}
 		public static string IBI_DAMAGE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_DAMAGE"); }
		}
 		public static string IBI_HP
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_HP"); }
		}
 		public static string IBI_LEVEL
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_LEVEL"); }
		}
 		/// <summary>
 		/// IBI_ProducationRate keeps this spelling in its key literal, and the language data entry
 		/// is addressed by that exact text.
 		/// </summary>
 		public static string IBI_ProducationRate
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_ProducationRate"); }
		}
 		public static string IBI_RESEARCH
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_RESEARCH"); }
		}
 		public static string IBI_StorageCapacity
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_StorageCapacity"); }
		}
 		public static string IBI_TOTALTROOPSPACE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_TOTALTROOPSPACE"); }
		}
 		public static string IBI_UPGRADETIME
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_UPGRADETIME"); }
		}
 		public static string IBI_EFFECTLASTTIME
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_EFFECTLASTTIME"); }
		}
 		public static string IBI_PERHOUR
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_PERHOUR"); }
		}
 		public static string IBI_DAMAGETYPE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_DAMAGETYPE"); }
		}
 		public static string IBI_RANGE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_RANGE"); }
		}
 		public static string IBI_TARGETS
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_TARGETS"); }
		}
 		/// <summary>
 		/// IBI_RANGE and IBI_RANGEUNIT are separate keys, so showing a range together with its unit
 		/// takes two reads.
 		/// </summary>
 		public static string IBI_RANGEUNIT
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_RANGEUNIT"); }
		}
 		public static string IBI_FAVORITETARGET
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_FAVORITETARGET"); }
		}
 		/// <summary>
 		/// The IBI_EXT_ keys are four more lookups with a longer prefix. The prefix is only part of
 		/// the literal and means nothing to these getters.
 		/// </summary>
 		public static string IBI_EXT_EMPIRECASTLE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_EXT_EMPIRECASTLE"); }
		}
 		public static string IBI_EXT_MILITARYCAMP
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_EXT_MILITARYCAMP"); }
		}
 		public static string IBI_EXT_UPG_BARRACK
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_EXT_UPG_BARRACK"); }
		}
 		public static string IBI_EXT_UPG_TOWNCENTER
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_EXT_UPG_TOWNCENTER"); }
		}
 		public static string IBI_UPGRADETITLE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_UPGRADETITLE"); }
		}
 		public static string IBI_NEWUNLOCKBUILDING
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_NEWUNLOCKBUILDING"); }
		}
 		/// <summary>
 		/// The four IBI_*_MESSAGE keys are independent. IBI_COMMON_MESSAGE does not act as a
 		/// default for the other three.
 		/// </summary>
 		public static string IBI_COMMON_MESSAGE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_COMMON_MESSAGE"); }
		}
 		public static string IBI_EMPIRE_MESSAGE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_EMPIRE_MESSAGE"); }
		}
 		public static string IBI_COLORFUL_MESSAGE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_COLORFUL_MESSAGE"); }
		}
 		public static string IBI_DYNAMIC_MESSAGE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_DYNAMIC_MESSAGE"); }
		}
 		public static string IBI_WarPoints
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_WarPoints"); }
		}
 		public static string IBI_DailyReward
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_DailyReward"); }
		}
 		public static string IBI_HeroHpBonus
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_HeroHpBonus"); }
		}
 		public static string IBI_NeedTownLevelUnlock
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_NeedTownLevelUnlock"); }
		}
 		public static string IBI_MagicSpace
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_MagicSpace"); }
		}
 		public static string IBI_ReloadCost
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_ReloadCost"); }
		}
 		/// <summary>
 		/// IBI_AttackDetail is a separate key from the Single and Mutil variants that follow, and
 		/// each is fetched by its own call.
 		/// </summary>
 		public static string IBI_AttackDetail
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_AttackDetail"); }
		}
 		public static string IBI_SingleAttackDetail
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_SingleAttackDetail"); }
		}
 		/// <summary>
 		/// IBI_MutilAttackDetail and IBI_MultiDamageType spell their middle word differently. Each
 		/// literal is used as written, so each must match its own entry in the language data.
 		/// </summary>
 		public static string IBI_MutilAttackDetail
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_MutilAttackDetail"); }
		}
 		public static string IBI_MultiDamageType
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_MultiDamageType"); }
		}
 		public static string IBI_UpgradeHeroInfo
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_UpgradeHeroInfo"); }
		}
 		public static string IBI_MaxHeroInfo
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_MaxHeroInfo"); }
		}
 		/// <summary>
 		/// IBI_SingleAttackDetailModify is its own key, distinct from IBI_SingleAttackDetail above,
 		/// and reading one never consults the other.
 		/// </summary>
 		public static string IBI_SingleAttackDetailModify
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_SingleAttackDetailModify"); }
		}
 		public static string IBI_RecruitAchievement
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_RecruitAchievement"); }
		}
 		public static string IBI_RecruitLevel
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_RecruitLevel"); }
		}
 		public static string IBI_RecruitJob
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_RecruitJob"); }
		}
 		public static string IBI_AskPlayerState
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_AskPlayerState"); }
		}
 		public static string IBI_AskGuildState
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_AskGuildState"); }
		}
 		/// <summary>
 		/// IBI_AskState_Active, _Relax, _Strong and _Powerful are four separate entries. Choosing
 		/// the one that applies is left to the caller.
 		/// </summary>
 		public static string IBI_AskState_Active
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_AskState_Active"); }
		}
 		public static string IBI_AskState_Relax
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_AskState_Relax"); }
		}
 		public static string IBI_AskState_Strong
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_AskState_Strong"); }
		}
 		public static string IBI_AskState_Powerful
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBI_AskState_Powerful"); }
		}
 		/// <summary>
 		/// The IBT_ block starts here with the same getter shape: each read is one GetString call
 		/// with a fixed literal.
 		/// </summary>
 		public static string IBT_ATTACK
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_ATTACK"); }
		}
 		public static string IBT_BATTLEENDSIN
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_BATTLEENDSIN"); }
		}
 		public static string IBT_BATTLESTARTSIN
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_BATTLESTARTSIN"); }
		}
 		public static string IBT_DEFEAT
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_DEFEAT"); }
		}
 		public static string IBT_ENDBATTLE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_ENDBATTLE"); }
		}
 		/// <summary>
 		/// The DC message and its title are two keys, so a dialog that shows both makes two
 		/// lookups.
 		/// </summary>
 		public static string IBT_ENDBATTLE_DC_MESSAGE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_ENDBATTLE_DC_MESSAGE"); }
		}
 		public static string IBT_ENDBATTLE_DC_TITLE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_ENDBATTLE_DC_TITLE"); }
		}
 		/// <summary>
 		/// IBT_FIND, IBT_FINDCOST and IBT_FINDNEXT share a stem, but GetString receives the full
 		/// literal each time. No shared prefix is resolved here.
 		/// </summary>
 		public static string IBT_FIND
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_FIND"); }
		}
 		public static string IBT_FINDCOST
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_FINDCOST"); }
		}
 		public static string IBT_FINDNEXT
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_FINDNEXT"); }
		}
 		public static string IBT_LUCKYFIND
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_LUCKYFIND"); }
		}
 		public static string IBT_MULTIPLAYER
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_MULTIPLAYER"); }
		}
 		public static string IBT_WORLDWAR
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_WORLDWAR"); }
		}
 		public static string IBT_OVERALLDAMAGE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_OVERALLDAMAGE"); }
		}
 		public static string IBT_SINGLEPLAYER
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_SINGLEPLAYER"); }
		}
 		public static string IBT_VICTORY
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_VICTORY"); }
		}
 		public static string IBT_YOURHONOUR
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_YOURHONOUR"); }
		}
 		public static string IBT_WORLDHONOUR
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_WORLDHONOUR"); }
		}
 		public static string IBT_STARTOTAL
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_STARTOTAL"); }
		}
 		public static string IBT_ATTACKCHANCES
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_ATTACKCHANCES"); }
		}
 		public static string IBT_SINGLEINFO
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_SINGLEINFO"); }
		}
 		/// <summary>
 		/// IBT_PURCHASEENERGYTIP and IBT_PURCHASEENERGYFAIL are separate entries. The getters
 		/// return text only and know nothing about the outcome of a purchase.
 		/// </summary>
 		public static string IBT_PURCHASEENERGYTIP
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_PURCHASEENERGYTIP"); }
		}
 		public static string IBT_PURCHASEENERGYFAIL
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_PURCHASEENERGYFAIL"); }
		}
 		public static string IBT_NEXT
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IBT_NEXT"); }
		}
 		/// <summary>
 		/// The IET_ block starts here. As elsewhere, each getter returns the result of one call
 		/// with its own key.
 		/// </summary>
 		public static string IET_ACCEPT
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_ACCEPT"); }
		}
 		public static string IET_ACHIEVEMENTTIP
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_ACHIEVEMENTTIP"); }
		}
 		public static string IET_BATTLELOGTIP
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_BATTLELOGTIP"); }
		}
 		public static string IET_BATTLETIMEAGO
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_BATTLETIMEAGO"); }
		}
 		public static string IET_BLOCKED_MESSAGE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_BLOCKED_MESSAGE"); }
		}
 		public static string IET_BROWSE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_BROWSE"); }
		}
 		public static string IET_BUY_BUGLES
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_BUY_BUGLES"); }
		}
 		public static string IET_CHANGE_COLOR
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_CHANGE_COLOR"); }
		}
 		public static string IET_CLAIMREWARD
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_CLAIMREWARD"); }
		}
 		public static string IET_CREATEEMPIRE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_CREATEEMPIRE"); }
		}
 		public static string IET_DEFENSERESULTDEFEAT
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_DEFENSERESULTDEFEAT"); }
		}
 		public static string IET_DEFENSERESULTWIN
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_DEFENSERESULTWIN"); }
		}
 		public static string IET_DEMOTE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_DEMOTE"); }
		}
 		public static string IET_DISMISS_MSG
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_DISMISS_MSG"); }
		}
 		/// <summary>
 		/// IET_DLG_LEVELUP, IET_DLG_LEVELUPFAILED and the three LEVELUPSUCCESS keys below are five
 		/// separate entries. Nothing here picks between the success text and the failure text.
 		/// </summary>
 		public static string IET_DLG_LEVELUP
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_DLG_LEVELUP"); }
		}
 		public static string IET_DLG_LEVELUPFAILED
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_DLG_LEVELUPFAILED"); }
		}
 		/// <summary>
 		/// TEXT1 and TEXT2 are distinct keys with the suffix inside the literal, so reading the
 		/// second never includes the first.
 		/// </summary>
 		public static string IET_DLG_LEVELUPSUCCESSTEXT1
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_DLG_LEVELUPSUCCESSTEXT1"); }
		}
 		public static string IET_DLG_LEVELUPSUCCESSTEXT2
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_DLG_LEVELUPSUCCESSTEXT2"); }
		}
 		public static string IET_DLG_LEVELUPSUCCESSTITLE
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_DLG_LEVELUPSUCCESSTITLE"); }
		}
 		public static string IET_DLG_MEMBERINFO
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_DLG_MEMBERINFO"); }
		}
 		public static string IET_EDIT
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_EDIT"); }
		}
 		public static string IET_EDIT_BANNER
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_EDIT_BANNER"); }
		}
 		public static string IET_EDIT_DESCRIPTION
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_EDIT_DESCRIPTION"); }
		}
 		/// <summary>
 		/// IET_EDIT_DISMISS is the last property here. A new entry follows the same shape: a static
 		/// getter whose key literal matches the entry in the language data.
 		/// </summary>
 		public static string IET_EDIT_DISMISS
		{
			get { return BaseConf<LangConfManager>.Instance.GetString("IET_EDIT_DISMISS"); }
		}

    }
}
