/*
 * Declares one public static string per interface text inside the static class TR, so any code
 * reads a text as TR.NAME with no instance and no lookup call. No field has an initializer, so
 * every value starts as null and stays null until something assigns it; code that reads a text has
 * to run after the values are set. The fields are neither const nor readonly, which is what lets
 * them be assigned at run time and replaced as a whole when another language is chosen. Fields are
 * grouped only by name prefix, and declaration order carries no meaning. Related fields are tied
 * together by their suffixes, not by any array or table.
 */
namespace COCLocalization
{
    public static partial class TR
    {
        /// <summary>
        /// The AM_ACHIEVEMENT fields come in NAME/DES pairs for the numbers 1 to 20 and 23. No
        /// field exists for 21 or 22, so anything that maps an achievement number onto these names,
        /// or loops over a numeric range, has to skip those two. The pairs are listed in text-sort
        /// order, with 10 through 19 before 1, and that has no effect because static fields without
        /// initializers have no ordering dependence.
        /// </summary>
        public static string AM_ACHIEVEMENT10DES;
        public static string AM_ACHIEVEMENT10NAME;
        public static string AM_ACHIEVEMENT11DES;
        public static string AM_ACHIEVEMENT11NAME;
        public static string AM_ACHIEVEMENT12DES;
        public static string AM_ACHIEVEMENT12NAME;
        public static string AM_ACHIEVEMENT13DES;
        public static string AM_ACHIEVEMENT13NAME;
        public static string AM_ACHIEVEMENT14DES;
        public static string AM_ACHIEVEMENT14NAME;
        public static string AM_ACHIEVEMENT15DES;
        public static string AM_ACHIEVEMENT15NAME;
        public static string AM_ACHIEVEMENT16DES;
        public static string AM_ACHIEVEMENT16NAME;
        public static string AM_ACHIEVEMENT17DES;
        public static string AM_ACHIEVEMENT17NAME;
        public static string AM_ACHIEVEMENT18DES;
        public static string AM_ACHIEVEMENT18NAME;
        public static string AM_ACHIEVEMENT19DES;
        public static string AM_ACHIEVEMENT19NAME;
        /// <summary>
        /// A field that was never assigned reads as null. C# concatenation treats null as adding
        /// nothing, so a missing text appears blank rather than throwing. Calling a member such as
        /// Length or ToUpper on it does throw NullReferenceException.
        /// </summary>
        public static string AM_ACHIEVEMENT1DES;
        public static string AM_ACHIEVEMENT1NAME;
        public static string AM_ACHIEVEMENT20DES;
        public static string AM_ACHIEVEMENT20NAME;
        public static string AM_ACHIEVEMENT2DES;
        public static string AM_ACHIEVEMENT2NAME;
        public static string AM_ACHIEVEMENT3DES;
        public static string AM_ACHIEVEMENT3NAME;
        public static string AM_ACHIEVEMENT4DES;
        public static string AM_ACHIEVEMENT4NAME;
        public static string AM_ACHIEVEMENT5DES;
        public static string AM_ACHIEVEMENT5NAME;
        public static string AM_ACHIEVEMENT6DES;
        public static string AM_ACHIEVEMENT6NAME;
        public static string AM_ACHIEVEMENT7DES;
        public static string AM_ACHIEVEMENT7NAME;
        public static string AM_ACHIEVEMENT8DES;
        public static string AM_ACHIEVEMENT8NAME;
        public static string AM_ACHIEVEMENT9DES;
        public static string AM_ACHIEVEMENT9NAME;
        /// <summary>
        /// AM_COMPLETE and AM_RECOMMEND share the prefix but carry no number, so a numeric scan
        /// over AM_ACHIEVEMENT names never reaches them.
        /// </summary>
        public static string AM_COMPLETE;
        public static string AM_RECOMMEND;
        /// <summary>
        /// This is the only numbered pair above 20, and it is declared with NAME before DES. Both
        /// fields must be filled on their own, since nothing here links them to the pairs above.
        /// </summary>
        public static string AM_ACHIEVEMENT23NAME;
        public static string AM_ACHIEVEMENT23DES;
        /// <summary>
        /// ANNOUNCE_TEXT01 to 04 are four independent fields rather than an array, so no index can
        /// reach them. Adding a fifth means a new declaration and a new assignment wherever these
        /// values are filled.
        /// </summary>
        public static string ANNOUNCE_TEXT01;
        public static string ANNOUNCE_TEXT02;
        public static string ANNOUNCE_TEXT03;
        public static string ANNOUNCE_TEXT04;
        /// <summary>
        /// Because these are static fields and not const, every reader fetches the current value at
        /// run time. A const would be copied into each reader when it is built and could not change
        /// when the language changes. BN_ suffixes do not line up with INTRO_BID_ suffixes:
        /// BN_FIREBOMB pairs by meaning with nothing named INTRO_BID_FIREBOMB, and
        /// INTRO_BID_FireBombard exists instead. So no rule derives one name from the other by
        /// suffix alone.
        /// </summary>
        public static string BN_ARCHERTOWER;
        public static string BN_BARN;
        public static string BN_BARRACK;
        public static string BN_EMPIRECASTLE;
        public static string BN_FARM;
        public static string BN_GOLDMINE;
        public static string BN_GOLDSTORAGE;
        public static string BN_HUT;
        public static string BN_LABORATORY;
        public static string BN_MILLITARYCAMP;
        public static string BN_TOWNCENTER;
        public static string BN_WALL;
        public static string BN_FIREBOMB;
        public static string BN_BALLISTA;
        public static string BN_JUPITERSTATUE;
        public static string BN_VULCANSTATUE;
        public static string BN_ANTIAIRTOWER;
        /// <summary>
        /// From here the BN_ names switch from upper case to mixed case. C# names are
        /// case-sensitive, so every reference must use the exact casing declared.
        /// </summary>
        public static string BN_CopperMineSmall;
        public static string BN_CopperMineBig;
        public static string BN_SilverMineSmall;
        public static string BN_SilverMineBig;
        public static string BN_GoldMineSmall;
        public static string BN_GoldMineBig;
        public static string BN_Bush1;
        public static string BN_Bush2;
        public static string BN_AppleTree;
        public static string BN_OrangeTree;
        public static string BN_PeachTree;
        public static string BN_GoldAppleTree;
        /// <summary>
        /// BN_ARCH and BN_Arch, declared further down, are two different fields because C# is
        /// case-sensitive. Assigning one leaves the other untouched, possibly still null, and each
        /// reader gets whichever one it names.
        /// </summary>
        public static string BN_COLUMN;
        public static string BN_ARCH;
        public static string BN_SCULPTURE;
        public static string BN_FOUNTAIN;
        public static string BN_FLAG;
        /// <summary>
        /// BN_LETTER_A through BN_LETTER_Z are 26 separate fields, one for each letter A to Z with
        /// none missing. No char or index selects one of them, so code that starts from a letter
        /// needs its own hand-written mapping to the field.
        /// </summary>
        public static string BN_LETTER_A;
        public static string BN_LETTER_B;
        public static string BN_LETTER_C;
        public static string BN_LETTER_D;
        public static string BN_LETTER_E;
        public static string BN_LETTER_F;
        public static string BN_LETTER_G;
        public static string BN_LETTER_H;
        public static string BN_LETTER_I;
        public static string BN_LETTER_J;
        public static string BN_LETTER_K;
        public static string BN_LETTER_L;
        public static string BN_LETTER_M;
        public static string BN_LETTER_N;
        public static string BN_LETTER_O;
        public static string BN_LETTER_P;
        public static string BN_LETTER_Q;
        public static string BN_LETTER_R;
        public static string BN_LETTER_S;
        public static string BN_LETTER_T;
        public static string BN_LETTER_U;
        public static string BN_LETTER_V;
        public static string BN_LETTER_W;
        public static string BN_LETTER_X;
        public static string BN_LETTER_Y;
        public static string BN_LETTER_Z;
        public static string BN_NATIONALDAY;
        /// <summary>
        /// BN_Trapper and BN_TrapperTime are declared apart from each other. The other Time fields
        /// sit just after their base fields, but placement makes no difference to how they are
        /// read.
        /// </summary>
        public static string BN_Trapper;
        public static string BN_Bomb;
        public static string BN_BigBomb;
        public static string BN_SHRINE;
        public static string BN_GoldenBomb;
        /// <summary>
        /// BN_Bomb, BN_BigBomb, BN_GoldenBomb, BN_FireWorkBomb, BN_GFireWorkBomb and BN_Trapper
        /// each have a twin with Time appended directly, for example BN_BombTime. The INTRO_TID_
        /// twins append _Time with an underscore, as in INTRO_TID_Bomb_Time, so matching names
        /// across the two groups must allow for the underscore.
        /// </summary>
        public static string BN_BombTime;
        public static string BN_BigBombTime;
        public static string BN_GoldenBombTime;
        public static string BN_FireWorkBomb;
        public static string BN_FireWorkBombTime;
        public static string BN_GFireWorkBomb;
        public static string BN_GFireWorkBombTime;
        public static string BN_TrapperTime;
        public static string BN_Smithy;
        public static string BN_RallyPoint;
        public static string BN_CITYUNION;
        public static string BN_Vault;
        /// <summary>
        /// This is the mixed-case twin of BN_ARCH declared above. The two are separate storage, and
        /// filling one does not fill the other.
        /// </summary>
        public static string BN_Arch;
        public static string BN_Alchemy;
        public static string BN_VipShip;
        public static string BN_DarkOil;
        public static string BN_IronStorage;
        public static string BN_HellTower;
        /// <summary>
        /// The counterpart INTRO_BID_GuardianEagle is spelled differently, so a text search for one
        /// of the two names will not find the other.
        /// </summary>
        public static string BN_GuaridianEagle;
        /// <summary>
        /// There are two title fields, attack hints Atk01 to Atk06 and defence hints Def01 to
        /// Def04, declared out of numeric order. The two lists differ in length, so code that walks
        /// both with a shared count would go past the Def fields after 04.
        /// </summary>
        public static string BattleHints_AtkTitle;
        public static string BattleHints_DefTitle;
        public static string BattleHints_Atk01;
        public static string BattleHints_Def04;
        public static string BattleHints_Def02;
        public static string BattleHints_Def01;
        public static string BattleHints_Def03;
        public static string BattleHints_Atk03;
        public static string BattleHints_Atk02;
        public static string BattleHints_Atk04;
        public static string BattleHints_Atk05;
        public static string BattleHints_Atk06;
        /// <summary>
        /// The four CT_ fields have no numbering and no link to each other beyond the prefix.
        /// </summary>
        public static string CT_DONATE;
        public static string CT_NEEDTROOPSINFO;
        public static string CT_RIGHTNOW;
        public static string CT_THANKSDONATE;
        /// <summary>
        /// The seven DAILY_ fields are independent values. DAILY_Days and IET_Days are different
        /// fields and are assigned separately.
        /// </summary>
        public static string DAILY_DailyGift;
        public static string DAILY_Accept;
        public static string DAILY_Days;
        public static string DAILY_Received;
        public static string DAILY_WillAccept;
        public static string DAILY_AchieveHint;
        public static string DAILY_LblAchieve;
        /// <summary>
        /// DC_YES, DC_NO, DC_OK and DC_CANCEL are four separate button texts. The pairs YES/NO and
        /// OK/CANCEL share no storage, so each must be assigned.
        /// </summary>
        public static string DC_CANCEL;
        public static string DC_INPUTNAME;
        public static string DC_NO;
        public static string DC_OK;
        public static string DC_TITLE;
        public static string DC_YES;
        public static string DC_Message;
        public static string DC_Prompt;
        /// <summary>
        /// DT_AREA and DT_SINGLE are the only two DT_ fields, so anything choosing a DT_ text has
        /// exactly these two cases.
        /// </summary>
        public static string DT_AREA;
        public static string DT_SINGLE;
        /// <summary>
        /// ECN_EC01 to ECN_EC12 are twelve fields numbered with two zero-padded digits. The number
        /// 7, for instance, appears as ECN_EC07, never ECN_EC7.
        /// </summary>
        public static string ECN_EC01;
        public static string ECN_EC02;
        public static string ECN_EC03;
        public static string ECN_EC04;
        public static string ECN_EC05;
        public static string ECN_EC06;
        public static string ECN_EC07;
        public static string ECN_EC08;
        public static string ECN_EC09;
        public static string ECN_EC10;
        public static string ECN_EC11;
        public static string ECN_EC12;
        /// <summary>
        /// The EWAR_ fields form one flat set of 26 with no numbering. EWAR_NONE is an ordinary
        /// string field like the rest, not an enum value.
        /// </summary>
        public static string EWAR_NAME;
        public static string EWAR_CHOOSE_TIP;
        public static string EWAR_FAIL_LOSS;
        public static string EWAR_INFO;
        public static string EWAR_RANK;
        public static string EWAR_CAN_CHALLENGE;
        public static string EWAR_CAN_ROB;
        public static string EWAR_START_WAR;
        public static string EWAR_PLAYER_RANK;
        public static string EWAR_PLAYER_NAME;
        public static string EWAR_PLAYER_DAY;
        public static string EWAR_PLAYER_TODAY;
        public static string EWAR_PLAYER_STAR;
        public static string EWAR_REMAIN_TIME;
        public static string EWAR_COUNTDOWN_TIME;
        public static string EWAR_TIP_LABEL;
        public static string EWAR_TIP_SIMPLE;
        public static string EWAR_TIP_BTN_BRIEF;
        public static string EWAR_BTN_ATTACK;
        /// <summary>
        /// The five EWAR_BC_ fields form a sub-prefix within EWAR_, and the sub-prefix has no
        /// effect on how they are declared or read.
        /// </summary>
        public static string EWAR_BC_NO_EMPIRE;
        public static string EWAR_BC_STARTWAR_TIP;
        public static string EWAR_BC_SHIELD_CD;
        public static string EWAR_BC_WARN_NO_EMPIRE;
        public static string EWAR_BC_WARN_BE_CAESER;
        public static string EWAR_NONE;
        public static string EWAR_DC_BUY_ATTACK_CHANCE;
        /// <summary>
        /// FED_QUESTION01 to 05 are joined by FED_QUESTION with no number, which is a separate
        /// sixth field and not an alias for any of the numbered ones.
        /// </summary>
        public static string FED_QUESTION01;
        public static string FED_QUESTION02;
        public static string FED_QUESTION03;
        public static string FED_QUESTION04;
        public static string FED_QUESTION05;
        public static string FED_FEEDLIST;
        public static string FED_RESULT;
        public static string FED_QUESTION;
        /// <summary>
        /// FLT_OK, DC_OK and PM_OK are three independent fields, and changing one never changes the
        /// others.
        /// </summary>
        public static string FLT_BATTLELOG;
        public static string FLT_ENEMYRAID;
        public static string FLT_INFO;
        public static string FLT_OK;
        public static string FLT_Totle;
        public static string FLT_ANNOUNCE;
        public static string FLT_TEMPLE;
        /// <summary>
        /// FLT_SERVERNORMAL, FLT_SERVERBUSY and FLT_SERVERCROWD are three distinct fields. Anything
        /// showing a server state by one of these names has three texts to choose from and no
        /// fallback field.
        /// </summary>
        public static string FLT_SELECTSERVER;
        public static string FLT_CURSERVER;
        public static string FLT_ENTERSERVERLIST;
        public static string FLT_SERVER;
        public static string FLT_SERVERNORMAL;
        public static string FLT_SERVERBUSY;
        public static string FLT_SERVERCROWD;
        public static string FLT_LOGOUT;
        public static string FLT_SenateTitle;
        public static string FLT_CaesarTitle;
        public static string FLT_NoCaesar;
        public static string FLT_Welcome;
        /// <summary>
        /// The five agreement-related FLT_ fields, from Agreement to BtnProtocol, are grouped only
        /// by placement. Nothing links them.
        /// </summary>
        public static string FLT_Agreement;
        public static string FLT_AcceptAgreement;
        public static string FLT_AgreementWarning;
        public static string FLT_Confirm;
        public static string FLT_Rejest;
        public static string FLT_BtnProtocol;
        /// <summary>
        /// FT_ has four fields: ANY, DEFENSE, RESOURCE and WALL.
        /// </summary>
        public static string FT_ANY;
        public static string FT_DEFENSE;
        public static string FT_RESOURCE;
        public static string FT_WALL;
        /// <summary>
        /// HELP_TITLE01 to 12 and HELP_INOF01 to 12 are declared in scrambled order, twelve of
        /// each. Titles and INOF fields pair only by their shared two-digit number, so HELP_TITLE07
        /// and HELP_INOF07 share 07 wherever each appears in the list.
        /// </summary>
        public static string HELP_TITLE04;
        public static string HELP_INOF04;
        public static string HELP_TITLE03;
        public static string HELP_TITLE11;
        public static string HELP_INOF05;
        public static string HELP_TITLE10;
        public static string HELP_TITLE09;
        public static string HELP_TITLE12;
        public static string HELP_TITLE06;
        public static string HELP_TITLE07;
        public static string HELP_TITLE01;
        public static string HELP_TITLE08;
        public static string HELP_INOF08;
        public static string HELP_TITLE02;
        public static string HELP_INOF10;
        public static string HELP_INOF12;
        public static string HELP_INOF03;
        public static string HELP_TITLE05;
        public static string HELP_INOF11;
        public static string HELP_INOF09;
        public static string HELP_INOF06;
        public static string HELP_INOF07;
        public static string HELP_INOF02;
        public static string HELP_INOF01;
        /// <summary>
        /// HM_ mixes upper-case fields with mixed-case and lower-case ones. The exact declared
        /// casing is the only valid way to refer to each.
        /// </summary>
        public static string HM_REBUILDGUILDTIP;
        public static string HM_JOINGUILDTIP;
        public static string HM_TITLE;
        public static string HM_MAIN_COUNT;
        public static string HM_MAIN_EXPLAIN;
        public static string HM_MAIN_EXPLAIN1;
        public static string HM_MAIN_EXPLAIN2;
        public static string HM_MAIN_EXPLAIN3;
        public static string HM_MAIN_EXPLAIN4;
        public static string HM_MAIN_EXPLAIN_TIME;
        public static string HM_MAIN_RECOVER_NOW;
        public static string HM_SUB_AVATAR;
        public static string HM_SUB_PROPERTY;
        public static string HM_SUB_BAG;
        public static string HM_SUB_SKILL;
        /// <summary>
        /// HM_Centurion, HM_Anthony and HM_Athena use the same three suffixes as IN_HERO_ and
        /// INTRO_HERO_, so these three groups match each other suffix for suffix.
        /// </summary>
        public static string HM_Centurion;
        public static string HM_Anthony;
        public static string HM_Athena;
        public static string HM_LEVELLIMIT;
        public static string HM_ALREADY_IN;
        public static string HM_GEM_RECOVER_HP;
        /// <summary>
        /// HM_Whirlwind, HM_Aurora and HM_SupportCall each have a twin ending in Desc. HM_FootCall
        /// and HM_FootCallDesc, declared a few fields later, follow the same pattern.
        /// </summary>
        public static string HM_Whirlwind;
        public static string HM_Aurora;
        public static string HM_SupportCall;
        public static string HM_WhirlwindDesc;
        public static string HM_AuroraDesc;
        public static string HM_SupportCallDesc;
        /// <summary>
        /// HM_DAY, HM_HOUR, HM_MINUTE and HM_SECOND are four separate unit texts, with no field for
        /// combined forms. Each one used must have been assigned.
        /// </summary>
        public static string HM_DAY;
        public static string HM_HOUR;
        public static string HM_MINUTE;
        public static string HM_SECOND;
        public static string HM_FootCall;
        public static string HM_FootCallDesc;
        /// <summary>
        /// The five fields from HM_huoshen to HM_shenwang have lower-case suffixes, and they are
        /// referenced with that exact spelling.
        /// </summary>
        public static string HM_huoshen;
        public static string HM_zhanshen;
        public static string HM_aishen;
        public static string HM_zhihuishen;
        public static string HM_shenwang;
        /// <summary>
        /// IBI_HP, ITT_HP, ITEM_HP and ITEM_Lbl_HP are four distinct fields. The same holds for the
        /// other IBI_ names that recur under other prefixes, such as IBI_LEVEL and ITT_LEVEL.
        /// </summary>
        public static string IBI_Capacity;
        public static string IBI_DAMAGE;
        public static string IBI_HP;
        public static string IBI_LEVEL;
        public static string IBI_ProducationRate;
        public static string IBI_RESEARCH;
        public static string IBI_StorageCapacity;
        public static string IBI_TOTALTROOPSPACE;
        public static string IBI_UPGRADETIME;
        public static string IBI_EFFECTLASTTIME;
        public static string IBI_PERHOUR;
        public static string IBI_DAMAGETYPE;
        public static string IBI_RANGE;
        public static string IBI_TARGETS;
        /// <summary>
        /// IBI_RANGEUNIT is separate from IBI_RANGE, and neither contains the other.
        /// </summary>
        public static string IBI_RANGEUNIT;
        public static string IBI_FAVORITETARGET;
        /// <summary>
        /// The four IBI_EXT_ fields are a sub-prefix. Their suffixes, such as EMPIRECASTLE and
        /// MILITARYCAMP, are not spelled the same way as the BN_ suffixes (BN_MILLITARYCAMP), so no
        /// shared suffix rule holds.
        /// </summary>
        public static string IBI_EXT_EMPIRECASTLE;
        public static string IBI_EXT_MILITARYCAMP;
        public static string IBI_EXT_UPG_BARRACK;
        public static string IBI_EXT_UPG_TOWNCENTER;
        public static string IBI_UPGRADETITLE;
        public static string IBI_NEWUNLOCKBUILDING;
        public static string IBI_COMMON_MESSAGE;
        public static string IBI_EMPIRE_MESSAGE;
        public static string IBI_COLORFUL_MESSAGE;
        public static string IBI_DYNAMIC_MESSAGE;
        public static string IBI_WarPoints;
        public static string IBI_DailyReward;
        public static string IBI_HeroHpBonus;
        public static string IBI_NeedTownLevelUnlock;
        public static string IBI_MagicSpace;
        public static string IBI_ReloadCost;
        /// <summary>
        /// IBI_SingleAttackDetail, IBI_SingleAttackDetailModify, IBI_MutilAttackDetail and
        /// IBI_MultiDamageType are four separate fields whose stems are spelled as they stand.
        /// References must match each spelling exactly.
        /// </summary>
        public static string IBI_AttackDetail;
        public static string IBI_SingleAttackDetail;
        public static string IBI_MutilAttackDetail;
        public static string IBI_MultiDamageType;
        public static string IBI_UpgradeHeroInfo;
        public static string IBI_MaxHeroInfo;
        public static string IBI_SingleAttackDetailModify;
        /// <summary>
        /// The three IBI_Recruit fields are independent, and nothing here ties them to IET_RECRUIT_
        /// or IET_Tab_RecruitChannel.
        /// </summary>
        public static string IBI_RecruitAchievement;
        public static string IBI_RecruitLevel;
        public static string IBI_RecruitJob;
        /// <summary>
        /// IBI_AskState_ has four fields: Active, Relax, Strong and Powerful. A state text chosen
        /// by these names has exactly these four cases.
        /// </summary>
        public static string IBI_AskPlayerState;
        public static string IBI_AskGuildState;
        public static string IBI_AskState_Active;
        public static string IBI_AskState_Relax;
        public static string IBI_AskState_Strong;
        public static string IBI_AskState_Powerful;
        /// <summary>
        /// IBT_VICTORY and IBT_DEFEAT are different fields from IRT_VICTORY and IRT_DEFEAT, and
        /// each pair is filled on its own.
        /// </summary>
        public static string IBT_ATTACK;
        public static string IBT_BATTLEENDSIN;
        public static string IBT_BATTLESTARTSIN;
        public static string IBT_DEFEAT;
        public static string IBT_ENDBATTLE;
        public static string IBT_ENDBATTLE_DC_MESSAGE;
        public static string IBT_ENDBATTLE_DC_TITLE;
        public static string IBT_FIND;
        public static string IBT_FINDCOST;
        public static string IBT_FINDNEXT;
        public static string IBT_LUCKYFIND;
        public static string IBT_MULTIPLAYER;
        public static string IBT_WORLDWAR;
        public static string IBT_OVERALLDAMAGE;
        public static string IBT_SINGLEPLAYER;
        public static string IBT_VICTORY;
        public static string IBT_YOURHONOUR;
        public static string IBT_WORLDHONOUR;
        public static string IBT_STARTOTAL;
        /// <summary>
        /// IBT_ATTACKCHANCES, IBT_SINGLEINFO and the two PURCHASEENERGY fields have no numbering.
        /// IBT_NEXT is unrelated to ITEM_Next and is stored separately.
        /// </summary>
        public static string IBT_ATTACKCHANCES;
        public static string IBT_SINGLEINFO;
        public static string IBT_PURCHASEENERGYTIP;
        public static string IBT_PURCHASEENERGYFAIL;
        public static string IBT_NEXT;
        /// <summary>
        /// IET_ is the largest prefix. Its fields run alphabetically as far as IET_VISIT, after
        /// which later fields follow in no order. A reference to a string static field is assigned
        /// as one step, so a reader on another thread sees either the old or the new string, never
        /// a partial value.
        /// </summary>
        public static string IET_ACCEPT;
        public static string IET_ACHIEVEMENTTIP;
        public static string IET_BATTLELOGTIP;
        public static string IET_BATTLETIMEAGO;
        public static string IET_BLOCKED_MESSAGE;
        public static string IET_BROWSE;
        public static string IET_BUY_BUGLES;
        public static string IET_CHANGE_COLOR;
        public static string IET_CLAIMREWARD;
        public static string IET_CREATEEMPIRE;
        public static string IET_DEFENSERESULTDEFEAT;
        public static string IET_DEFENSERESULTWIN;
        public static string IET_DEMOTE;
        public static string IET_DISMISS_MSG;
        /// <summary>
        /// IET_DLG_LEVELUP, IET_LEVELUP and MSG_LEVELUP are three separate fields, and so are the
        /// IET_DLG_LEVELUP variants that follow.
        /// </summary>
        public static string IET_DLG_LEVELUP;
        public static string IET_DLG_LEVELUPFAILED;
        public static string IET_DLG_LEVELUPSUCCESSTEXT1;
        public static string IET_DLG_LEVELUPSUCCESSTEXT2;
        public static string IET_DLG_LEVELUPSUCCESSTITLE;
        public static string IET_DLG_MEMBERINFO;
        public static string IET_EDIT;
        public static string IET_EDIT_BANNER;
        public static string IET_EDIT_DESCRIPTION;
        public static string IET_EDIT_DISMISS;
        public static string IET_EDIT_LEVEL;
        public static string IET_EDIT_MEMBER;
        public static string IET_EDIT_NAME;
        public static string IET_EDIT_REQUIREMENT;
        public static string IET_EDIT_SAVE;
        public static string IET_EDIT_SELECTBANNER;
        public static string IET_EDIT_STAR;
        /// <summary>
        /// There are twelve IET_EMPIRECHALL_ fields here, and IET_EMPIRECHALL_DONATE_FULL is
        /// declared much later. A complete set of these texts includes that later one.
        /// </summary>
        public static string IET_EMPIRECHALL_CHALL;
        public static string IET_EMPIRECHALL_COUNT;
        public static string IET_EMPIRECHALL_DONATE;
        public static string IET_EMPIRECHALL_DONATEFAIL;
        public static string IET_EMPIRECHALL_DONATEOK;
        public static string IET_EMPIRECHALL_DONATEREP;
        public static string IET_EMPIRECHALL_JOBERR;
        /// <summary>
        /// The mixed-case suffix is part of the field name and has to be used exactly as declared.
        /// </summary>
        public static string IET_EMPIRECHALL_Juanxiantishi;
        public static string IET_EMPIRECHALL_MAPNAME;
        public static string IET_EMPIRECHALL_NOCOUNT;
        public static string IET_EMPIRECHALL_STARS;
        public static string IET_EMPIRECHALL_TIP;
        public static string IET_GOTREWARD;
        public static string IET_INBOXTIP;
        public static string IET_INVITE;
        public static string IET_INVITEMESSAGE;
        /// <summary>
        /// IET_JOB_ has six fields: CAESAR, ELDER, MEMBER and PRAETOR here, plus GODDESS and KNIGHT
        /// declared further down. Any full list of these texts needs both places.
        /// </summary>
        public static string IET_JOB_CAESAR;
        public static string IET_JOB_ELDER;
        public static string IET_JOB_MEMBER;
        public static string IET_JOB_PRAETOR;
        public static string IET_JOIN;
        public static string IET_KICK;
        public static string IET_LEAVE;
        public static string IET_LEAVE_MSG;
        public static string IET_LEFT_MESSAGE;
        public static string IET_LEVELLIMIT;
        public static string IET_LEVELUP;
        public static string IET_MEMBERS;
        public static string IET_NOBATTLELOG;
        public static string IET_NOMAIL;
        public static string IET_PRE_LV;
        public static string IET_PRE_VIP;
        public static string IET_PROMOTE;
        public static string IET_REJECT;
        public static string IET_REPLAY;
        public static string IET_REPLAY_AGAIN;
        public static string IET_REPLAY_END;
        /// <summary>
        /// IET_REQ_ covers ANYONE, CLOSED, INVITE, four EP fields whose numbers are part of their
        /// names, and IET_REQ_EP_Val declared later. A number not among those four has no field of
        /// its own.
        /// </summary>
        public static string IET_REQ_ANYONE;
        public static string IET_REQ_CLOSED;
        public static string IET_REQ_EP1000;
        public static string IET_REQ_EP1500;
        public static string IET_REQ_EP2000;
        public static string IET_REQ_EP3000;
        public static string IET_REQ_INVITE;
        public static string IET_REVENGE;
        public static string IET_REWARD;
        public static string IET_SEARCH;
        public static string IET_SEARCH_NAME;
        public static string IET_SYSTEMINFO;
        /// <summary>
        /// The twelve IET_TAB_ fields are upper case. The later IET_Tab_ fields are mixed case and
        /// are different names, so a search by one casing misses the other set.
        /// </summary>
        public static string IET_TAB_ACHIEVEMENT;
        public static string IET_TAB_BATTLELOG;
        public static string IET_TAB_CREATEEMPIRE;
        public static string IET_TAB_DAILYTASK;
        public static string IET_TAB_EMPIRECHALLENGE;
        public static string IET_TAB_INBOX;
        public static string IET_TAB_INVITEPLAYER;
        public static string IET_TAB_JOINEMPIRE;
        public static string IET_TAB_MYEMPIRE;
        public static string IET_TAB_SEARCHEMPIRES;
        public static string IET_TAB_TOPEMPIRES;
        public static string IET_TAB_TOPPLAYERS;
        public static string IET_TIP;
        public static string IET_TROOPS_DONATE;
        public static string IET_VIEW;
        public static string IET_VISIT;
        /// <summary>
        /// From here the IET_ fields stop following alphabetical order. A new field can be added
        /// anywhere, since declaration position has no effect.
        /// </summary>
        public static string IET_DLG_LEVELUP_NEEDSTAR;
        public static string IET_TEXT_DEFDESC;
        public static string IET_CONFIRM_KICK;
        public static string IET_JOB_GODDESS;
        public static string IET_JOB_KNIGHT;
        public static string IET_AWARD_BTN_TEXT;
        public static string IET_AWARD_RANK;
        public static string IET_AWARD_TOP_TIP;
        public static string IET_AWARD_DIAMOND_AWARD;
        public static string IET_REQ_EP_Val;
        /// <summary>
        /// IET_Tab_TopCaesars starts the mixed-case Tab set, which continues with three channel
        /// fields and later IET_Tab_RecruitChannel.
        /// </summary>
        public static string IET_Tab_TopCaesars;
        public static string IET_SHIELD;
        public static string IET_CONFIRM;
        public static string IET_Tab_EmpireChannel;
        public static string IET_Tab_GlobalChannel;
        public static string IET_Tab_TempChannel;
        public static string IET_INFO_BLOCK;
        public static string IET_INFO_PROHIBIT;
        public static string IET_INFO_SENT_INVITATION;
        /// <summary>
        /// IET_WORLD_INVITE_, IET_WORLD_ASK_, IET_PROVOKE_PERSON_ and IET_PROVOKE_GUILD_ are
        /// numbered from 1 without zero padding, unlike ECN_EC01. So the first is _1 and there is
        /// no _0.
        /// </summary>
        public static string IET_WORLD_INVITE_1;
        public static string IET_WORLD_INVITE_2;
        public static string IET_WORLD_ASK_1;
        public static string IET_WORLD_ASK_2;
        public static string IET_PROVOKE_PERSON_1;
        public static string IET_PROVOKE_PERSON_2;
        public static string IET_PROVOKE_PERSON_3;
        public static string IET_PROVOKE_GUILD_1;
        public static string IET_PROVOKE_GUILD_2;
        public static string IET_PROVOKE_GUILD_3;
        /// <summary>
        /// IET_BUY_HORN and IET_BUY_BUGLES are distinct fields, and so is PMT_BUY_BUGLES. Assigning
        /// one never fills the others.
        /// </summary>
        public static string IET_BUY_HORN;
        public static string IET_ASK_HORN;
        public static string IET_INVITE_HORN;
        public static string IET_PROVOKE_PALYER;
        public static string IET_PROVOKE;
        public static string IET_INFO_PROVOKE_PERSON;
        public static string IET_INFO_HORN_NUMBER;
        public static string IET_CLOSE;
        public static string IET_BUY;
        public static string IET_LEAVE_EMPIRE;
        public static string IET_TAB_TOPWORLD;
        public static string IET_EMPIRECHALL_DONATE_FULL;
        /// <summary>
        /// The login and registration fields, from IET_PLAYER_LOGIN to IET_EMAIL_DIFFERENT, are
        /// separate from the ITEM_EMail and ITEM_BtnEnroll fields. Each set is filled
        /// independently.
        /// </summary>
        public static string IET_PLAYER_LOGIN;
        public static string IET_PLAYER_REGISTER;
        public static string IET_REGISTER;
        public static string IET_LOGIN;
        public static string IET_ACCOUNT;
        public static string IET_PASS_WORD;
        public static string IET_CONFIRM_PASS_WORD;
        public static string IET_ACCOUNT_ERROR;
        public static string IET_PASS_WORD_EMPTY;
        public static string IET_PASS_WORD_DIFFERENT;
        public static string IET_REGISTER_FAILD;
        public static string IET_REGISTER_SUCCESS;
        public static string IET_LOGIN_FAILD;
        public static string IET_BANDING_EMAIL;
        public static string IET_EMAIL;
        public static string IET_CONFIRM_EMAIL;
        public static string IET_EMAIL_ERROR;
        public static string IET_EMAIL_DIFFERENT;
        public static string IET_BtnPlayerAwards;
        public static string IET_BtnPlayerRule;
        public static string IET_PlayerAwardsInfo;
        public static string IET_PlayerRuleInfo;
        public static string IET_LackOfStar;
        public static string IET_LackOfRes;
        public static string IET_GoToFight;
        public static string IET_DLG_LEVELUP_BYRES;
        public static string IET_Upgrade_Empire_Need;
        public static string IET_Star;
        public static string IET_DevoteAchievement;
        public static string IET_EmpireHonerRule;
        public static string IET_EmpireHonerRuleDes;
        /// <summary>
        /// IET_AvtivityDes has no 1 in its name, and its follow-on is IET_AvtivityDes2. Both names
        /// keep the spelling declared here.
        /// </summary>
        public static string IET_AvtivityDes;
        public static string IET_Days;
        public static string IET_AvtivityDes2;
        public static string IET_Refresh;
        public static string IET_Tab_RecruitChannel;
        public static string IET_SEND;
        /// <summary>
        /// IET_RECRUIT_INVITE and PART1 to PART3 are four separate fields. If they are joined with
        /// the + operator, a part that was never assigned adds nothing and raises no error.
        /// </summary>
        public static string IET_RECRUIT_INVITE;
        public static string IET_RECRUIT_INVITE_PART1;
        public static string IET_RECRUIT_INVITE_PART2;
        public static string IET_RECRUIT_INVITE_PART3;
        public static string IET_Leave_Prompt;
        public static string IET_RECRUIT_ASK;
        public static string IET_IMPEACH;
        /// <summary>
        /// IN_IID_SHIELD_ has DAY, 2DAY and WEEK here and 4Hours declared further down.
        /// INTRO_IID_SHIELD_ has the same four suffixes, so each shield name has an INTRO_ twin.
        /// </summary>
        public static string IN_IID_SHIELD_DAY;
        public static string IN_IID_SHIELD_2DAY;
        public static string IN_IID_SHIELD_WEEK;
        /// <summary>
        /// There are ten IN_IID_DIAMOND_ fields, nine here plus WEEKLY later, and none of them has
        /// an INTRO_ twin. Code pairing IN_ names with INTRO_ names cannot assume every IN_ field
        /// has one.
        /// </summary>
        public static string IN_IID_DIAMOND_FIRST;
        public static string IN_IID_DIAMOND_MONTH;
        public static string IN_IID_DIAMOND_LIMIT;
        public static string IN_IID_DIAMOND_LITTLE;
        public static string IN_IID_DIAMOND_SEVERAL;
        public static string IN_IID_DIAMOND_SMALLBAG;
        public static string IN_IID_DIAMOND_LARGEBAG;
        public static string IN_IID_DIAMOND_SMALLCHEST;
        public static string IN_IID_DIAMOND_LARGECHEST;
        /// <summary>
        /// Gold, food and, further down, iron each have LITTLE, SOME and MANY fields, giving the
        /// same three suffixes for every resource.
        /// </summary>
        public static string IN_IID_GOLD_LITTLE;
        public static string IN_IID_GOLD_SOME;
        public static string IN_IID_GOLD_MANY;
        public static string IN_IID_FOOD_LITTLE;
        public static string IN_IID_FOOD_SOME;
        public static string IN_IID_FOOD_MANY;
        /// <summary>
        /// The IN_ITEM_ and INTRO_ITEM_ fields share their suffixes one for one. The exception is
        /// INTRO_ITEM_VIP_HERO_HEAL, which has no IN_ITEM_ twin.
        /// </summary>
        public static string IN_ITEM_Rare;
        public static string IN_ITEM_RareBale;
        public static string IN_ITEM_Epic;
        public static string IN_ITEM_EpicBale;
        public static string IN_ITEM_Bread;
        public static string IN_ITEM_BreadBale;
        /// <summary>
        /// IN_IN_ repeats the prefix. These three fields are named exactly so and have no INTRO_
        /// twins.
        /// </summary>
        public static string IN_IN_TreasureFavorableFirst;
        public static string IN_IN_TreasureFavorableNext;
        public static string IN_IN_TreasureDaily;
        public static string IN_ITEM_ALTHORY;
        public static string IN_ITEM_ENERGY;
        public static string IN_ITEM_RESSHIED;
        public static string IN_ITEM_NOVSHIED;
        /// <summary>
        /// HORN1 to HORN4 are numbered without padding or underscore, while Bread_01 uses both, so
        /// each series follows its own pattern.
        /// </summary>
        public static string IN_ITEM_HORN1;
        public static string IN_ITEM_HORN2;
        public static string IN_ITEM_HORN3;
        public static string IN_ITEM_HORN4;
        public static string IN_ITEM_Bronze;
        public static string IN_IID_DIAMOND_WEEKLY;
        public static string IN_IID_IRON_LITTLE;
        public static string IN_IID_IRON_SOME;
        public static string IN_IID_IRON_MANY;
        /// <summary>
        /// IN_ITEM_Bread_01 to 05 are declared here and 06 to 08 further down, for eight
        /// zero-padded fields. The ITEM_01bread to ITEM_08bread fields put the number first and are
        /// a different set.
        /// </summary>
        public static string IN_ITEM_Bread_01;
        public static string IN_ITEM_Bread_02;
        public static string IN_ITEM_Bread_03;
        public static string IN_ITEM_Bread_04;
        public static string IN_ITEM_Bread_05;
        public static string IN_IID_SHIELD_4Hours;
        public static string IN_HERO_Athena;
        public static string IN_HERO_Centurion;
        public static string IN_ITEM_Bread_06;
        public static string IN_ITEM_Bread_07;
        public static string IN_ITEM_Bread_08;
        public static string IN_HERO_Anthony;
        /// <summary>
        /// Lv1, Lv7 and Lv15 each have a Bale twin. Those three numbers are the only ones, so the
        /// series is not a continuous level range.
        /// </summary>
        public static string IN_ITEM_Lv1;
        public static string IN_ITEM_Lv1Bale;
        public static string IN_ITEM_Lv7;
        public static string IN_ITEM_Lv7Bale;
        public static string IN_ITEM_Lv15;
        public static string IN_ITEM_Lv15Bale;
        public static string IN_ITEM_Lv15OrangeDraw;
        public static string IN_ITEM_01resExchange;
        /// <summary>
        /// The INTRO_ prefix begins here, and its IID_SHIELD_4Hours field is declared first
        /// although the IN_ twin is declared last among the shields.
        /// </summary>
        public static string INTRO_IID_SHIELD_4Hours;
        /// <summary>
        /// The twelve INTRO_AID_ fields match the twelve non-magic SN_ fields in count. Their
        /// suffixes differ in case and sometimes in wording, for example SN_TROJAN and
        /// INTRO_AID_BombTrojans.
        /// </summary>
        public static string INTRO_AID_Archer;
        public static string INTRO_AID_BombTrojans;
        public static string INTRO_AID_Cavalry;
        public static string INTRO_AID_Centaur;
        public static string INTRO_AID_Flamen;
        public static string INTRO_AID_Footman;
        public static string INTRO_AID_Griffin;
        public static string INTRO_AID_Imperian;
        public static string INTRO_AID_Jakiro;
        public static string INTRO_AID_Tauren;
        public static string INTRO_AID_Thief;
        public static string INTRO_AID_Titan;
        /// <summary>
        /// INTRO_BID_ is alphabetical here, and GuardianEagle and VipShip are added later. Tavern,
        /// TreasureHouse and IceBombard have no BN_ field with a matching suffix.
        /// </summary>
        public static string INTRO_BID_AlchemyFactory;
        public static string INTRO_BID_AntiAirTower;
        public static string INTRO_BID_Arch;
        public static string INTRO_BID_ArcherTower;
        public static string INTRO_BID_BallistaTower;
        public static string INTRO_BID_Barn;
        public static string INTRO_BID_Barracks;
        public static string INTRO_BID_DarkOilFactory;
        public static string INTRO_BID_EmpireCastle;
        public static string INTRO_BID_Farm;
        public static string INTRO_BID_FireBombard;
        public static string INTRO_BID_GoldMine;
        public static string INTRO_BID_GoldStorage;
        public static string INTRO_BID_HellTower;
        public static string INTRO_BID_Hut;
        public static string INTRO_BID_IceBombard;
        public static string INTRO_BID_IronStorage;
        public static string INTRO_BID_JupiterStatue;
        public static string INTRO_BID_Laboratory;
        public static string INTRO_BID_MilitaryCamp;
        public static string INTRO_BID_RallyPoint;
        public static string INTRO_BID_Shrine;
        public static string INTRO_BID_Smithy;
        public static string INTRO_BID_Tavern;
        public static string INTRO_BID_TownCenter;
        public static string INTRO_BID_TreasureHouse;
        public static string INTRO_BID_Vault;
        public static string INTRO_BID_VulcanStatue;
        public static string INTRO_BID_Wall;
        public static string INTRO_IID_SHIELD_2DAY;
        public static string INTRO_IID_SHIELD_DAY;
        public static string INTRO_IID_SHIELD_WEEK;
        /// <summary>
        /// INTRO_INVITE_MSG and INTRO_INVITED_MSG differ by one letter and are two separate fields.
        /// </summary>
        public static string INTRO_INVITE_MSG;
        public static string INTRO_INVITED_MSG;
        public static string INTRO_ITEM_ALTHORY;
        public static string INTRO_ITEM_Bread;
        public static string INTRO_ITEM_Bread_01;
        public static string INTRO_ITEM_Bread_02;
        public static string INTRO_ITEM_Bread_03;
        public static string INTRO_ITEM_Bread_04;
        public static string INTRO_ITEM_Bread_05;
        public static string INTRO_ITEM_BreadBale;
        public static string INTRO_ITEM_Bronze;
        public static string INTRO_ITEM_ENERGY;
        public static string INTRO_ITEM_Epic;
        public static string INTRO_ITEM_EpicBale;
        public static string INTRO_ITEM_HORN1;
        public static string INTRO_ITEM_HORN2;
        public static string INTRO_ITEM_HORN3;
        public static string INTRO_ITEM_HORN4;
        public static string INTRO_ITEM_NOVSHIED;
        public static string INTRO_ITEM_Rare;
        public static string INTRO_ITEM_RareBale;
        public static string INTRO_ITEM_RESSHIED;
        public static string INTRO_ITEM_VIP_HERO_HEAL;
        /// <summary>
        /// The six INTRO_TID_ names each come as a plain field and a _Time field, which mirrors the
        /// BN_ bomb and trapper fields but with an underscore.
        /// </summary>
        public static string INTRO_TID_BigBomb;
        public static string INTRO_TID_BigBomb_Time;
        public static string INTRO_TID_Bomb;
        public static string INTRO_TID_Bomb_Time;
        public static string INTRO_TID_FireworkBomb;
        public static string INTRO_TID_FireworkBomb_Time;
        public static string INTRO_TID_GFireworkBomb;
        public static string INTRO_TID_GFireworkBomb_Time;
        public static string INTRO_TID_GoldenBomb;
        public static string INTRO_TID_GoldenBomb_Time;
        public static string INTRO_TID_Trapper;
        public static string INTRO_TID_Trapper_Time;
        /// <summary>
        /// The five INTRO_TMID_ fields match the five SN_MAGIC_ fields in count, but their suffixes
        /// differ, for example SN_MAGIC_LIGHT and INTRO_TMID_MagicLighting.
        /// </summary>
        public static string INTRO_TMID_MagicFroze;
        public static string INTRO_TMID_MagicHeal;
        public static string INTRO_TMID_MagicJump;
        public static string INTRO_TMID_MagicLighting;
        public static string INTRO_TMID_MagicRage;
        /// <summary>
        /// The INTRO_HERO_ fields use the same three suffixes as IN_HERO_ and HM_.
        /// </summary>
        public static string INTRO_HERO_Athena;
        public static string INTRO_HERO_Centurion;
        public static string INTRO_ITEM_Bread_06;
        public static string INTRO_ITEM_Bread_07;
        public static string INTRO_ITEM_Bread_08;
        public static string INTRO_HERO_Anthony;
        public static string INTRO_ITEM_Lv1;
        public static string INTRO_ITEM_Lv1Bale;
        public static string INTRO_ITEM_Lv7;
        public static string INTRO_ITEM_Lv7Bale;
        public static string INTRO_ITEM_Lv15;
        public static string INTRO_ITEM_Lv15Bale;
        public static string INTRO_BID_GuardianEagle;
        public static string INTRO_BID_VipShip;
        public static string INTRO_ITEM_Lv15OrangeDraw;
        public static string INTRO_ITEM_01resExchange;
        /// <summary>
        /// IRT_ mixes result texts with status fields, namely the CHK_ ones, WAITING and the error
        /// fields. All are plain strings with no numeric codes attached.
        /// </summary>
        public static string IRT_DEFEAT;
        public static string IRT_EMPIREPOINTREWARD;
        public static string IRT_OVERALLDAMAGE;
        public static string IRT_RETURNHOME;
        public static string IRT_SPECIALREWARD;
        public static string IRT_TROOPSEXPANDED;
        public static string IRT_VICTORY;
        public static string IRT_YOUGOT;
        public static string IRT_NONE;
        /// <summary>
        /// There are three IRT_CHK_ fields: WAIT, SUCCESS and SHIELD_WAIT.
        /// </summary>
        public static string IRT_CHK_WAIT;
        public static string IRT_CHK_SUCCESS;
        public static string IRT_CHK_SHIELD_WAIT;
        public static string IRT_NO_OPPONENT;
        public static string IRT_ERRORSTATUS;
        public static string IRT_WAITING;
        public static string IRT_DATA_STATUS_ERROR;
        public static string IRT_MedalAwards;
        public static string IRT_BeChallenged;
        /// <summary>
        /// The eight IST_ fields with single-word suffixes come first, and the status and
        /// reward-code fields follow them.
        /// </summary>
        public static string IST_ARMY;
        public static string IST_BUILT;
        public static string IST_DECORATIONS;
        public static string IST_DEFENSES;
        public static string IST_RESOURCES;
        public static string IST_SHIELD;
        public static string IST_SHOP;
        public static string IST_TREASURE;
        public static string IST_MAXCOUNT;
        public static string IST_LEVELLIMIT;
        public static string IST_COOLDOWN;
        public static string IST_SHIELDCOOLDOWN;
        public static string IST_WARPOINTS_LACK;
        public static string IST_INVITE_ERROR;
        public static string IST_HEROANDEQUIPMENT;
        /// <summary>
        /// IST_REWARD_CODE_ has three outcomes: SUCCESS, ERROR and REPEAT. Showing a reward-code
        /// result by these names covers exactly those three.
        /// </summary>
        public static string IST_REWARD_CODE_SUCCESS;
        public static string IST_REWARD_CODE_ERROR;
        public static string IST_REWARD_CODE_REPEAT;
        /// <summary>
        /// The ITEM_ fields are declared roughly in reverse alphabetical order, from Warrior down
        /// to Arm, and later additions follow in no order. Position has no effect on reading or
        /// assigning them.
        /// </summary>
        public static string ITEM_Warrior;
        /// <summary>
        /// The five ITEM_Warning fields are independent. Each one shown must be assigned on its
        /// own.
        /// </summary>
        public static string ITEM_WarningRequiredLv;
        public static string ITEM_WarningNotEquipment;
        public static string ITEM_WarningGift;
        public static string ITEM_WarningDifferentParts;
        public static string ITEM_WarningClearCD;
        public static string ITEM_Warlock;
        public static string ITEM_VBuckler;
        public static string ITEM_Use;
        public static string ITEM_UpgradeHint;
        public static string ITEM_UnArm;
        public static string ITEM_TopLimit;
        public static string ITEM_SunNecklace;
        public static string ITEM_SpikedNecklace;
        public static string ITEM_Speed;
        public static string ITEM_Sort;
        public static string ITEM_SmithyDesc;
        public static string ITEM_Skill;
        /// <summary>
        /// ITEM_SignalSubtract and ITEM_SignalAdd are two separate fields, and nothing links them
        /// to ITEM_ArrowUp and ITEM_ArrowDown further down.
        /// </summary>
        public static string ITEM_SignalSubtract;
        public static string ITEM_SignalAdd;
        public static string ITEM_Shaman;
        public static string ITEM_Rogue;
        public static string ITEM_RequiredLv;
        public static string ITEM_RequiredItems;
        public static string ITEM_Rate;
        public static string ITEM_Properties;
        public static string ITEM_Previous;
        public static string ITEM_ObtainItems;
        public static string ITEM_NotFind;
        public static string ITEM_NoSmithyHint;
        public static string ITEM_None;
        public static string ITEM_NoItem;
        public static string ITEM_NoHeroWarning;
        public static string ITEM_NoHeroHint;
        public static string ITEM_NoGiftBox;
        public static string ITEM_Next;
        public static string ITEM_MaxLv;
        public static string ITEM_Mage;
        public static string ITEM_LootHint;
        public static string ITEM_LongHandledSword;
        public static string ITEM_LegionSword;
        public static string ITEM_LegionSideShields;
        public static string ITEM_LegionArmor;
        public static string ITEM_LeftGiftBox;
        /// <summary>
        /// The six ITEM_Lbl_ fields sit alongside the plain ITEM_Speed, ITEM_Skill, ITEM_HP,
        /// ITEM_Exp, ITEM_Defense and ITEM_Attack, for twelve distinct fields in all.
        /// </summary>
        public static string ITEM_Lbl_Speed;
        public static string ITEM_Lbl_Skill;
        public static string ITEM_Lbl_HP;
        public static string ITEM_Lbl_Exp;
        public static string ITEM_Lbl_Defense;
        public static string ITEM_Lbl_Attack;
        /// <summary>
        /// ITEM_ITEM_ repeats the prefix. ITEM_ITEM_SliverClover and ITEM_SliverClover, declared
        /// later, are different fields, and so are the Gold and Bronze pairs.
        /// </summary>
        public static string ITEM_ITEM_SliverClover;
        public static string ITEM_ITEM_GoldClover;
        public static string ITEM_ITEM_BronzeClover;
        public static string ITEM_IronLeggings;
        public static string ITEM_IronHelmet;
        public static string ITEM_IronDesc;
        public static string ITEM_InvalidEmail;
        /// <summary>
        /// The numeric suffixes are part of the names and are used exactly as declared. ITEM_INTRO_
        /// has 4020006, 4020007 and 4020011, while ITEM_Name_ has 4020007 to 4020011, so the two
        /// sets share only 4020007 and 4020011.
        /// </summary>
        public static string ITEM_INTRO_4020006;
        /// <summary>
        /// ITEM_IntegreteTip and ITEM_IntegrateTip differ by one letter and are two independent
        /// fields. Each must be assigned and referenced separately.
        /// </summary>
        public static string ITEM_IntegreteTip;
        public static string ITEM_IntegrateTip;
        public static string ITEM_IntegrateMaterialWarning;
        public static string ITEM_IntegrateHint;
        public static string ITEM_Hunter;
        public static string ITEM_HP;
        public static string ITEM_HeroMaxLv;
        public static string ITEM_Hero;
        public static string ITEM_GladiatorWithShield;
        public static string ITEM_GladiatorLeggings;
        public static string ITEM_GladiatorHelmet;
        public static string ITEM_GladiatorArmor;
        public static string ITEM_GiftUncommon;
        public static string ITEM_GiftRare;
        public static string ITEM_GiftHint;
        public static string ITEM_GiftEpic;
        public static string ITEM_GiftBread;
        public static string ITEM_GeneralHelmet;
        public static string ITEM_Exp;
        public static string ITEM_EnrollInfo;
        public static string ITEM_EnrollEmail;
        public static string ITEM_EnhanceSucceeded;
        public static string ITEM_EnhanceLv;
        public static string ITEM_EnhanceInfo;
        public static string ITEM_EnhanceHint;
        public static string ITEM_EnhanceFailed;
        public static string ITEM_EnhanceAll;
        public static string ITEM_Enhance;
        /// <summary>
        /// ITEM_EMailPassword2 and ITEM_EMailPassword are separate fields. The ITEM_EMail names use
        /// a capital M, unlike IET_EMAIL, so the two sets are kept apart by case as well as by
        /// prefix.
        /// </summary>
        public static string ITEM_EMailPassword2;
        public static string ITEM_EMailPassword;
        public static string ITEM_EmailOrPasswordIsEmpty;
        public static string ITEM_EMailBinding;
        public static string ITEM_EMailAddress;
        public static string ITEM_DiscardHint;
        public static string ITEM_Discard;
        public static string ITEM_DifferentPassword;
        public static string ITEM_Destroy;
        public static string ITEM_Desc;
        public static string ITEM_Defense;
        public static string ITEM_DecomposeHint;
        public static string ITEM_Decompose;
        /// <summary>
        /// There are seven fields with a C after the ITEM_ prefix: CWeapon, CShield, CNecklace,
        /// CHead, CFeet, CConsumable and CChest. They are spread through the list, not grouped.
        /// </summary>
        public static string ITEM_CWeapon;
        public static string ITEM_CShield;
        public static string ITEM_CrystalNecklace;
        public static string ITEM_Countdown;
        public static string ITEM_Continue;
        public static string ITEM_Congratulation;
        public static string ITEM_CompoundHint;
        public static string ITEM_CompoundDesc;
        public static string ITEM_Compound;
        public static string ITEM_CNecklace;
        public static string ITEM_ClearCD;
        public static string ITEM_Classes;
        public static string ITEM_CHead;
        public static string ITEM_CFeet;
        public static string ITEM_CDTime;
        public static string ITEM_CConsumable;
        public static string ITEM_CChest;
        public static string ITEM_Category;
        public static string ITEM_BuyBagCapacity;
        public static string ITEM_BtnEnroll;
        public static string ITEM_BtnChange;
        public static string ITEM_BtnCancel;
        public static string ITEM_BtnBinding;
        public static string ITEM_BrandDesc;
        public static string ITEM_Books;
        public static string ITEM_Book;
        public static string ITEM_Blacksmithshop;
        public static string ITEM_BindingInfo;
        public static string ITEM_BindingFailed;
        public static string ITEM_BagFullHint;
        public static string ITEM_Bag;
        public static string ITEM_Attack;
        public static string ITEM_AssassinationDagger;
        public static string ITEM_ArrowUp;
        public static string ITEM_ArrowDown;
        public static string ITEM_ArmyHelmet;
        public static string ITEM_ArmyBoots;
        public static string ITEM_Armed;
        public static string ITEM_Arm;
        /// <summary>
        /// ITEM_05bread down to ITEM_01bread are listed in reverse, with ITEM_01Iron between them,
        /// and 06 to 08 come later.
        /// </summary>
        public static string ITEM_05bread;
        public static string ITEM_04bread;
        public static string ITEM_03bread;
        public static string ITEM_02bread;
        public static string ITEM_01Iron;
        public static string ITEM_01bread;
        /// <summary>
        /// ITEM_INTRO_5010001 to 5010003 are interleaved with the clover fields, and those numbers
        /// appear in no ITEM_Name_ field.
        /// </summary>
        public static string ITEM_INTRO_5010001;
        public static string ITEM_BronzeClover;
        public static string ITEM_SliverClover;
        public static string ITEM_INTRO_5010002;
        public static string ITEM_GoldClover;
        public static string ITEM_INTRO_5010003;
        public static string ITEM_HeroTimeCard;
        public static string ITEM_EnergyCard;
        public static string ITEM_GoldShield;
        public static string ITEM_NoviceShield;
        public static string ITEM_HornRequest;
        public static string ITEM_HornProvoke;
        public static string ITEM_HornInvite;
        /// <summary>
        /// There are two runs of four numbered ITEM_INTRO_ fields, 2020001 to 2020004 and 2030001
        /// to 2030004. Neither run has ITEM_Name_ twins.
        /// </summary>
        public static string ITEM_INTRO_2020001;
        public static string ITEM_INTRO_2020002;
        public static string ITEM_INTRO_2020003;
        public static string ITEM_INTRO_2020004;
        public static string ITEM_INTRO_2030001;
        public static string ITEM_INTRO_2030002;
        public static string ITEM_INTRO_2030003;
        public static string ITEM_INTRO_2030004;
        public static string ITEM_Name_4020007;
        public static string ITEM_06bread;
        public static string ITEM_07bread;
        public static string ITEM_08bread;
        public static string ITEM_InvalidItem;
        public static string ITEM_Name_4020008;
        public static string ITEM_Name_4020009;
        public static string ITEM_Name_4020010;
        public static string ITEM_RewardCode;
        public static string ITEM_HornWorld;
        public static string ITEM_INTRO_4020007;
        public static string ITEM_Name_4020011;
        public static string ITEM_INTRO_4020011;
        /// <summary>
        /// ITEM_BLESS_ has ten independent fields, including four COMPOSE_SETTING fields. These are
        /// separate from the MSG_BLESS_ fields.
        /// </summary>
        public static string ITEM_BLESS_UI_ENOUGH;
        public static string ITEM_BLESS_BAG_ENOUGH;
        public static string ITEM_BLESS_NO_RES;
        /// <summary>
        /// The four COMPOSE_SETTING fields each end in a colour word: GREEN, BLUE, MAGENTA and
        /// YELLOW. There is no field for any other colour.
        /// </summary>
        public static string ITEM_BLESS_COMPOSE_SETTING_GREEN;
        public static string ITEM_BLESS_COMPOSE_SETTING_BLUE;
        public static string ITEM_BLESS_COMPOSE_SETTING_MAGENTA;
        public static string ITEM_BLESS_COMPOSE_SETTING_YELLOW;
        public static string ITEM_BLESS_NO_VIP_TIMES;
        public static string ITEM_BLESS_SUMMON_NO_RES;
        public static string ITEM_BLESS_EQUIP_SAME_TYPE;
        /// <summary>
        /// The ITT_ fields run alphabetically as far as ITT_TOTALTIME. The later ones follow in no
        /// order.
        /// </summary>
        public static string ITT_ARMOR;
        public static string ITT_DAMAGE;
        public static string ITT_DAMAGETYPE;
        public static string ITT_FAVORITETARGET;
        public static string ITT_FINISHNOW;
        public static string ITT_HOUSINGSPACE;
        public static string ITT_HP;
        public static string ITT_LEVEL;
        public static string ITT_MOVEMENT;
        public static string ITT_NOMORESPACE;
        public static string ITT_LEVELLIMIT;
        public static string ITT_TARGETTYPE;
        public static string ITT_TIP;
        public static string ITT_TIP_STOPPED;
        public static string ITT_TITLE;
        public static string ITT_TOTALTIME;
        public static string ITT_TRAININGCOST;
        public static string ITT_TRAININGTIME;
        public static string ITT_CAPACITY;
        public static string ITT_STOPPED;
        public static string ITT_REGTIME;
        public static string ITT_RecoverRange;
        public static string ITT_Accelerate;
        public static string ITT_Accelerating;
        /// <summary>
        /// ITT_MAGIC_ twins use different suffix spellings from the plain ITT_ fields, so
        /// ITT_LEVELLIMIT pairs with ITT_MAGIC_LEVEL_LIMIT and not with ITT_MAGIC_LEVELLIMIT.
        /// </summary>
        public static string ITT_MAGIC_LEVEL_LIMIT;
        public static string ITT_MAGIC_TIP;
        public static string ITT_MAGIC_NOMORESPACE;
        public static string ITT_CANCEL_TIP;
        public static string ITT_CANCEL_TITLE;
        public static string ITT_MAGIC_TITLE;
        /// <summary>
        /// There are five ITT_TRAIN_ fields: DAMAGE, HEAL, ADD_SPEED, TIME and ADD_DAMAGE. They are
        /// distinct from ITT_TRAININGTIME and ITT_TRAININGCOST.
        /// </summary>
        public static string ITT_TRAIN_DAMAGE;
        public static string ITT_TRAIN_HEAL;
        public static string ITT_TRAIN_ADD_SPEED;
        public static string ITT_TRAIN_TIME;
        public static string ITT_TRAIN_ADD_DAMAGE;
        public static string ITT_MAGIC_TRAIN;
        public static string ITT_MAGIC_LOCK;
        public static string ITT_MAGIC_TIP_STOPPED;
        public static string ITT_MAGIC_TIP_DIAMOND;
        public static string ITT_DARK_LEVELLIMIT;
        public static string ITT_VIP_SHIP;
        public static string ITT_BLESSING;
        /// <summary>
        /// LAB_MAXLEVEL and LAB_REQUIREHIGHLEVEL each have a twin ending in WARING, for four
        /// fields.
        /// </summary>
        public static string LAB_MAXLEVEL;
        public static string LAB_REQUIREHIGHLEVEL;
        public static string LAB_MAXLEVELWARING;
        public static string LAB_REQUIREHIGHLEVELWARING;
        /// <summary>
        /// There are three Lottery_Btn fields. Lottery_SlotSingle and Lottery_SlotTenTimes are the
        /// only two slot-count texts.
        /// </summary>
        public static string Lottery_BtnBroze;
        public static string Lottery_BtnSliver;
        public static string Lottery_BtnGold;
        public static string Lottery_Title;
        public static string Lottery_NextRenewalTime;
        public static string Lottery_SlotHint;
        public static string Lottery_SlotSingle;
        public static string Lottery_SlotTenTimes;
        public static string Lottery_Error;
        public static string Lottery_Prompt;
        public static string Lottery_PurchaseHint;
        public static string Lottery_Congratulation;
        /// <summary>
        /// The five MM_ fields are short labels with no numbering.
        /// </summary>
        public static string MM_DIOMAND;
        public static string MM_MAX;
        public static string MM_WORKER;
        public static string MM_BATTLE;
        public static string MM_SHOP;
        /// <summary>
        /// MSG_CANCELUPGRADE, MSG_CANCELBUILD and MSG_SUREFORSELL each keep message and title in
        /// two separate fields. A dialog built from one pair needs both assigned.
        /// </summary>
        public static string MSG_CANCELUPGRADE;
        public static string MSG_CANCELUPGRADETITLE;
        public static string MSG_CANCELBUILD;
        public static string MSG_CANCELBUILDTITLE;
        public static string MSG_PURCHASESUCCESS;
        public static string MSG_PURCHASEFAILD;
        public static string MSG_LEVELUP;
        public static string MSG_CANNOTINVITEPLAYER;
        public static string MSG_SUREFORSELL;
        public static string MSG_SUREFORSELLTITLE;
        public static string MSG_JOINUNIONFAILURE;
        public static string MSG_WAITING;
        public static string MSG_INPUTFEEDBACK;
        public static string MSG_NOFEEDBACK;
        public static string MSG_FINISHFEEDBACK;
        /// <summary>
        /// The MSG_BLESS_ fields come in title and message pairs. MSG_BLESS_VIP_COMPOSE_TIP_MSG has
        /// no title twin of its own.
        /// </summary>
        public static string MSG_BLESS_SUMMON_TITLE;
        public static string MSG_BLESS_SUMMON_MSG;
        public static string MSG_GM_TIP;
        public static string MSG_GM_BANNED_MSG;
        public static string MSG_INPUT_IS_EMPTY;
        public static string MSG_BLESS_COMPOSE_SETTING;
        public static string MSG_BLESS_COMPOSE_TIP_TITLE;
        public static string MSG_BLESS_COMPOSE_TIP_MSG;
        public static string MSG_BLESS_VIP_COMPOSE_TIP_MSG;
        /// <summary>
        /// NAMEQUEST_ covers 1 to 48 and then 51 to 73, so 71 numbered fields with no 49 or 50. The
        /// numbers are not padded, so 1 appears as NAMEQUEST_1NAME.
        /// </summary>
        public static string NAMEQUEST_1NAME;
        public static string NAMEQUEST_2NAME;
        public static string NAMEQUEST_3NAME;
        public static string NAMEQUEST_4NAME;
        public static string NAMEQUEST_5NAME;
        public static string NAMEQUEST_6NAME;
        public static string NAMEQUEST_7NAME;
        public static string NAMEQUEST_8NAME;
        public static string NAMEQUEST_9NAME;
        public static string NAMEQUEST_10NAME;
        public static string NAMEQUEST_11NAME;
        public static string NAMEQUEST_12NAME;
        public static string NAMEQUEST_13NAME;
        public static string NAMEQUEST_14NAME;
        public static string NAMEQUEST_15NAME;
        public static string NAMEQUEST_16NAME;
        public static string NAMEQUEST_17NAME;
        public static string NAMEQUEST_18NAME;
        public static string NAMEQUEST_19NAME;
        public static string NAMEQUEST_20NAME;
        public static string NAMEQUEST_21NAME;
        public static string NAMEQUEST_22NAME;
        public static string NAMEQUEST_23NAME;
        public static string NAMEQUEST_24NAME;
        public static string NAMEQUEST_25NAME;
        public static string NAMEQUEST_26NAME;
        public static string NAMEQUEST_27NAME;
        public static string NAMEQUEST_28NAME;
        public static string NAMEQUEST_29NAME;
        public static string NAMEQUEST_30NAME;
        public static string NAMEQUEST_31NAME;
        public static string NAMEQUEST_32NAME;
        public static string NAMEQUEST_33NAME;
        public static string NAMEQUEST_34NAME;
        public static string NAMEQUEST_35NAME;
        public static string NAMEQUEST_36NAME;
        public static string NAMEQUEST_37NAME;
        public static string NAMEQUEST_38NAME;
        public static string NAMEQUEST_39NAME;
        public static string NAMEQUEST_40NAME;
        public static string NAMEQUEST_41NAME;
        public static string NAMEQUEST_42NAME;
        public static string NAMEQUEST_43NAME;
        public static string NAMEQUEST_44NAME;
        public static string NAMEQUEST_45NAME;
        public static string NAMEQUEST_46NAME;
        public static string NAMEQUEST_47NAME;
        public static string NAMEQUEST_48NAME;
        /// <summary>
        /// This is where the NAMEQUEST numbering jumps from 48 to 51. A loop over the numbers 1 to
        /// 73 would reach two names that are not declared.
        /// </summary>
        public static string NAMEQUEST_51NAME;
        public static string NAMEQUEST_52NAME;
        public static string NAMEQUEST_53NAME;
        public static string NAMEQUEST_54NAME;
        public static string NAMEQUEST_55NAME;
        public static string NAMEQUEST_56NAME;
        public static string NAMEQUEST_57NAME;
        public static string NAMEQUEST_58NAME;
        public static string NAMEQUEST_59NAME;
        public static string NAMEQUEST_60NAME;
        public static string NAMEQUEST_61NAME;
        public static string NAMEQUEST_62NAME;
        public static string NAMEQUEST_63NAME;
        public static string NAMEQUEST_64NAME;
        public static string NAMEQUEST_65NAME;
        public static string NAMEQUEST_66NAME;
        public static string NAMEQUEST_67NAME;
        public static string NAMEQUEST_68NAME;
        public static string NAMEQUEST_69NAME;
        public static string NAMEQUEST_70NAME;
        public static string NAMEQUEST_71NAME;
        public static string NAMEQUEST_72NAME;
        public static string NAMEQUEST_73NAME;
        /// <summary>
        /// NAMEQUEST_COMPLETE and NAMEQUEST_GO carry no number and sit outside the numbered run.
        /// </summary>
        public static string NAMEQUEST_COMPLETE;
        public static string NAMEQUEST_GO;
        /// <summary>
        /// NT_ has seven fields. The three PRMOTE ones use that spelling, which differs from
        /// IET_PROMOTE, so a search for one name misses the others.
        /// </summary>
        public static string NT_DEMOTE;
        public static string NT_JOIN;
        public static string NT_KICK;
        public static string NT_LEFT;
        public static string NT_PRMOTECAESAR;
        public static string NT_PRMOTEELDER;
        public static string NT_PRMOTEPRAETOR;
        /// <summary>
        /// The six OH_ fields have no numbering. OH_BuyHero is mixed case, unlike the other five.
        /// </summary>
        public static string OH_FULL;
        public static string OH_REQUEST;
        public static string OH_TRAIN;
        public static string OH_RESEARCH;
        public static string OH_CALL;
        public static string OH_BuyHero;
        /// <summary>
        /// The place-named OM_ fields are spread out: most sit here in alphabetical order, and
        /// OM_RUSSIA and OM_CHINATR come near the end of the group. Any full list built by hand
        /// must include both.
        /// </summary>
        public static string OM_ABOUT;
        public static string OM_BRAZIL;
        public static string OM_CHINA;
        /// <summary>
        /// When a field is reassigned, a reader that already stored the old string keeps it.
        /// Strings are immutable, and assignment only replaces the field's reference, so text
        /// already read stays in the earlier language until it is read again.
        /// </summary>
        public static string OM_CHOOSELANGUAGE;
        public static string OM_ENGLISH;
        public static string OM_FRANCE;
        public static string OM_GERMANY;
        public static string OM_HELP;
        public static string OM_ITALY;
        public static string OM_KOREA;
        public static string OM_LANGUAGE;
        public static string OM_LOGIN;
        public static string OM_LOGOUT;
        public static string OM_MUSIC;
        public static string OM_WAIT;
        public static string OM_OFF;
        public static string OM_ON;
        public static string OM_OPTIONS;
        public static string OM_SOUND;
        public static string OM_SPAIN;
        public static string OM_USERID;
        public static string OM_LOADING;
        public static string OM_TUTORIALNAME;
        /// <summary>
        /// The four OM_INVITATION_ fields and OM_INVITED_NUM are separate from the IET_INVITE and
        /// WM_INVITE_ fields.
        /// </summary>
        public static string OM_INVITED_NUM;
        public static string OM_INVITATION_SUBMIT;
        public static string OM_INVITATION_INPUT;
        public static string OM_INVITATION_MY_CODE;
        public static string OM_INVITATION_CODE;
        public static string OM_LEADERBOARD;
        public static string OM_GAMECENTERTIP;
        public static string OM_LOGOUT_MSG;
        public static string OM_TopEmpireHint;
        public static string OM_RUSSIA;
        public static string OM_CHINATR;
        public static string OM_Change;
        /// <summary>
        /// PM_OK and PM_CANCEL are distinct from DC_OK and DC_CANCEL. Each has to be assigned for
        /// its own readers.
        /// </summary>
        public static string PM_CANCEL;
        public static string PM_OK;
        public static string PM_COLLECT;
        public static string PM_INFO;
        public static string PM_REQUESTARMY;
        public static string PM_CASTLEFULL;
        public static string PM_UPGRADE;
        public static string PM_COMINGSOON;
        public static string PM_EMPIRE;
        public static string PM_REMOVE;
        public static string PM_NEXTREQUEST;
        public static string PM_SELL;
        public static string PM_SELECTVOL;
        public static string PM_CONFIRMUPGRADE;
        public static string PM_REPAIR;
        public static string PM_REPAIRALL;
        public static string PM_RECEIVE;
        public static string PM_SKIP;
        public static string PM_ROTATE;
        /// <summary>
        /// PM_Reload and PM_Reloaded are two fields, and IBI_ReloadCost is a third. They share no
        /// storage.
        /// </summary>
        public static string PM_Reload;
        public static string PM_Shifter;
        public static string PM_SingleAttack;
        public static string PM_MultiAttack;
        public static string PM_Reloaded;
        public static string PM_SelectLvVol;
        /// <summary>
        /// The six PMT_ fields are independent, and PMT_BLOCKED_MESSAGE is a different field from
        /// IET_BLOCKED_MESSAGE.
        /// </summary>
        public static string PMT_BUY_BUGLES;
        public static string PMT_BLOCKED_MESSAGE;
        public static string PMT_MESSAGE_BUSY;
        public static string PMT_JOIN_GUILD;
        public static string PMT_NoTimesLeft;
        public static string PMT_TimeNotReach;
        /// <summary>
        /// POSITION_POSITION_1 to 10 repeat the word in the prefix and are unpadded, declared in
        /// numeric order. Nothing named POSITION_POSITION_0 or 11 exists.
        /// </summary>
        public static string POSITION_POSITION_1;
        public static string POSITION_POSITION_2;
        public static string POSITION_POSITION_3;
        public static string POSITION_POSITION_4;
        public static string POSITION_POSITION_5;
        public static string POSITION_POSITION_6;
        public static string POSITION_POSITION_7;
        public static string POSITION_POSITION_8;
        public static string POSITION_POSITION_9;
        public static string POSITION_POSITION_10;
        /// <summary>
        /// The next five fields share one prefix and have no numbering. They stand apart from every
        /// other group here.
        /// </summary>
        public static string Pingcoo_RewardHint;
        public static string Pingcoo_Title;
        public static string Pingcoo_Desc;
        public static string Pingcoo_AdName;
        public static string Pingcoo_Desc_Award;
        /// <summary>
        /// The fourteen Pvp_ fields are mixed case, so Pvp_BtnChallenge has to be written exactly
        /// that way.
        /// </summary>
        public static string Pvp_BtnChallenge;
        public static string Pvp_OppInBattle;
        public static string Pvp_OppBeAttacked;
        public static string Pvp_OutOfChallenge;
        public static string Pvp_MoreDefeateds;
        public static string Pvp_InSheild;
        public static string Pvp_BuyChallenge;
        public static string Pvp_NoMoney;
        public static string Pvp_LeftTimes;
        public static string Pvp_NoPrivilege;
        public static string Pvp_Enough;
        public static string Pvp_PlayerBeAttack;
        public static string Pvp_StrategyTitle;
        public static string Pvp_LoseAcheiveHint;
        /// <summary>
        /// RT_ has five fields: DIAMOND, FOOD, GOLD, WARPOINTS and IRON. IRON is declared after
        /// WARPOINTS, and the order has no effect.
        /// </summary>
        public static string RT_DIAMOND;
        public static string RT_FOOD;
        public static string RT_GOLD;
        public static string RT_WARPOINTS;
        public static string RT_IRON;
        /// <summary>
        /// The SBM_ fields are independent. Suffixes that begin with a digit are still valid C#
        /// names because the prefix comes first.
        /// </summary>
        public static string SBM_FACEBOOKNOTAVAILABE;
        public static string SBM_SNSLOGINSUCCESS;
        public static string SBM_SNSBINDSUCCESS;
        public static string SBM_SINA;
        public static string SBM_SINANOTAVAILABE;
        public static string SBM_NEWGAME;
        public static string SBM_LOSTDATA;
        public static string SBM_LOADBINDGAME;
        public static string SBM_LOSTCONNECT;
        public static string SBM_WARNING;
        public static string SBM_91Passport;
        public static string SBM_91Platform;
        public static string SBM_JFPlatform;
        /// <summary>
        /// The SCM_ fields end with a run of mixed-case names. SCM_CASTLEFULL and PM_CASTLEFULL are
        /// separate fields.
        /// </summary>
        public static string SCM_NOATTACKFORONLINE;
        public static string SCM_NOATTACKFORSHIELD;
        public static string SCM_NOATTACKFORUNDERATTACK;
        public static string SCM_RECIEVEDOLDIER;
        public static string SCM_TROOPREQUEST;
        public static string SCM_SELECTSOLDIER;
        public static string SCM_INVALIDLOCTION;
        public static string SCM_BUILDMOREGOLD;
        public static string SCM_BUILDMOREBARN;
        public static string SCM_CAMPFULL;
        public static string SCM_INVTEJOIN;
        public static string SCM_SENDINVTESUCCESS;
        public static string SCM_SENDINVTEFAIL;
        public static string SCM_INPUTNAME;
        public static string SCM_NOARMY;
        public static string SCM_NOREADYARMY;
        public static string SCM_DIFFERENTUNIT;
        public static string SCM_NOTENOUGHDIOMAND;
        public static string SCM_NOTENOUGHVOLUME;
        public static string SCM_CASTLEFULL;
        public static string SCM_WAITFORDONATE;
        public static string SCM_REPIRECASTLE;
        public static string SCM_ALREADYCASTLE;
        public static string SCM_InvalidName;
        public static string SCM_SoldierAwards;
        public static string SCM_MaxSoldiers;
        public static string SCM_BUILDMOREIRON;
        public static string SCM_ChatTownLvLimit;
        public static string SCM_CloseAppTip;
        public static string SCM_CreateUnionFailed;
        /// <summary>
        /// SENDSOLDIER_01 and 02 are the only two fields in this series.
        /// </summary>
        public static string SENDSOLDIER_01;
        public static string SENDSOLDIER_02;
        /// <summary>
        /// The SHARE_ fields repeat SHARE in most names, as in SHARE_SHARE_ERROR. The exact doubled
        /// names are the valid ones.
        /// </summary>
        public static string SHARE_SHARE;
        public static string SHARE_SHARE_ERROR;
        public static string SHARE_SHARE_COMPLETE;
        public static string SHARE_SHARE_CANCEL;
        public static string SHARE_SinaWeibo;
        public static string SHARE_TecentWeibo;
        public static string SHARE_Renren;
        public static string SHARE_Wechat;
        public static string SHARE_WechatMoments;
        public static string SHARE_QZone;
        public static string SHARE_Douban;
        public static string SHARE_SHARE_INCSCREENSHOT;
        public static string SHARE_SHARE_TOWNCAPTURE;
        public static string SHARE_SHARE_BATTLECAPTURE;
        public static string SHARE_SHARE_INPUTCODE;
        /// <summary>
        /// SN_ has seventeen fields: twelve plain ones and five SN_MAGIC_ ones. SN_TAUREN and
        /// SN_CENTAUR are declared after the magic fields, and the position does not matter.
        /// </summary>
        public static string SN_ARCHER;
        public static string SN_FOOTMAN;
        public static string SN_GRIFFIN;
        public static string SN_THIEF;
        public static string SN_TROJAN;
        public static string SN_JAKIRO;
        public static string SN_CAVALRY;
        public static string SN_IMPERIAN;
        public static string SN_FLAMEN;
        public static string SN_TITAN;
        public static string SN_MAGIC_LIGHT;
        public static string SN_MAGIC_HEAL;
        public static string SN_MAGIC_RAGE;
        public static string SN_MAGIC_JUMP;
        public static string SN_MAGIC_FROZE;
        public static string SN_TAUREN;
        public static string SN_CENTAUR;
        /// <summary>
        /// SP_CHAR is the only field with this prefix.
        /// </summary>
        public static string SP_CHAR;
        /// <summary>
        /// SSD_Stage1 to 5 and SSN_Stage1 to 5 form five pairs joined only by their unpadded stage
        /// number.
        /// </summary>
        public static string SSD_Stage1;
        public static string SSD_Stage2;
        public static string SSD_Stage3;
        public static string SSD_Stage4;
        public static string SSD_Stage5;
        public static string SSN_Stage1;
        public static string SSN_Stage2;
        public static string SSN_Stage3;
        public static string SSN_Stage4;
        public static string SSN_Stage5;
        /// <summary>
        /// STRATEGY_Title01 to 15 pair with STRATEGY_Info01 to 15 by number. STRATEGY_TIT_Title is
        /// unnumbered and declared between the tenth and eleventh pairs.
        /// </summary>
        public static string STRATEGY_Title01;
        public static string STRATEGY_Info01;
        public static string STRATEGY_Title02;
        public static string STRATEGY_Info02;
        public static string STRATEGY_Title03;
        public static string STRATEGY_Info03;
        public static string STRATEGY_Title04;
        public static string STRATEGY_Info04;
        public static string STRATEGY_Title05;
        public static string STRATEGY_Info05;
        public static string STRATEGY_Title06;
        public static string STRATEGY_Info06;
        public static string STRATEGY_Title07;
        public static string STRATEGY_Info07;
        public static string STRATEGY_Title08;
        public static string STRATEGY_Info08;
        public static string STRATEGY_Title09;
        public static string STRATEGY_Info09;
        public static string STRATEGY_Title10;
        public static string STRATEGY_Info10;
        public static string STRATEGY_TIT_Title;
        public static string STRATEGY_Title11;
        public static string STRATEGY_Info11;
        public static string STRATEGY_Title12;
        public static string STRATEGY_Info12;
        public static string STRATEGY_Title13;
        public static string STRATEGY_Info13;
        public static string STRATEGY_Title14;
        public static string STRATEGY_Info14;
        public static string STRATEGY_Title15;
        public static string STRATEGY_Info15;
        /// <summary>
        /// Symbol_Price and Symbol_IntMax are strings like every other field here, so neither can
        /// be used as a number without parsing.
        /// </summary>
        public static string Symbol_Price;
        public static string Symbol_IntMax;
        /// <summary>
        /// TIT_CHANNEL_EMPIRE and TIT_CHANNEL_GLOBAL are separate from IET_Tab_EmpireChannel and
        /// IET_Tab_GlobalChannel. Assigning one set does not fill the other.
        /// </summary>
        public static string TIT_CHANNEL_EMPIRE;
        public static string TIT_CHANNEL_GLOBAL;
        public static string TIT_ACTIVE_PLAYERS;
        /// <summary>
        /// TMP_NAME_ and TMP_INFO_ come in six pairs matched by the suffix after the prefix, for
        /// example TMP_NAME_MARSGIFT with TMP_INFO_MARSGIFT.
        /// </summary>
        public static string TMP_NAME_MARSGIFT;
        public static string TMP_INFO_MARSGIFT;
        public static string TMP_NAME_MARSGUILD;
        public static string TMP_INFO_MARSGUILD;
        public static string TMP_NAME_MARSPROTECT;
        public static string TMP_INFO_MARSPROTECT;
        public static string TMP_NAME_MARSBLESS;
        public static string TMP_INFO_MARSBLESS;
        public static string TMP_NAME_JANUSPROTECT;
        public static string TMP_INFO_JANUSPROTECT;
        public static string TMP_NAME_JANUSBLESS;
        public static string TMP_INFO_JANUSBLESS;
        /// <summary>
        /// The nine remaining TMP_ fields are unpaired. TMP_HEART and TMP_HEART_INFO are the only
        /// NAME-less pair.
        /// </summary>
        public static string TMP_CONSTANT_TIME;
        public static string TMP_COOLDOWN_TIME;
        public static string TMP_OFFER;
        public static string TMP_CLEAR_CD;
        public static string TMP_EFFECT;
        public static string TMP_COST;
        public static string TMP_LEVELUP;
        public static string TMP_HEART;
        public static string TMP_HEART_INFO;
        /// <summary>
        /// TT_ has four fields, and TT_BOTH_SHORT is a separate value next to TT_BOTH, not a
        /// derived form of it.
        /// </summary>
        public static string TT_AIR;
        public static string TT_BOTH;
        public static string TT_GROUND;
        public static string TT_BOTH_SHORT;
        /// <summary>
        /// TUT_MSG_01 to 14 are zero-padded and followed by TUT_MSG_E. The TUT_MSG_V2_ series is a
        /// separate set that begins again at 01.
        /// </summary>
        public static string TUT_MSG_01;
        public static string TUT_MSG_02;
        public static string TUT_MSG_03;
        public static string TUT_MSG_04;
        public static string TUT_MSG_05;
        public static string TUT_MSG_06;
        public static string TUT_MSG_07;
        public static string TUT_MSG_08;
        public static string TUT_MSG_09;
        public static string TUT_MSG_10;
        public static string TUT_MSG_11;
        public static string TUT_MSG_12;
        public static string TUT_MSG_13;
        public static string TUT_MSG_14;
        public static string TUT_MSG_E;
        public static string TUT_MSG_TIP_01;
        public static string TUT_TIP_TAPANYWHERE;
        /// <summary>
        /// TUT_MSG_V2_ runs from 01 to 12, with TUT_MSG_V2_10_2 as an extra field, and
        /// TUT_MSG_V2_12 is declared after the named V2 fields. Walking the numbers 01 to 12 never
        /// reaches TUT_MSG_V2_10_2.
        /// </summary>
        public static string TUT_MSG_V2_01;
        public static string TUT_MSG_V2_02;
        public static string TUT_MSG_V2_03;
        public static string TUT_MSG_V2_04;
        public static string TUT_MSG_V2_05;
        public static string TUT_MSG_V2_06;
        public static string TUT_MSG_V2_07;
        public static string TUT_MSG_V2_08;
        public static string TUT_MSG_V2_09;
        public static string TUT_MSG_V2_10;
        public static string TUT_MSG_V2_11;
        /// <summary>
        /// TUT_TIP_01 to 06 are here and 07 and 08 come later. TUT_TIP_TAPANYWHERE and
        /// TUT_MSG_TIP_01 carry different names and are not part of this run.
        /// </summary>
        public static string TUT_TIP_01;
        public static string TUT_TIP_02;
        public static string TUT_TIP_03;
        public static string TUT_TIP_04;
        public static string TUT_TIP_05;
        public static string TUT_TIP_06;
        public static string TUT_MSG_V2_10_2;
        public static string TUT_MSG_V2_ECTIP;
        public static string TUT_TIP_07;
        public static string TUT_TIP_08;
        public static string TUT_MSG_V2_NEWBIEEND;
        public static string TUT_MSG_V2_UnlockWorldBattle;
        public static string TUT_MSG_V2_UnlockArch;
        public static string TUT_MSG_V2_12;
        public static string TUT_Hint;
        public static string TUT_Tutorial;
        /// <summary>
        /// The twenty-four Upwards_ fields are mixed case and unnumbered. Each must be referenced
        /// with its exact spelling.
        /// </summary>
        public static string Upwards_TitleUpwards;
        public static string Upwards_RequiredScores;
        public static string Upwards_LeftTime;
        public static string Upwards_Rewards;
        public static string Upwards_NextMatch;
        public static string Upwards_LblLevel;
        public static string Upwards_Promotion;
        public static string Upwards_UpwardsInfo;
        public static string Upwards_LblBonus;
        public static string Upwards_MatchLevel;
        public static string Upwards_Congratulations;
        public static string Upwards_NewRewards;
        public static string Upwards_Confirm;
        public static string Upwards_AttackWins;
        public static string Upwards_DefenseWins;
        public static string Upwards_NextPromotionAwards;
        public static string Upwards_NoLadderWithNoPoint;
        public static string Upwards_NoLadderWithNoWar;
        public static string Upwards_NoLadderRewardsHint;
        public static string Upwards_UpToMax;
        public static string Upwards_NotStartHint;
        public static string Upwards_DemotionHint;
        public static string Upwards_DiamondHint;
        public static string Upwards_GetRewardsHint;
        /// <summary>
        /// VC_ has two MSG and BTN pairs, NEW_VERSION and FAILD_CHECK_VERSION, matched by suffix.
        /// </summary>
        public static string VC_MSG_NEW_VERSION;
        public static string VC_BTN_NEW_VERSION;
        public static string VC_MSG_FAILD_CHECK_VERSION;
        public static string VC_BTN_FAILD_CHECK_VERSION;
        /// <summary>
        /// VIP_RECHARGE and VIP_Recharge, declared further down, differ only in case and are two
        /// separate fields. Assigning one leaves the other unchanged.
        /// </summary>
        public static string VIP_RECHARGE;
        public static string VIP_RECHARGE_TIP;
        public static string VIP_LEVEL_PREVILEGE;
        public static string VIP_ORIGIN_PRICE;
        public static string VIP_CURRENT_PRICE;
        public static string VIP_PACK_LABEL;
        public static string VIP_FREE_GET;
        public static string VIP_PREVILEGE;
        /// <summary>
        /// VIP_LIST_1 to 22 are unpadded. Only 5, 8, 10 and 11 have an _ADD twin, so VIP_LIST_n_ADD
        /// does not exist for other numbers. VIP_LIST_PAK_1 to 4 are a separate run.
        /// </summary>
        public static string VIP_LIST_1;
        public static string VIP_LIST_2;
        public static string VIP_LIST_3;
        public static string VIP_LIST_4;
        public static string VIP_LIST_5;
        public static string VIP_LIST_5_ADD;
        public static string VIP_LIST_6;
        public static string VIP_LIST_7;
        public static string VIP_LIST_8;
        public static string VIP_LIST_8_ADD;
        public static string VIP_LIST_9;
        public static string VIP_LIST_10;
        public static string VIP_LIST_10_ADD;
        public static string VIP_LIST_11;
        public static string VIP_LIST_11_ADD;
        public static string VIP_LIST_12;
        public static string VIP_LIST_13;
        public static string VIP_LIST_14;
        public static string VIP_LIST_15;
        public static string VIP_LIST_16;
        public static string VIP_LIST_17;
        public static string VIP_LIST_18;
        public static string VIP_LIST_19;
        public static string VIP_LIST_20;
        public static string VIP_LIST_21;
        public static string VIP_LIST_22;
        public static string VIP_LIST_PAK_1;
        public static string VIP_LIST_PAK_2;
        public static string VIP_LIST_PAK_3;
        public static string VIP_LIST_PAK_4;
        /// <summary>
        /// There are four VIP_PACK_ fields, and VIP_PACK_LABEL, declared above, is a fifth field
        /// with the same prefix.
        /// </summary>
        public static string VIP_PACK_GOLD;
        public static string VIP_PACK_FOOD;
        public static string VIP_PACK_GEM;
        public static string VIP_PACK_WHORN;
        /// <summary>
        /// From here VIP_ fields are mixed case. VIP_LeftEmpireOfRand and VIP_EmpireOfRaids are
        /// different names and stay separate fields.
        /// </summary>
        public static string VIP_Dungeons;
        public static string VIP_EmpireOfRaids;
        public static string VIP_Alchemy;
        public static string VIP_ChargeInfo;
        public static string VIP_Name;
        public static string VIP_NextRatio;
        public static string VIP_Sweeping;
        public static string VIP_SweepSuccess;
        public static string VIP_Awards;
        public static string VIP_RunOut;
        public static string VIP_LeftDungeons;
        public static string VIP_LeftEmpireOfRand;
        public static string VIP_BtnSweep;
        public static string VIP_BtnEnter;
        public static string VIP_SingleTitle;
        public static string VIP_SingleInfo;
        public static string VIP_SpecialItems;
        public static string VIP_CantSweep;
        public static string VIP_ChallengeCount;
        public static string VIP_GetIron;
        public static string VIP_Recharge;
        public static string VIP_HeroAnthony;
        public static string VIP_HeroRewardInfo;
        public static string VIP_ItemRewardInfo;
        public static string VIP_ItemBenefitInfo;
        public static string VIP_VipShop;
        /// <summary>
        /// WM_ is the last and one of the largest groups. Its fields carry no numbers, so each text
        /// is reached only through its own name.
        /// </summary>
        public static string WM_LOSTSHIELD;
        public static string WM_SHIELDACTIVE;
        public static string WM_GETMORE;
        public static string WM_GOSHOP;
        public static string WM_BUYMISS;
        public static string WM_SPEEDUPBUILDING;
        public static string WM_LOGINWAIT;
        public static string WM_SELECTLANGUAE;
        public static string WM_CHANGELANGUAE;
        public static string WM_VERSIONERROR;
        public static string WM_USEDIAMOND;
        public static string WM_EMPIRERANKREWARD;
        public static string WM_PLAYERRANKREWARD;
        public static string WM_EVENTNOTSTART;
        public static string WM_GAMENAME;
        public static string WM_EMPIRETOURNAMENT;
        public static string WM_PLAYERTOURNAMENT;
        public static string WM_TOPEMPIREREWARD;
        public static string WM_TOPPLAYERREWARD;
        public static string WM_TOPPLAYERREWARDNUMBER;
        public static string WM_NOOPMESSAGE;
        public static string WM_NOOPTITLE;
        public static string WM_NOOPBUTTON;
        public static string WM_QUITWARNING;
        public static string WM_DATACHECKERROR;
        public static string WM_NETERROR;
        public static string WM_SSOERROR;
        public static string WM_CLOSEERROR;
        public static string WM_OTHERERROR;
        public static string WM_SOCKETERROR;
        public static string WM_COMDATACHECKERROR;
        /// <summary>
        /// There are seven WM_INVITE_ fields for different invite outcomes, and they share nothing
        /// with WM_INVITE_INPUT_SUC's neighbours outside the prefix.
        /// </summary>
        public static string WM_INVITE_INPUT_SUC;
        public static string WM_INVITE_HAS_INPUT;
        public static string WM_INVITE_INVALID_CODE;
        public static string WM_INVITE_FULL_LIST;
        public static string WM_INVITE_HAS_GET_AWARD;
        public static string WM_INVITE_GET_AWARD_ERROR;
        public static string WM_INVITE_GET_AWARD_SUC;
        /// <summary>
        /// WM_CANCEL_DEFENCE, WM_DEFENCE, WM_SET_DEFENCE and WM_DEFENCED are four distinct fields,
        /// even though three of them are declared apart from the others.
        /// </summary>
        public static string WM_CANCEL_DEFENCE;
        public static string WM_DEFENCE;
        public static string WM_DOWNLOAD_FAILED;
        public static string WM_LOGIN_AGAIN;
        public static string WM_FEED_BACK;
        public static string WM_COMMINT;
        public static string WM_COMMINTLIST;
        public static string WM_NOTIF_BUILD;
        public static string WM_NOTIF_TRAIN;
        /// <summary>
        /// There are four WM_IOS_ fields. Nothing in their declarations limits where they can be
        /// read, since all fields here are public and shared by the whole program.
        /// </summary>
        public static string WM_IOS_GC_AUTHFAILED;
        public static string WM_IOS_SK_SUCCESS;
        public static string WM_IOS_SK_FAILED;
        public static string WM_IOS_SK_CANCEL;
        public static string WM_LOGIN_SERVER_ERROR;
        /// <summary>
        /// WM_AntiAddictionMoreTime and WM_AntiAddictionTitle are separate from WM_AddictionHint
        /// and WM_AddictionTitle, which gives two distinct title fields.
        /// </summary>
        public static string WM_AntiAddictionMoreTime;
        public static string WM_LoginFrequently;
        public static string WM_AntiAddictionTitle;
        public static string WM_LeagueHint;
        public static string WM_CaesarTOURNAMENT;
        public static string WM_TopCaesarReward;
        public static string WM_TopCaesarRewardInfo;
        public static string WM_Clear;
        public static string WM_InsertCheckCode;
        public static string WM_CheatPunishment;
        /// <summary>
        /// WM_WM_ repeats the prefix, and the name must be written exactly so to reach this field.
        /// </summary>
        public static string WM_WM_BARRACKS_UPDATEING;
        public static string WM_LongName;
        public static string WM_SET_DEFENCE;
        public static string WM_DEFENCED;
        public static string WM_UserNetError;
        public static string WM_AccBarracks;
        public static string WM_AccCollector;
        public static string WM_IronOverflow;
        public static string WM_AddictionHint;
        public static string WM_AddictionTitle;
        public static string WM_BuyHeroSuccess;
        public static string WM_SearchToMore;
        public static string WM_CenterTowerLevelUp;
        public static string WM_ChooseFeedback;
        public static string WM_FeedbackDetail;
        public static string WM_RemoteLoginError;
        public static string WM_SearchingHint;
        public static string WM_NotSupportCash;
        /// <summary>
        /// This is the last declaration. New fields can be added at any position, since static
        /// fields without initializers do not depend on declaration order.
        /// </summary>
        public static string WM_CreatedUnionHint;
    }
}
