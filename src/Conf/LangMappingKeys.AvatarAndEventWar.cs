
/*
 * Exposes localized text as read-only static properties of the partial class LangMappingKeys, one
 * property per lookup key, with keys grouped by prefixes such as RP_, WM_, SN_, PA_, POP_, SCM_,
 * EWar_, IBT_, Lbl_ and Btn_. Every getter takes the same path: it reads
 * BaseConf<LangConfManager>.Instance, passes GetString a string literal spelled exactly like the
 * property's own name, and returns the result unchanged. The class stores nothing. The only shared
 * dependency is that singleton instance, so each read queries it afresh, and the properties have
 * no call order among themselves.
 */
namespace Conf
{
    public partial class LangMappingKeys
    {
        /// <summary>
        /// Each property below has this shape: a static get-only accessor with no backing field
        /// that forwards its literal key to GetString. With no setter, callers can only read, and
        /// the returned text depends entirely on what the language manager holds for the key.
        /// Reading RP_Buy_InBackpack twice performs two lookups, not one cached result.
        /// </summary>
        public static string RP_Buy_InBackpack
        {
            // The literal is separate from the property name. Renaming RP_Buy_InBackpack with a
            // refactoring tool still passes "RP_Buy_InBackpack". Editing only the literal changes
            // which entry is read, yet callers get no compile error. Throughout this class the two
            // are kept identical character for character, so a search for either finds both.
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_Buy_InBackpack"); }
        }

        /// <summary>
        /// Nothing is stored, so a caller that copies RP_Buy_InEmail into its own field keeps that
        /// string even if the manager later returns something else for the key. Reading the
        /// property at display time picks up the current text.
        /// </summary>
        public static string RP_Buy_InEmail
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("RP_Buy_InEmail"); }
        }

        /// <summary>
        /// The WM_ keys start here and run through WM_Rollback_Forbid. The getters apply no
        /// formatting, so filling any placeholders in the returned text, for example with
        /// string.Format, is left to the caller.
        /// </summary>
        public static string WM_Magic_Limit_Warning
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_Magic_Limit_Warning"); }
        }

        /// <summary>
        /// The key is passed to GetString exactly as written, mixed upper and lower case included,
        /// because no normalisation happens between the property and the call.
        /// </summary>
        public static string WM_Removed_ReinforceArmy
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_Removed_ReinforceArmy"); }
        }

        /// <summary>
        /// A read-only static property can't be overridden or replaced per caller, so every reader
        /// of WM_Rollback_Forbid goes through the same singleton lookup.
        /// </summary>
        public static string WM_Rollback_Forbid
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("WM_Rollback_Forbid"); }
        }

        /// <summary>
        /// SN_MagicEarthquake and INTRO_TMID_MagicEarthquake share a suffix but are two separate
        /// keys. Each getter makes its own lookup, so text returned for one tells nothing about the
        /// other.
        /// </summary>
        public static string SN_MagicEarthquake
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("SN_MagicEarthquake"); }
        }

        public static string INTRO_TMID_MagicEarthquake
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("INTRO_TMID_MagicEarthquake"); }
        }

        /// <summary>
        /// The PA_ group begins here. Properties are matched by exact name at compile time, and
        /// each literal repeats its name, so a caller must use the name as declared.
        /// </summary>
        public static string PA_CHANGE_PLAYER_NAME
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_CHANGE_PLAYER_NAME"); }
        }

        public static string PA_CHANGE_PLAYER_AVATAR
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_CHANGE_PLAYER_AVATAR"); }
        }

        /// <summary>
        /// Property and key are spelled identically, PA_CHANGE_PALYER_AVATAR_FRAME in both places.
        /// Changing one without the other would make the getter read a different entry from the one
        /// its name shows.
        /// </summary>
        public static string PA_CHANGE_PALYER_AVATAR_FRAME
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_CHANGE_PALYER_AVATAR_FRAME"); }
        }

        public static string PA_CHANGE_PLAYER_AVATAR_TITLE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_CHANGE_PLAYER_AVATAR_TITLE"); }
        }

        /// <summary>
        /// The title, level and VIP labels are three independent lookups. Nothing here combines
        /// them, so any concatenation or layout of these strings happens at the call site.
        /// </summary>
        public static string PA_LABEL_PLAYER_TITLE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_LABEL_PLAYER_TITLE"); }
        }

        /// <summary>
        /// PA_LABEL_PLAYER_LEVEL returns only the label text. Any level number has to be formatted
        /// into or beside it by the caller, because the getter takes no argument.
        /// </summary>
        public static string PA_LABEL_PLAYER_LEVEL
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_LABEL_PLAYER_LEVEL"); }
        }

        public static string PA_LABEL_PLAYER_VIP
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_LABEL_PLAYER_VIP"); }
        }

        /// <summary>
        /// PA_FRAME_UNLOCK and PA_FRAME_LOCK have no numeric suffix and stand apart from both the
        /// numbered PA_FRAME_n run that follows and the PA_FRAME_UNLOCK_n entries further down. For
        /// example, "PA_FRAME_UNLOCK" and "PA_FRAME_UNLOCK_1" are different literals and so
        /// different lookups.
        /// </summary>
        public static string PA_FRAME_UNLOCK
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_UNLOCK"); }
        }

        public static string PA_FRAME_LOCK
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_LOCK"); }
        }

        /// <summary>
        /// The numbered frame keys here run 0, 1, 2, 3 and then 23 through 38, twenty entries in
        /// all. As named properties they can't be chosen by an integer at run time. A caller
        /// holding frame index 25 either switches over names to reach PA_FRAME_25, or builds
        /// "PA_FRAME_" + 25 and calls GetString itself, which produces the same literal this getter
        /// passes.
        /// </summary>
        public static string PA_FRAME_0
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_0"); }
        }

        public static string PA_FRAME_1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_1"); }
        }

        public static string PA_FRAME_2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_2"); }
        }

        public static string PA_FRAME_3
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_3"); }
        }

        /// <summary>
        /// After PA_FRAME_3 the suffix jumps to 23. A loop building names for i from 0 to 38 would
        /// also ask GetString for suffixes 4 to 22, and no property in this run passes those keys.
        /// </summary>
        public static string PA_FRAME_23
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_23"); }
        }

        public static string PA_FRAME_24
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_24"); }
        }

        public static string PA_FRAME_25
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_25"); }
        }

        public static string PA_FRAME_26
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_26"); }
        }

        public static string PA_FRAME_27
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_27"); }
        }

        public static string PA_FRAME_28
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_28"); }
        }

        public static string PA_FRAME_29
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_29"); }
        }

        /// <summary>
        /// PA_FRAME_30 is tied to no array or offset. Inserting or removing a numbered property
        /// here changes no other property's key.
        /// </summary>
        public static string PA_FRAME_30
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_30"); }
        }

        public static string PA_FRAME_31
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_31"); }
        }

        public static string PA_FRAME_32
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_32"); }
        }

        public static string PA_FRAME_33
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_33"); }
        }

        public static string PA_FRAME_34
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_34"); }
        }

        public static string PA_FRAME_35
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_35"); }
        }

        public static string PA_FRAME_36
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_36"); }
        }

        public static string PA_FRAME_37
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_37"); }
        }

        /// <summary>
        /// PA_FRAME_38 is the highest frame suffix in this run. Supporting 39 takes a new property
        /// with the literal "PA_FRAME_39", copying the one-line getter shape used throughout.
        /// </summary>
        public static string PA_FRAME_38
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_38"); }
        }

        /// <summary>
        /// PA_FRAME_UNLOCK_n covers only three suffixes: 1, 2 and 23. Those numbers match some
        /// PA_FRAME_n suffixes above, but each getter looks up its own literal and none reads a
        /// PA_FRAME_n entry.
        /// </summary>
        public static string PA_FRAME_UNLOCK_1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_UNLOCK_1"); }
        }

        public static string PA_FRAME_UNLOCK_2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_UNLOCK_2"); }
        }

        public static string PA_FRAME_UNLOCK_23
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_FRAME_UNLOCK_23"); }
        }

        /// <summary>
        /// PA_LABEL_TITLE_INFO and PA_LABEL_TITLE_OBTAIN are single keys. The numbered
        /// PA_TITLE_INFO_n and PA_TITLE_OBTAIN_n runs below put the words in a different order, so
        /// they are different keys passed to GetString.
        /// </summary>
        public static string PA_LABEL_TITLE_INFO
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_LABEL_TITLE_INFO"); }
        }

        public static string PA_LABEL_TITLE_OBTAIN
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_LABEL_TITLE_OBTAIN"); }
        }

        /// <summary>
        /// PA_TITLE_n runs without gaps from 0 to 22, twenty-three keys. For title 7, reading
        /// PA_TITLE_7 passes "PA_TITLE_7". There is no bounds check, and in this run only indices 0
        /// through 22 have a property.
        /// </summary>
        public static string PA_TITLE_0
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_0"); }
        }

        public static string PA_TITLE_1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_1"); }
        }

        public static string PA_TITLE_2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_2"); }
        }

        public static string PA_TITLE_3
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_3"); }
        }

        public static string PA_TITLE_4
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_4"); }
        }

        public static string PA_TITLE_5
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_5"); }
        }

        public static string PA_TITLE_6
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_6"); }
        }

        public static string PA_TITLE_7
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_7"); }
        }

        public static string PA_TITLE_8
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_8"); }
        }

        public static string PA_TITLE_9
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_9"); }
        }

        /// <summary>
        /// From PA_TITLE_10 the suffixes have two digits, and none is zero-padded. A caller
        /// building keys by hand must format numbers plainly, because "PA_TITLE_07" would not match
        /// the "PA_TITLE_7" used above.
        /// </summary>
        public static string PA_TITLE_10
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_10"); }
        }

        public static string PA_TITLE_11
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_11"); }
        }

        public static string PA_TITLE_12
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_12"); }
        }

        public static string PA_TITLE_13
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_13"); }
        }

        public static string PA_TITLE_14
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_14"); }
        }

        public static string PA_TITLE_15
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_15"); }
        }

        public static string PA_TITLE_16
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_16"); }
        }

        public static string PA_TITLE_17
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_17"); }
        }

        public static string PA_TITLE_18
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_18"); }
        }

        public static string PA_TITLE_19
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_19"); }
        }

        public static string PA_TITLE_20
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_20"); }
        }

        public static string PA_TITLE_21
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_21"); }
        }

        /// <summary>
        /// PA_TITLE_22 closes the title run. The info and obtain runs that follow are longer, so a
        /// title index range can't be assumed to equal its info or obtain range.
        /// </summary>
        public static string PA_TITLE_22
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_22"); }
        }

        /// <summary>
        /// PA_TITLE_INFO_n runs without gaps from 0 to 35, thirty-six keys, each a separate single
        /// call to GetString. Index 23, for example, resolves through PA_TITLE_INFO_23 to the key
        /// "PA_TITLE_INFO_23".
        /// </summary>
        public static string PA_TITLE_INFO_0
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_0"); }
        }

        public static string PA_TITLE_INFO_1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_1"); }
        }

        public static string PA_TITLE_INFO_2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_2"); }
        }

        public static string PA_TITLE_INFO_3
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_3"); }
        }

        public static string PA_TITLE_INFO_4
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_4"); }
        }

        public static string PA_TITLE_INFO_5
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_5"); }
        }

        public static string PA_TITLE_INFO_6
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_6"); }
        }

        public static string PA_TITLE_INFO_7
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_7"); }
        }

        public static string PA_TITLE_INFO_8
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_8"); }
        }

        public static string PA_TITLE_INFO_9
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_9"); }
        }

        public static string PA_TITLE_INFO_10
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_10"); }
        }

        public static string PA_TITLE_INFO_11
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_11"); }
        }

        public static string PA_TITLE_INFO_12
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_12"); }
        }

        public static string PA_TITLE_INFO_13
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_13"); }
        }

        public static string PA_TITLE_INFO_14
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_14"); }
        }

        public static string PA_TITLE_INFO_15
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_15"); }
        }

        public static string PA_TITLE_INFO_16
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_16"); }
        }

        public static string PA_TITLE_INFO_17
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_17"); }
        }

        public static string PA_TITLE_INFO_18
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_18"); }
        }

        public static string PA_TITLE_INFO_19
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_19"); }
        }

        public static string PA_TITLE_INFO_20
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_20"); }
        }

        public static string PA_TITLE_INFO_21
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_21"); }
        }

        public static string PA_TITLE_INFO_22
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_22"); }
        }

        /// <summary>
        /// From suffix 23 the info run continues past the last PA_TITLE_n suffix of 22. Indices 23
        /// to 35 have info properties here while the title run above stops at 22.
        /// </summary>
        public static string PA_TITLE_INFO_23
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_23"); }
        }

        public static string PA_TITLE_INFO_24
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_24"); }
        }

        public static string PA_TITLE_INFO_25
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_25"); }
        }

        public static string PA_TITLE_INFO_26
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_26"); }
        }

        public static string PA_TITLE_INFO_27
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_27"); }
        }

        public static string PA_TITLE_INFO_28
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_28"); }
        }

        public static string PA_TITLE_INFO_29
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_29"); }
        }

        public static string PA_TITLE_INFO_30
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_30"); }
        }

        public static string PA_TITLE_INFO_31
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_31"); }
        }

        public static string PA_TITLE_INFO_32
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_32"); }
        }

        public static string PA_TITLE_INFO_33
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_33"); }
        }

        public static string PA_TITLE_INFO_34
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_34"); }
        }

        /// <summary>
        /// PA_TITLE_INFO_35 is the last info key. Its counterpart PA_TITLE_OBTAIN_35 appears below,
        /// and the obtain run goes one step further, to 36.
        /// </summary>
        public static string PA_TITLE_INFO_35
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_INFO_35"); }
        }

        /// <summary>
        /// PA_TITLE_OBTAIN_n runs without gaps from 0 to 36, thirty-seven keys. That is one more
        /// than the info run and fourteen more than the title run. Code that walks all three in
        /// step with one index, relying on these properties, only finds all three up to 22.
        /// </summary>
        public static string PA_TITLE_OBTAIN_0
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_0"); }
        }

        public static string PA_TITLE_OBTAIN_1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_1"); }
        }

        public static string PA_TITLE_OBTAIN_2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_2"); }
        }

        public static string PA_TITLE_OBTAIN_3
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_3"); }
        }

        public static string PA_TITLE_OBTAIN_4
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_4"); }
        }

        public static string PA_TITLE_OBTAIN_5
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_5"); }
        }

        public static string PA_TITLE_OBTAIN_6
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_6"); }
        }

        public static string PA_TITLE_OBTAIN_7
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_7"); }
        }

        public static string PA_TITLE_OBTAIN_8
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_8"); }
        }

        public static string PA_TITLE_OBTAIN_9
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_9"); }
        }

        public static string PA_TITLE_OBTAIN_10
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_10"); }
        }

        public static string PA_TITLE_OBTAIN_11
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_11"); }
        }

        public static string PA_TITLE_OBTAIN_12
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_12"); }
        }

        public static string PA_TITLE_OBTAIN_13
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_13"); }
        }

        public static string PA_TITLE_OBTAIN_14
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_14"); }
        }

        public static string PA_TITLE_OBTAIN_15
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_15"); }
        }

        public static string PA_TITLE_OBTAIN_16
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_16"); }
        }

        public static string PA_TITLE_OBTAIN_17
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_17"); }
        }

        /// <summary>
        /// The properties in this run differ only in the digits of their literals. A copy-and-paste
        /// edit that updates the name but not the literal would leave two properties reading the
        /// same entry.
        /// </summary>
        public static string PA_TITLE_OBTAIN_18
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_18"); }
        }

        public static string PA_TITLE_OBTAIN_19
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_19"); }
        }

        public static string PA_TITLE_OBTAIN_20
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_20"); }
        }

        public static string PA_TITLE_OBTAIN_21
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_21"); }
        }

        public static string PA_TITLE_OBTAIN_22
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_22"); }
        }

        public static string PA_TITLE_OBTAIN_23
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_23"); }
        }

        public static string PA_TITLE_OBTAIN_24
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_24"); }
        }

        public static string PA_TITLE_OBTAIN_25
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_25"); }
        }

        public static string PA_TITLE_OBTAIN_26
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_26"); }
        }

        public static string PA_TITLE_OBTAIN_27
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_27"); }
        }

        public static string PA_TITLE_OBTAIN_28
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_28"); }
        }

        public static string PA_TITLE_OBTAIN_29
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_29"); }
        }

        public static string PA_TITLE_OBTAIN_30
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_30"); }
        }

        public static string PA_TITLE_OBTAIN_31
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_31"); }
        }

        public static string PA_TITLE_OBTAIN_32
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_32"); }
        }

        public static string PA_TITLE_OBTAIN_33
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_33"); }
        }

        public static string PA_TITLE_OBTAIN_34
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_34"); }
        }

        public static string PA_TITLE_OBTAIN_35
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_35"); }
        }

        /// <summary>
        /// PA_TITLE_OBTAIN_36 is the only obtain suffix with no PA_TITLE_INFO_ partner above, since
        /// the info run ends at 35.
        /// </summary>
        public static string PA_TITLE_OBTAIN_36
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("PA_TITLE_OBTAIN_36"); }
        }

        /// <summary>
        /// The POP_ and SCM_ keys that follow are plain lookups like the rest. Whether a returned
        /// message expects parameters is decided by the stored text, not by these getters.
        /// </summary>
        public static string POP_BAN_NAME
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("POP_BAN_NAME"); }
        }

        public static string POP_CHANGE_NAME
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("POP_CHANGE_NAME"); }
        }

        public static string SCM_CHANGE_NAME_NO_RES
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("SCM_CHANGE_NAME_NO_RES"); }
        }

        /// <summary>
        /// SCM_CHANG_NAME_REPEAT is passed exactly as spelled, so the language entry is found only
        /// under that same spelling.
        /// </summary>
        public static string SCM_CHANG_NAME_REPEAT
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("SCM_CHANG_NAME_REPEAT"); }
        }

        /// <summary>
        /// The three SCM_CAN_NOT_SET_ keys differ only in their last word: AVATAR, FRAME and TITLE.
        /// Each getter is independent, so a caller choosing one by item kind makes that choice
        /// itself.
        /// </summary>
        public static string SCM_CAN_NOT_SET_AVATAR
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("SCM_CAN_NOT_SET_AVATAR"); }
        }

        public static string SCM_CAN_NOT_SET_FRAME
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("SCM_CAN_NOT_SET_FRAME"); }
        }

        public static string SCM_CAN_NOT_SET_TITLE
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("SCM_CAN_NOT_SET_TITLE"); }
        }

        /// <summary>
        /// The event war keys begin here with two prefix casings, EWar_ and Ewar_, as in
        /// EWar_SignUpTitle and Ewar_BtnSignUp. Each literal keeps its property's casing and no
        /// case folding happens before GetString, so the two prefixes can't be swapped in code.
        /// </summary>
        public static string EWar_SignUpTitle
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_SignUpTitle"); }
        }

        public static string Ewar_BtnSignUp
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Ewar_BtnSignUp"); }
        }

        public static string EWar_LblSignUpInfo
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_LblSignUpInfo"); }
        }

        public static string Ewar_LblSignupOk
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Ewar_LblSignupOk"); }
        }

        /// <summary>
        /// The IBT_ keys are grouped here. IBT_DEFEAT_2 has a numeric suffix with no other
        /// IBT_DEFEAT_ entry listed, and like every getter it looks up only its own literal.
        /// </summary>
        public static string IBT_DEFEAT_2
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IBT_DEFEAT_2"); }
        }

        public static string IBT_DataStatistics
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IBT_DataStatistics"); }
        }

        public static string IBT_WarEvent
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IBT_WarEvent"); }
        }

        public static string IBT_MyTeam
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IBT_MyTeam"); }
        }

        public static string IBT_OppoTeam
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("IBT_OppoTeam"); }
        }

        /// <summary>
        /// The Lbl_EWar_ keys sit next to Lbl_Ewar_GotStars below, whose prefix casing differs.
        /// Each literal matches its own property, so that difference is carried through to the
        /// lookup.
        /// </summary>
        public static string Lbl_EWar_Spoil
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Lbl_EWar_Spoil"); }
        }

        public static string Lbl_EWar_FreeDesc
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Lbl_EWar_FreeDesc"); }
        }

        public static string Lbl_EWar_GetExp
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Lbl_EWar_GetExp"); }
        }

        public static string Lbl_EWar_CaptureTownCenter
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Lbl_EWar_CaptureTownCenter"); }
        }

        public static string Lbl_EWar_GotWin
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Lbl_EWar_GotWin"); }
        }

        public static string Lbl_Ewar_GotStars
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Lbl_Ewar_GotStars"); }
        }

        public static string EWar_BtnActivityFlags
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_BtnActivityFlags"); }
        }

        public static string EWar_BtnActivityHistory
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_BtnActivityHistory"); }
        }

        public static string EWar_LblLoseHint
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_LblLoseHint"); }
        }

        public static string EWar_LblEmptyHint
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_LblEmptyHint"); }
        }

        /// <summary>
        /// EWar_LblIntroSignup, Ready, Battle and Free form a set of four whose endings echo the
        /// four EWar_State_ keys further down. They are still separate literals, so intro text and
        /// state text are looked up independently.
        /// </summary>
        public static string EWar_LblIntroTitle
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_LblIntroTitle"); }
        }

        public static string EWar_LblIntroSignup
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_LblIntroSignup"); }
        }

        public static string EWar_LblIntroReady
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_LblIntroReady"); }
        }

        public static string EWar_LblIntroBattle
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_LblIntroBattle"); }
        }

        public static string EWar_LblIntroFree
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_LblIntroFree"); }
        }

        /// <summary>
        /// EWar_LblDataDownloading returns text only. The getter starts no download and checks no
        /// progress, so showing or hiding this text is up to the caller.
        /// </summary>
        public static string EWar_LblDataDownloading
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_LblDataDownloading"); }
        }

        public static string EWar_LblTotalDestroyRate
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_LblTotalDestroyRate"); }
        }

        /// <summary>
        /// The Btn_ keys are read through the same manager. Being static and parameterless, they
        /// take no screen or context, so text that varies per screen needs a separate key.
        /// </summary>
        public static string Btn_Apply
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Btn_Apply"); }
        }

        public static string Btn_LaterComplete
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Btn_LaterComplete"); }
        }

        public static string Btn_RemoveAll
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Btn_RemoveAll"); }
        }

        public static string Btn_CloneHome
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Btn_CloneHome"); }
        }

        /// <summary>
        /// EWar_SaveMapHint sits among the button keys, but grouping has no effect. Each property
        /// is resolved solely by its own literal, whatever its position in the class.
        /// </summary>
        public static string EWar_SaveMapHint
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_SaveMapHint"); }
        }

        public static string Btn_ViewMap
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Btn_ViewMap"); }
        }

        public static string Btn_SendSoldier
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Btn_SendSoldier"); }
        }

        public static string Btn_View
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Btn_View"); }
        }

        public static string Btn_Attack
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Btn_Attack"); }
        }

        public static string EWar_EditMapGreen
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_EditMapGreen"); }
        }

        public static string EWar_EditMapRed
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_EditMapRed"); }
        }

        /// <summary>
        /// Names that start with a lowercase letter, such as lblCnt_DefenceSuccess and
        /// lblTitle_FirstName, are public properties like the rest. Their literals keep the leading
        /// lowercase letter.
        /// </summary>
        public static string lblCnt_DefenceSuccess
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("lblCnt_DefenceSuccess"); }
        }

        public static string lblTitle_FirstName
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("lblTitle_FirstName"); }
        }

        public static string lblTitle_SecondName
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("lblTitle_SecondName"); }
        }

        public static string UnionBest
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("UnionBest"); }
        }

        /// <summary>
        /// lbl_WinGet and DAILY_Accept_1 below follow different naming styles from their
        /// neighbours, but each depends on nothing except its own literal.
        /// </summary>
        public static string lbl_WinGet
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("lbl_WinGet"); }
        }

        public static string DAILY_Accept_1
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("DAILY_Accept_1"); }
        }

        public static string Btn_GoEnemyUnionMap
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Btn_GoEnemyUnionMap"); }
        }

        public static string Btn_GoMyUnionMap
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("Btn_GoMyUnionMap"); }
        }

        /// <summary>
        /// lbl_BattleNumName returns only the label text. Any battle number shown with it is added
        /// by the caller, since the getter has no parameter.
        /// </summary>
        public static string lbl_BattleNumName
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("lbl_BattleNumName"); }
        }

        /// <summary>
        /// The four EWar_State_ keys end in the lowercase words signup, ready, battle and free.
        /// Mapping a state value to one of these properties is left to callers, because the getters
        /// take no argument.
        /// </summary>
        public static string EWar_State_signup
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_State_signup"); }
        }

        public static string EWar_State_ready
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_State_ready"); }
        }

        public static string EWar_State_battle
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_State_battle"); }
        }

        public static string EWar_State_free
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("EWar_State_free"); }
        }

        /// <summary>
        /// lblTotalAttackNum is the last property. A key added after it uses the same one-line
        /// getter, with the literal set equal to the property name.
        /// </summary>
        public static string lblTotalAttackNum
        {
            get { return BaseConf<LangConfManager>.Instance.GetString("lblTotalAttackNum"); }
        }
    }
}
