/*
 * Keeps every visible text in a public static string field of L, and the field's identifier serves
 * as the text's key. Code either reads a field directly or looks a key up by name through
 * GetString, which always reports failure as null. SetLanguage overwrites these fields in place.
 * Before the first switch away from "EN" it snapshots every public field into a dictionary. It
 * then copies same-named fields from the type COCLocalization.<name>, or writes the snapshot back,
 * records the new name, and tells each active UILabelEx to update. Because every reader shares
 * these static fields, each switch changes what all later reads return.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace COCLocalization
{
	
	/// <summary>
	/// Static, so the whole program shares one set of texts and there is no per-instance language.
	/// Each public static field is both a default text and a key. A language type supplies a
	/// translation only by declaring a public static field with exactly the same identifier.
	/// Declaration order carries no meaning, because every copy in SetLanguage matches fields by
	/// name, never by position.
	/// </summary>
	public static class L
	{
		#region default language

		/// <summary>
		/// The language code that means "use the declared texts". Because it is a private const,
		/// typeof(L).GetFields() does not return it. SetLanguage therefore never snapshots or
		/// overwrites it, and the same holds for the two private static fields below.
		/// </summary>
		const string sDefaultLanguage = "EN";
		
		/// <summary>
		/// Holds each public field's initial value, keyed by field name. It stays null until the
		/// first SetLanguage call that runs while "EN" is still selected. It is then filled once
		/// and never rebuilt, so it keeps the declared English texts for the life of the static
		/// class, whatever happens later.
		/// </summary>
		static Dictionary<string, object> sDictDefaultLanguage = null;
		/// <summary>
		/// Holds the name last recorded by SetLanguage and starts as "EN", which tells the first
		/// switch that the fields still hold the declared texts. It is assigned even when no
		/// matching language type was found. It therefore names the requested language, not
		/// necessarily the language of the texts now in the fields.
		/// </summary>
		static string sSelectedLanguage = L.sDefaultLanguage;

		/// <summary>
		/// Achievement texts come in DES/NAME pairs that share a number. The DES text carries the
		/// composite-format item {0}: string.Format with 50 gives "Clear 50 obstalce items on map
		/// in total". If a translation drops {0}, string.Format ignores the surplus argument and
		/// the number silently vanishes from the result.
		/// </summary>
		public static string AM_ACHIEVEMENT10DES = "Clear {0} obstalce items on map in total";

		public static string AM_ACHIEVEMENT10NAME = "Sweeper";

		public static string AM_ACHIEVEMENT11DES = "Play {0} Multiplayer Match";

		public static string AM_ACHIEVEMENT11NAME = "Battle hardened";

		public static string AM_ACHIEVEMENT12DES = "Train {0} legionaries";

		public static string AM_ACHIEVEMENT12NAME = "Military Empire";

		public static string AM_ACHIEVEMENT13DES = "Get {0} reputation points in total";

		public static string AM_ACHIEVEMENT13NAME = "Invincible Hero";

		public static string AM_ACHIEVEMENT14DES = "Loot {0} gold in total";

		public static string AM_ACHIEVEMENT14NAME = "Gold Robber";

		public static string AM_ACHIEVEMENT15DES = "Loot {0} food in total";

		public static string AM_ACHIEVEMENT15NAME = "Food Robber";

		public static string AM_ACHIEVEMENT16DES = "Destroy {0} enemy walls in total";

		public static string AM_ACHIEVEMENT16NAME = "Bomb Expert";

		public static string AM_ACHIEVEMENT17DES = "Destroy {0} City Centers in total";

		public static string AM_ACHIEVEMENT17NAME = "Destroyer";

		public static string AM_ACHIEVEMENT18DES = "Get {0} victories in total";

		public static string AM_ACHIEVEMENT18NAME = "War Maniacs";

		public static string AM_ACHIEVEMENT19DES = "Defeat enemy attack {0} times in total";

		public static string AM_ACHIEVEMENT19NAME = "Impregnable Fortress";

		/// <summary>
		/// The numbering does not follow declaration order: 1 comes after 19, and 20 comes after 1.
		/// Nothing here iterates by number, and reflection copies fields by name, so adding or
		/// reordering pairs anywhere in the class changes no behaviour.
		/// </summary>
		public static string AM_ACHIEVEMENT1DES = "Build {0} Gold Mines";

		public static string AM_ACHIEVEMENT1NAME = "Build Gold Mine";

		public static string AM_ACHIEVEMENT20DES = "Send out {0} reinforcement in total";

		public static string AM_ACHIEVEMENT20NAME = "Allied Forces";

		public static string AM_ACHIEVEMENT2DES = "Build {0} Farms";

		public static string AM_ACHIEVEMENT2NAME = "Build Farm";

		public static string AM_ACHIEVEMENT3DES = "Upgrade Gold Storage to Lv. {0}";

		public static string AM_ACHIEVEMENT3NAME = "Upgrade Gold Storage";

		public static string AM_ACHIEVEMENT4DES = "Upgrade Granary to Lv. {0}";

		public static string AM_ACHIEVEMENT4NAME = "Upgrade Granary";

		public static string AM_ACHIEVEMENT5DES = "Collect {0} gold in total";

		public static string AM_ACHIEVEMENT5NAME = "Industrious Miner";

		public static string AM_ACHIEVEMENT6DES = "Collect {0} Food in total";

		public static string AM_ACHIEVEMENT6NAME = "Industrious Farmer";

		public static string AM_ACHIEVEMENT7DES = "Upgrade Barrack to Lv. {0}";

		public static string AM_ACHIEVEMENT7NAME = "Recruitment Drive";

		public static string AM_ACHIEVEMENT8DES = "Upgrade Academy to Lv. {0}";

		public static string AM_ACHIEVEMENT8NAME = "Smart Researcher";

		public static string AM_ACHIEVEMENT9DES = "Log in for {0} days in total";

		public static string AM_ACHIEVEMENT9NAME = "Great Governor";

		public static string AM_COMPLETE = "Achievement Complete!";

		public static string AM_RECOMMEND = "Recommend";

		/// <summary>
		/// Has the same English text as AM_ACHIEVEMENT13NAME but is a separate key. Each field is
		/// snapshotted and copied on its own, so a language type may give the two different texts.
		/// </summary>
		public static string AM_ACHIEVEMENT23NAME = "Invincible Hero";

		public static string AM_ACHIEVEMENT23DES = "Use heroto to win {0} campaign battle(s)";

		public static string ANNOUNCE_TEXT01 = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";

		public static string ANNOUNCE_TEXT02 = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";

		public static string ANNOUNCE_TEXT03 = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";

		public static string ANNOUNCE_TEXT04 = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";

		/// <summary>
		/// Building names use the BN_ prefix. Lookups through GetString are case-sensitive on the
		/// identifier. With English active, GetString("BN_FARM") returns "Farm", but
		/// GetString("BN_Farm") matches no field and returns null.
		/// </summary>
		public static string BN_ARCHERTOWER = "Archer Tower";

		public static string BN_BARN = "Granary";

		public static string BN_BARRACK = "Barrack";

		public static string BN_EMPIRECASTLE = "Empire Castle";

		public static string BN_FARM = "Farm";

		public static string BN_GOLDMINE = "Gold Mine";

		public static string BN_GOLDSTORAGE = "Gold Storage";

		public static string BN_HUT = "Builder's Tent";

		public static string BN_LABORATORY = "Academy";

		public static string BN_MILLITARYCAMP = "Military Camp";

		public static string BN_TOWNCENTER = "City Center";

		public static string BN_WALL = "Wall";

		public static string BN_FIREBOMB = "Fire capapult";

		public static string BN_BALLISTA = "Ballista";

		public static string BN_JUPITERSTATUE = "Tesla Tower";

		public static string BN_VULCANSTATUE = "Greek Fire";

		public static string BN_ANTIAIRTOWER = "Anti-air Tower";

		/// <summary>
		/// The small and big variants share one English text but stay distinct keys. Code that
		/// picks a key per variant still reaches its own field, and a translation may tell the two
		/// apart.
		/// </summary>
		public static string BN_CopperMineSmall = "Copper Ore";

		public static string BN_CopperMineBig = "Copper Ore";

		public static string BN_SilverMineSmall = "Silver Ore";

		public static string BN_SilverMineBig = "Silver Ore";

		public static string BN_GoldMineSmall = "Gold Ore";

		public static string BN_GoldMineBig = "Gold Ore";

		public static string BN_Bush1 = "Bush";

		public static string BN_Bush2 = "Bush";

		public static string BN_AppleTree = "Apple Tree";

		public static string BN_OrangeTree = "Orange Tree";

		public static string BN_PeachTree = "Peach Tree";

		public static string BN_GoldAppleTree = "Peach Tree";

		public static string BN_COLUMN = "Roman Column";

		public static string BN_ARCH = "Obelisk";

		public static string BN_SCULPTURE = "Sculpture";

		public static string BN_FOUNTAIN = "Fountain";

		public static string BN_FLAG = "Flag";

		/// <summary>
		/// There is one key per letter from A to Z, and each is copied like any other field. A
		/// language type that declares only some of them leaves the rest at whatever text they held
		/// before the switch.
		/// </summary>
		public static string BN_LETTER_A = "Letter A";

		public static string BN_LETTER_B = "Letter B";

		public static string BN_LETTER_C = "Letter C";

		public static string BN_LETTER_D = "Letter D";

		public static string BN_LETTER_E = "Letter E";

		public static string BN_LETTER_F = "Letter F";

		public static string BN_LETTER_G = "Letter G";

		public static string BN_LETTER_H = "Letter H";

		public static string BN_LETTER_I = "Letter I";

		public static string BN_LETTER_J = "Letter J";

		public static string BN_LETTER_K = "Letter K";

		public static string BN_LETTER_L = "Letter L";

		public static string BN_LETTER_M = "Letter M";

		public static string BN_LETTER_N = "Letter N";

		public static string BN_LETTER_O = "Letter O";

		public static string BN_LETTER_P = "Letter P";

		public static string BN_LETTER_Q = "Letter Q";

		public static string BN_LETTER_R = "Letter R";

		public static string BN_LETTER_S = "Letter S";

		public static string BN_LETTER_T = "Letter T";

		public static string BN_LETTER_U = "Letter U";

		public static string BN_LETTER_V = "Letter V";

		public static string BN_LETTER_W = "Letter W";

		public static string BN_LETTER_X = "Letter X";

		public static string BN_LETTER_Y = "Letter Y";

		public static string BN_LETTER_Z = "Letter Z";

		public static string BN_NATIONALDAY = "Happy National Day";

		public static string BN_Trapper = "Trap";

		public static string BN_Bomb = "Bomb";

		public static string BN_BigBomb = "Trojan Bomb";

		public static string BN_SHRINE = "Hero Shrine";

		public static string BN_GoldenBomb = "Golden Bomb";

		/// <summary>
		/// The "(7d)" marker is part of the stored value, not something this class appends. A
		/// translation of a timed variant must therefore carry its own marker; the base names such
		/// as BN_Bomb are separate keys without it.
		/// </summary>
		public static string BN_BombTime = "Bomb(7d)";

		public static string BN_BigBombTime = "Big Bomb(7d)";

		public static string BN_GoldenBombTime = "Golden Bomb(7d)";

		public static string BN_FireWorkBomb = "Anti-air Bomb";

		public static string BN_FireWorkBombTime = "Anti-air Bomb(7d)";

		public static string BN_GFireWorkBomb = "Golden Anti-air Bomb";

		public static string BN_GFireWorkBombTime = "Golden Anti-air Bomb(7d)";

		public static string BN_TrapperTime = "Trap(7d)";

		public static string BN_Smithy = "Blacksmith";

		public static string BN_RallyPoint = "Rally Point";

		public static string BN_CITYUNION = "Empire";

		public static string BN_Vault = "Vault";

		public static string BN_Arch = "Arch";

		public static string BN_Alchemy = "Altar of Spells";

		public static string BN_VipShip = "VipShip";

		public static string BN_DarkOil = "Iron Barrack";

		public static string BN_IronStorage = "Iron Storage";

		public static string BN_HellTower = "Hell Tower";

		public static string BN_GuaridianEagle = "Guardian Eagle";

		/// <summary>
		/// The question mark is a full-width character, stored unchanged in the UTF-16 string like
		/// every other non-ASCII character in this class. The attack and defence titles hold
		/// identical texts under separate keys.
		/// </summary>
		public static string BattleHints_AtkTitle = "Do you know？";

		public static string BattleHints_DefTitle = "Do you know？";

		public static string BattleHints_Atk01 = "Unlock/upgrade your units to increase your attack power!";

		public static string BattleHints_Def04 = "Watch replay,visit other players, ask other players to learn how to arrange your city!";

		public static string BattleHints_Def02 = "Build/upgrade towers to defend your city.";

		public static string BattleHints_Def01 = "More walls, higher level walls help you defend better!";

		public static string BattleHints_Def03 = "Click buildings - info icon to check the details!";

		public static string BattleHints_Atk03 = "Check detail info of units,combine force is better!";

		public static string BattleHints_Atk02 = "Upgrade your camp to bring in more soliders in attack!";

		public static string BattleHints_Atk04 = "You can enhance your hero equipment in blacksmith!";

		public static string BattleHints_Atk05 = "Spell cast in time can turn the tide of war! ";

		public static string BattleHints_Atk06 = "Focus on resource producer and containers if you need resources!";

		public static string CT_DONATE = "Send reinforcement?";

		public static string CT_NEEDTROOPSINFO = "Need troops";

		public static string CT_RIGHTNOW = "Now";

		/// <summary>
		/// In source this is written "\\n", so the string holds a backslash followed by the letter
		/// n, not a line break. This class never converts that pair; whatever displays the text
		/// decides how it appears. With string.Format and 15, the text contains "You received 15
		/// xp".
		/// </summary>
		public static string CT_THANKSDONATE = "Thanks for the troops!\\n You received {0} xp";

		public static string DAILY_DailyGift = "Daily Rewards";

		public static string DAILY_Accept = "Claim";

		/// <summary>
		/// A single format item: string.Format(DAILY_Days, 7) gives "7 days".
		/// </summary>
		public static string DAILY_Days = "{0} days";

		public static string DAILY_Received = "Claimed";

		public static string DAILY_WillAccept = "Claim Tomorrow";

		/// <summary>
		/// Codes such as [288C28] and the closing [-] are ordinary characters here and are copied
		/// verbatim with the rest of the text. A translation should keep the same bracket codes
		/// around {0} so that it carries the same markup as the English text.
		/// </summary>
		public static string DAILY_AchieveHint = "Challenge [288C28]{0}[-] Honor to get more gem rewards";

		public static string DAILY_LblAchieve = "Achieve";

		/// <summary>
		/// These are generic dialog words. Words such as "Cancel" and "OK" also appear under other
		/// prefixes (PM_, ITEM_, FLT_), and each copy is a separate field that a language type
		/// translates on its own.
		/// </summary>
		public static string DC_CANCEL = "Cancel";

		public static string DC_INPUTNAME = "Input nickname";

		public static string DC_NO = "NO";

		public static string DC_OK = "OK";

		public static string DC_TITLE = "Message";

		public static string DC_YES = "YES";

		public static string DC_Message = "Remind";
		
		public static string DC_Prompt = "Warning";

		public static string DT_AREA = "Area";

		public static string DT_SINGLE = "Single";

		/// <summary>
		/// Twelve map names keyed by a two-digit suffix. GetString("ECN_EC01") returns "Aventine
		/// Hill 1" while English is active, but GetString("ECN_EC1") returns null because the key
		/// needs the leading zero.
		/// </summary>
		public static string ECN_EC01 = "Aventine Hill 1";

		public static string ECN_EC02 = "Aventine Hill 2";

		public static string ECN_EC03 = "Caelian Hill 1";

		public static string ECN_EC04 = "Caelian Hill 2";

		public static string ECN_EC05 = "Esquiline Hill 1";

		public static string ECN_EC06 = "Esquiline Hill 2";

		public static string ECN_EC07 = "Palatine Hill 1";

		public static string ECN_EC08 = "Palatine Hill 2";

		public static string ECN_EC09 = "Palatine Hill 3";

		public static string ECN_EC10 = "Capitoline Hill 1";

		public static string ECN_EC11 = "Capitoline Hill 2";

		public static string ECN_EC12 = "Capitoline Hill 3";

		/// <summary>
		/// Every EWAR_ text starts with an asterisk that is part of the stored value. Nothing in
		/// this class strips it, so GetString("EWAR_NAME") returns "*Empire War" with the asterisk.
		/// </summary>
		public static string EWAR_NAME = "*Empire War";

		public static string EWAR_CHOOSE_TIP = "*Tip: Lots of reward at empire war!";

		public static string EWAR_FAIL_LOSS = "*Loss on failure";

		public static string EWAR_INFO = "*-=Info=-";

		public static string EWAR_RANK = "*Rank";

		public static string EWAR_CAN_CHALLENGE = "*Can challenge";

		public static string EWAR_CAN_ROB = "*Can rob";

		public static string EWAR_START_WAR = "*Start war";

		public static string EWAR_PLAYER_RANK = "*Rank";

		public static string EWAR_PLAYER_NAME = "*Player";

		public static string EWAR_PLAYER_DAY = "*Day {0}";

		public static string EWAR_PLAYER_TODAY = "*Today";

		public static string EWAR_PLAYER_STAR = "*Stars";

		public static string EWAR_REMAIN_TIME = "*Remain:";

		public static string EWAR_COUNTDOWN_TIME = "*Countdown:";

		public static string EWAR_TIP_LABEL = "*Info:";

		public static string EWAR_TIP_SIMPLE = "*-=Simple=-";

		public static string EWAR_TIP_BTN_BRIEF = "*Brief";

		public static string EWAR_BTN_ATTACK = "*Attack";

		public static string EWAR_BC_NO_EMPIRE = "*Join an empire";

		public static string EWAR_BC_STARTWAR_TIP = "*To start war";

		public static string EWAR_BC_SHIELD_CD = "*Shield remain: {0}";

		public static string EWAR_BC_WARN_NO_EMPIRE = "*No empire";

		public static string EWAR_BC_WARN_BE_CAESER = "*Only caeser and consul";

		public static string EWAR_NONE = "*None";

		/// <summary>
		/// string.Format(EWAR_DC_BUY_ATTACK_CHANCE, 20) gives "*Use 20 Gems to buy a chance?", and
		/// the leading asterisk stays.
		/// </summary>
		public static string EWAR_DC_BUY_ATTACK_CHANCE = "*Use {0} Gems to buy a chance?";

		/// <summary>
		/// The leading "1." to "5." are literal text. The numbering shown to the player comes from
		/// the strings themselves, so a translation has to repeat it.
		/// </summary>
		public static string FED_QUESTION01 = "1.Login issues";

		public static string FED_QUESTION02 = "2.Report bugs";

		public static string FED_QUESTION03 = "3.Payment issues";

		public static string FED_QUESTION04 = "4.Report player";

		public static string FED_QUESTION05 = "5.Other questions";

		public static string FED_FEEDLIST = "Your feedback list:";

		public static string FED_RESULT = "Results:";

		public static string FED_QUESTION = "Your Question:";

		public static string FLT_BATTLELOG = "Ballte Log";

		public static string FLT_ENEMYRAID = "Enemy Raid";

		public static string FLT_INFO = "Dear Governor, your city was attacked!";

		public static string FLT_OK = "OK";

		public static string FLT_Totle = "Total:";

		public static string FLT_ANNOUNCE = "Announcement";

		public static string FLT_TEMPLE = "Temple";

		public static string FLT_SELECTSERVER = "Select Server";

		public static string FLT_CURSERVER = "Current Server";

		public static string FLT_ENTERSERVERLIST = "Server List";

		public static string FLT_SERVER = "Server";

		public static string FLT_SERVERNORMAL = "Normal";

		public static string FLT_SERVERBUSY = "Busy";

		public static string FLT_SERVERCROWD = "Crowded";

		public static string FLT_LOGOUT = "LogOut";

		public static string FLT_SenateTitle = "Senate";

		public static string FLT_CaesarTitle = "Caesar";

		public static string FLT_NoCaesar = "Vacant";

		public static string FLT_Welcome = "Welcome";

		public static string FLT_Agreement = "Agreement";

		public static string FLT_AcceptAgreement = "Accept Agreement";

		public static string FLT_AgreementWarning = "you can login only after accept user agreement.";

		public static string FLT_Confirm = "Accept";
		
		public static string FLT_Rejest = "Decline";

		public static string FLT_BtnProtocol = "Agreement";

		/// <summary>
		/// The FT_ texts are short category words. FT_WALL and BN_WALL both read "Wall" but are
		/// independent keys, and switching language may give them different texts.
		/// </summary>
		public static string FT_ANY = "Any";

		public static string FT_DEFENSE = "Defense";

		public static string FT_RESOURCE = "Resource";

		public static string FT_WALL = "Wall";

		/// <summary>
		/// Help entries pair a HELP_TITLE with the HELP_INOF of the same number, but they are
		/// declared in mixed order. Only the numeric suffix links them, and nothing here checks
		/// that every title has an answer.
		/// </summary>
		public static string HELP_TITLE04 = "What can Gems do? How to get them?";

		public static string HELP_INOF04 = "Gems is almighty, It can purchase  resources, shield, speed up the construction speed, speed up the training unit and purchase builder's tent.\\n Players can participate in activities, complete tasks to get Gems. Players can also buy lots of Gems in shop.";

		public static string HELP_TITLE03 = "Where are my survived troops?";

		public static string HELP_TITLE11 = "During online combat, I lost honor due to network connection problems, can these honor be returned to me?";

		public static string HELP_INOF05 = "Under the protection of shield, you can not attacked by other players. Once you attack other players under shield time, the shield will disappear automatically. \\n When your city suffered a serious blow, the system will give you free shield for a certain time. You can also buy a shield in the store.";

		public static string HELP_TITLE10 = "Can I use multiple accounts on the same device?";

		public static string HELP_TITLE09 = "Can I change the name of my city?";

		public static string HELP_TITLE12 = "I just purchased some Gems, but I didn't get them. What can I do?";

		public static string HELP_TITLE06 = "How to upgrade building?";

		public static string HELP_TITLE07 = "How to join or create an empire?";

		public static string HELP_TITLE01 = "How to ge resources quickly?";

		public static string HELP_TITLE08 = "What is thonor, how is it calculated?";

		public static string HELP_INOF08 = "Honor is used to calculate player's rank and empire rank. Every star player get can be rewarded with a certain number of honor. If you lose battle, your honor will decreased.";

		public static string HELP_TITLE02 = "Can I control already deployed units?";

		public static string HELP_INOF10 = "Yes, you can register up to 3 accounts for one device. You can register new game account by binding a new SNS account.";

		public static string HELP_INOF12 = "Due to network latency, the arrival of Gems might be delayed. If you still can't see your Gems after two hours later, please contact customer service.";

		public static string HELP_INOF03 = "After experiencing the life and death, the survived troops are retired. So you need to train new units. \\n Expand the size of your army to obtain victory, but if you don't deploy units wisely, the loot may not cover your cost.";

		public static string HELP_TITLE05 = "What is the function of shield, how to get it?";

		public static string HELP_INOF11 = "Sorry, once honor is calculated, it can't be returned. Please play game under stable network connection.";

		public static string HELP_INOF09 = "Sorry, you can't rename you city. But you can create new account to start a whole new city.";

		public static string HELP_INOF06 = "Tap the building you want to upgrade, you can see the upgrade button. If you get enough resources you can upgrade it. Upgrade city center can unlock more buildings.";

		public static string HELP_INOF07 = "When you city center reach LV 3, you can repair empire castle. You can join or create empire in empire castel.";

		public static string HELP_INOF02 = "Once your troops are deployed, they can't be controled again. So you need to deploy units wisely according to their different characteristics. Characteristics of units can be checked in barrack.";

		/// <summary>
		/// Each list item follows a literal backslash-n marker and its own number. The three items
		/// together are one value, and a language switch replaces that value as a whole.
		/// </summary>
		public static string HELP_INOF01 = "1, you can upgrade gold mine and farm, their production will greatly increase! \\n2, plunder other players, find the resource-rich players, attack them! \\n3, using Gems to buy resources!";

		public static string HM_REBUILDGUILDTIP = "Unlock Empire by \\nRepair the Empire Castle!";

		public static string HM_JOINGUILDTIP = "Please join an empire!";

		public static string HM_TITLE = "Hero";

		/// <summary>
		/// Two format items: string.Format(HM_MAIN_COUNT, 1, 3) gives "Heros you can send: (1/3)".
		/// Composite formatting matches items by index, not by position, so a translation may put
		/// {1} before {0}.
		/// </summary>
		public static string HM_MAIN_COUNT = "Heros you can send: ({0}/{1})";

		public static string HM_MAIN_EXPLAIN = "Battle Instruction";

		/// <summary>
		/// The "&lt;1&gt;" style prefixes are literal characters. string.Format treats only braces
		/// as special, so angle brackets pass through untouched.
		/// </summary>
		public static string HM_MAIN_EXPLAIN1 = "<1>You can order 1 hero to attack at beginning.";

		public static string HM_MAIN_EXPLAIN2 = "<2>You can order 2 heros when you reach {0} hornor.";

		public static string HM_MAIN_EXPLAIN3 = "<2>You can order 3 heros when you reach {0} hornor.";

		/// <summary>
		/// Mixes a full-width comma and a full-width exclamation mark with one format item. The
		/// text has no space around {0}, so string.Format(HM_MAIN_EXPLAIN4, 6) gives "&lt;4&gt;
		/// Every6hours，honor value…".
		/// </summary>
		public static string HM_MAIN_EXPLAIN4 = "<4> Every{0}hours，honor value will be taken to decide your hero cap！";

		public static string HM_MAIN_EXPLAIN_TIME = "Time need to recover：{0}";

		public static string HM_MAIN_RECOVER_NOW = "Recover Now";

		public static string HM_SUB_AVATAR = "Avatar";

		public static string HM_SUB_PROPERTY = "Attribute";

		public static string HM_SUB_BAG = "Bag";

		public static string HM_SUB_SKILL = "Skill";

		public static string HM_Centurion = "Centurion";

		public static string HM_Anthony = "Mark Antony";

		public static string HM_Athena = "Athena";

		public static string HM_LEVELLIMIT = "Upgrade Shrine\\nto level {0}";

		public static string HM_ALREADY_IN = "On duty";

		public static string HM_GEM_RECOVER_HP = "Recover hero immediately?";

		public static string HM_Whirlwind = "Whirlwind";

		public static string HM_Aurora = "Piering Shot";

		public static string HM_SupportCall = "Call Ally";

		public static string HM_WhirlwindDesc = "Wield sword like whirlwind strom, cause large area of damage.";

		public static string HM_AuroraDesc = "Throw a spear that will send shockwave far away in a straight line.";

		public static string HM_SupportCallDesc = "Randomly summon gladiator, Icarus or Cavalry.";

		/// <summary>
		/// Single-letter time units. They are ordinary fields, so a language switch replaces them
		/// too, and any duration built from them afterwards uses the new units.
		/// </summary>
		public static string HM_DAY = "d";

		public static string HM_HOUR = "h";

		public static string HM_MINUTE = "m";

		public static string HM_SECOND = "s";

		public static string HM_FootCall = "Call Lengion Troopers";

		public static string HM_FootCallDesc = "Randomly summon legionaries and Velites";

		/// <summary>
		/// These key names use lowercase words after the prefix. Both GetString and a language type
		/// must use exactly this spelling and case to reach them.
		/// </summary>
		public static string HM_huoshen = "Vulcan";

		public static string HM_zhanshen = "Mars";

		public static string HM_aishen = "Venus";

		public static string HM_zhihuishen = "Minerva";

		public static string HM_shenwang = "Jupiter";

		public static string IBI_Capacity = "Capacity";

		public static string IBI_DAMAGE = "Damage";

		public static string IBI_HP = "Hitpoints";

		public static string IBI_LEVEL = "Level";

		public static string IBI_ProducationRate = "Producation Rate";

		public static string IBI_RESEARCH = "Research";

		public static string IBI_StorageCapacity = "Storage Capacity";

		public static string IBI_TOTALTROOPSPACE = "Total troop capacity";

		public static string IBI_UPGRADETIME = "Upgrade time";

		public static string IBI_EFFECTLASTTIME = "Remaining time";

		public static string IBI_PERHOUR = "per hour";

		public static string IBI_DAMAGETYPE = "Damage type";

		public static string IBI_RANGE = "Range";

		public static string IBI_TARGETS = "Target type";

		public static string IBI_RANGEUNIT = "tiles";

		public static string IBI_FAVORITETARGET = "Priority target";

		public static string IBI_EXT_EMPIRECASTLE = "Troops inside:";

		public static string IBI_EXT_MILITARYCAMP = "All troops:";

		public static string IBI_EXT_UPG_BARRACK = "Unlock unit:";

		public static string IBI_EXT_UPG_TOWNCENTER = "Unlock building:";

		/// <summary>
		/// Two indices in order: string.Format(IBI_UPGRADETITLE, 2, 3) gives "Upgrade from Lv.2 to
		/// Lv.3?".
		/// </summary>
		public static string IBI_UPGRADETITLE = "Upgrade from Lv.{0} to Lv.{1}?";

		public static string IBI_NEWUNLOCKBUILDING = "New";

		public static string IBI_COMMON_MESSAGE = "Global Message";

		public static string IBI_EMPIRE_MESSAGE = "Empire Message";

		public static string IBI_COLORFUL_MESSAGE = "Colorful Message";

		public static string IBI_DYNAMIC_MESSAGE = "Announcement Message";

		public static string IBI_WarPoints = "War Points";

		public static string IBI_DailyReward = "DailyReward";

		public static string IBI_HeroHpBonus = "Increase hero health";

		public static string IBI_NeedTownLevelUnlock = "TownCenter \\nLevel{0} Unlock";

		public static string IBI_MagicSpace = "Spell capactiy";

		public static string IBI_ReloadCost = "Reload cost";

		public static string IBI_AttackDetail = "Attack details";

		/// <summary>
		/// Three items: string.Format with 100, 80 and 60 gives "Initial attack 100, after 2
		/// seconds 80, after 5 seconds 60". Passing fewer than three arguments makes string.Format
		/// throw FormatException.
		/// </summary>
		public static string IBI_SingleAttackDetail = "Initial attack {0}, after 2 seconds {1}, after 5 seconds {2}";

		public static string IBI_MutilAttackDetail = "Attack {0} units the same time";

		public static string IBI_MultiDamageType = "Multi-target";

		public static string IBI_UpgradeHeroInfo = "Max level up to {0}";

		public static string IBI_MaxHeroInfo = "Max hero lv {0}";

		public static string IBI_SingleAttackDetailModify = "Greatly improve damage but attack slower.";

		public static string IBI_RecruitAchievement = "honour reaches";

		public static string IBI_RecruitLevel = "level reaches";

		public static string IBI_RecruitJob = "Postion offered";

		public static string IBI_AskPlayerState = "My status";

		public static string IBI_AskGuildState = "Empire seeked";

		public static string IBI_AskState_Active = "Active";

		public static string IBI_AskState_Relax = "Relax";

		public static string IBI_AskState_Strong = "Strong";

		public static string IBI_AskState_Powerful = "Powerful";

		public static string IBT_ATTACK = "Attack";

		public static string IBT_BATTLEENDSIN = "Battle ends in";

		public static string IBT_BATTLESTARTSIN = "Battle starts in";

		public static string IBT_DEFEAT = "Defeat";

		public static string IBT_ENDBATTLE = "End\\nAttack";

		public static string IBT_ENDBATTLE_DC_MESSAGE = "Are you sure?";

		public static string IBT_ENDBATTLE_DC_TITLE = "End Battle";

		public static string IBT_FIND = "Find a match";

		public static string IBT_FINDCOST = "Cost";

		public static string IBT_FINDNEXT = "Next\\n";

		public static string IBT_LUCKYFIND = "Lucky Match";

		public static string IBT_MULTIPLAYER = "Match Battle";

		public static string IBT_WORLDWAR = "World Match";

		public static string IBT_OVERALLDAMAGE = "Total damage";

		public static string IBT_SINGLEPLAYER = "Campaign";

		public static string IBT_VICTORY = "Victory";

		public static string IBT_YOURHONOUR = "Your Honour";

		public static string IBT_WORLDHONOUR = "Merit";

		public static string IBT_STARTOTAL = "Total Stars";

		public static string IBT_ATTACKCHANCES = "Attack Chances";

		public static string IBT_SINGLEINFO = "Get one chance every 2 hours";

		public static string IBT_PURCHASEENERGYTIP = "Buy 5 challenge chances for campaign campaign?";

		public static string IBT_PURCHASEENERGYFAIL = "Buy challenge chances failed.";

		public static string IBT_NEXT = "Next";

		public static string IET_ACCEPT = "Accept";

		/// <summary>
		/// string.Format(IET_ACHIEVEMENTTIP, 3, 10) gives "Complete: 3/10".
		/// </summary>
		public static string IET_ACHIEVEMENTTIP = "Complete: {0}/{1}";

		public static string IET_BATTLELOGTIP = "You city was attacked!";

		public static string IET_BATTLETIMEAGO = "{0} ago";

		public static string IET_BLOCKED_MESSAGE = "Blocked Message";

		public static string IET_BROWSE = "Browse";

		public static string IET_BUY_BUGLES = "Buy horns";

		public static string IET_CHANGE_COLOR = "Change Color";

		public static string IET_CLAIMREWARD = "Claim";

		public static string IET_CREATEEMPIRE = "Create\\n{0}";

		public static string IET_DEFENSERESULTDEFEAT = "Defense failed";

		public static string IET_DEFENSERESULTWIN = "Defense victory!";

		public static string IET_DEMOTE = "Demote";

		public static string IET_DISMISS_MSG = "This action can not be undone !";

		public static string IET_DLG_LEVELUP = "Use {0}stars to level up your empire?";

		public static string IET_DLG_LEVELUPFAILED = "Level up failed...";

		public static string IET_DLG_LEVELUPSUCCESSTEXT1 = "You can have {0}members totally!";

		public static string IET_DLG_LEVELUPSUCCESSTEXT2 = "{0} unlocked!";

		public static string IET_DLG_LEVELUPSUCCESSTITLE = "Congratulations!";

		public static string IET_DLG_MEMBERINFO = "Increase member cap by level up your empire!";

		public static string IET_EDIT = "Edit";

		public static string IET_EDIT_BANNER = "Badge:";

		public static string IET_EDIT_DESCRIPTION = "Description:";

		public static string IET_EDIT_DISMISS = "Quit";

		public static string IET_EDIT_LEVEL = "Level:";

		public static string IET_EDIT_MEMBER = "Members:";

		public static string IET_EDIT_NAME = "Name:";

		public static string IET_EDIT_REQUIREMENT = "Requirement:";

		public static string IET_EDIT_SAVE = "Save";

		public static string IET_EDIT_SELECTBANNER = "Select empire badge";

		public static string IET_EDIT_STAR = "Stars:";

		public static string IET_EMPIRECHALL_CHALL = "Challenge";

		public static string IET_EMPIRECHALL_COUNT = "Empire Campaign: ";

		public static string IET_EMPIRECHALL_DONATE = "Donate Empire Campaign";

		public static string IET_EMPIRECHALL_DONATEFAIL = "Donate Empire Campaign failed.";

		public static string IET_EMPIRECHALL_DONATEOK = "Donate Empire Campaign successful.";

		/// <summary>
		/// Starts with a bracket code and contains no format item, so string.Format returns it
		/// unchanged whatever arguments it receives.
		/// </summary>
		public static string IET_EMPIRECHALL_DONATEREP = "[BBAE09] donated Empire Campaign for everyone";

		public static string IET_EMPIRECHALL_JOBERR = "You need to be {0} or above";

		public static string IET_EMPIRECHALL_Juanxiantishi = "Are sure to spent these Gems?\\n ";

		public static string IET_EMPIRECHALL_MAPNAME = "Resource battle {0}";

		public static string IET_EMPIRECHALL_NOCOUNT = "Can't challenge today.";

		public static string IET_EMPIRECHALL_STARS = "Empire stars won: {0}";

		public static string IET_EMPIRECHALL_TIP = "Donate Empire Campaign ";

		public static string IET_GOTREWARD = "You get the reward of empire war!";

		public static string IET_INBOXTIP = "IET_INBOXTIP";

		public static string IET_INVITE = "Invite";

		public static string IET_INVITEMESSAGE = "Accept empire invitation?";

		public static string IET_JOB_CAESAR = "Caesar";

		public static string IET_JOB_ELDER = "Senator";

		public static string IET_JOB_MEMBER = "Citizen";

		public static string IET_JOB_PRAETOR = "Consul";

		public static string IET_JOIN = "Join";

		public static string IET_KICK = "Kick out";

		public static string IET_LEAVE = "Leave";

		public static string IET_LEAVE_MSG = "Leave?";

		public static string IET_LEFT_MESSAGE = "{0}Times";

		public static string IET_LEVELLIMIT = "Require level {0} empire";

		public static string IET_LEVELUP = "Level up";

		public static string IET_MEMBERS = "Members: {0}/{1}";

		public static string IET_NOBATTLELOG = "No battle log";

		public static string IET_NOMAIL = "No mail";

		public static string IET_PRE_LV = "Lv {0}";

		public static string IET_PRE_VIP = "VIP {0}";

		public static string IET_PROMOTE = "Promote to\\n{0}";

		public static string IET_REJECT = "Reject";

		public static string IET_REPLAY = "Replay";

		public static string IET_REPLAY_AGAIN = "Replay Again";

		public static string IET_REPLAY_END = "Replay Ends In:";

		public static string IET_REQ_ANYONE = "Anyone can join";

		public static string IET_REQ_CLOSED = "Closed";

		/// <summary>
		/// The thresholds are fixed inside these keys' texts. IET_REQ_EP_Val instead takes the
		/// threshold as {0}: 2500 gives "Honour &gt; 2500".
		/// </summary>
		public static string IET_REQ_EP1000 = "Honor > 1000";

		public static string IET_REQ_EP1500 = "Honor > 1500";

		public static string IET_REQ_EP2000 = "Honor > 2000";

		public static string IET_REQ_EP3000 = "Honor > 3000";

		public static string IET_REQ_INVITE = "Invite";

		public static string IET_REVENGE = "Revenge";

		public static string IET_REWARD = "Reward:";

		public static string IET_SEARCH = "Search";

		public static string IET_SEARCH_NAME = "Empire name:";

		public static string IET_SYSTEMINFO = "System information";

		public static string IET_TAB_ACHIEVEMENT = "Achievement";

		public static string IET_TAB_BATTLELOG = "Battle Log";

		public static string IET_TAB_CREATEEMPIRE = "Create Empire";

		public static string IET_TAB_DAILYTASK = "Daily Task";

		public static string IET_TAB_EMPIRECHALLENGE = "Empire Campaign";

		public static string IET_TAB_INBOX = "Inbox";

		public static string IET_TAB_INVITEPLAYER = "Invite Players";

		public static string IET_TAB_JOINEMPIRE = "Join Empire";

		public static string IET_TAB_MYEMPIRE = "My Empire";

		public static string IET_TAB_SEARCHEMPIRES = "Search Empires";

		public static string IET_TAB_TOPEMPIRES = "Top Empires";

		public static string IET_TAB_TOPPLAYERS = "Top Players";

		public static string IET_TIP = "Tap to view detail";

		public static string IET_TROOPS_DONATE = "Troops donated weekly: {0}";

		public static string IET_VIEW = "View empire";

		public static string IET_VISIT = "Visit";

		public static string IET_DLG_LEVELUP_NEEDSTAR = "Need {0} empire stars";

		public static string IET_TEXT_DEFDESC = "Welcome";

		public static string IET_CONFIRM_KICK = "Confirm kick {0}";

		public static string IET_JOB_GODDESS = "Pristess";

		public static string IET_JOB_KNIGHT = "Knight";

		public static string IET_AWARD_BTN_TEXT = "View rules";

		public static string IET_AWARD_RANK = "Rank";

		public static string IET_AWARD_TOP_TIP = "Empire Reward is calculated base on Empire roles, an Empire officer need contribute 30 empire Star to received empire reward.";

		public static string IET_AWARD_DIAMOND_AWARD = "{0} Days";

		public static string IET_REQ_EP_Val = "Honour > {0}";

		public static string IET_Tab_TopCaesars = "Top Caesars";

		public static string IET_SHIELD = "Block Msg";

		public static string IET_CONFIRM = "Yes";

		public static string IET_Tab_EmpireChannel = "Empire";

		public static string IET_Tab_GlobalChannel = "World";

		public static string IET_Tab_TempChannel = "Other";

		public static string IET_INFO_BLOCK = "Block {0} for 1 hour";

		public static string IET_INFO_PROHIBIT = "Please rest for 5 min";

		public static string IET_INFO_SENT_INVITATION = "Already sent request to {0}";

		public static string IET_WORLD_INVITE_1 = "We are {0} empire, join us for the highest honor!";

		public static string IET_WORLD_INVITE_2 = "We are {0} empire, play for fun! Come join us.";

		public static string IET_WORLD_ASK_1 = "N/A";

		public static string IET_WORLD_ASK_2 = "N/A";

		public static string IET_PROVOKE_PERSON_1 = "N/A";

		public static string IET_PROVOKE_PERSON_2 = "N/A";

		public static string IET_PROVOKE_PERSON_3 = "N/A";

		public static string IET_PROVOKE_GUILD_1 = "N/A";

		public static string IET_PROVOKE_GUILD_2 = "N/A";

		public static string IET_PROVOKE_GUILD_3 = "N/A";

		public static string IET_BUY_HORN = "Buy horns";

		public static string IET_ASK_HORN = "Need Empire Horn";

		public static string IET_INVITE_HORN = "Recruit Horn";

		public static string IET_PROVOKE_PALYER = "Provoke Horn";

		public static string IET_PROVOKE = "Provoke";

		public static string IET_INFO_PROVOKE_PERSON = "Are you sure to provoke {0}";

		public static string IET_INFO_HORN_NUMBER = "Horn left: {0}";

		public static string IET_CLOSE = "Close";

		public static string IET_BUY = "Buy";

		public static string IET_LEAVE_EMPIRE = "Quit empire";

		public static string IET_TAB_TOPWORLD = "My league";

		public static string IET_EMPIRECHALL_DONATE_FULL = "You can'te donate more today";

		public static string IET_PLAYER_LOGIN = "Login";

		public static string IET_PLAYER_REGISTER = "Register";

		public static string IET_REGISTER = "Register";

		public static string IET_LOGIN = "Login";

		public static string IET_ACCOUNT = "Account";

		public static string IET_PASS_WORD = "Password";

		public static string IET_CONFIRM_PASS_WORD = "Confirm password";

		public static string IET_ACCOUNT_ERROR = "Invalid account";

		public static string IET_PASS_WORD_EMPTY = "Password can't be blank";

		public static string IET_PASS_WORD_DIFFERENT = "Passwords not match";

		public static string IET_REGISTER_FAILD = "Username taken";

		public static string IET_REGISTER_SUCCESS = "Registration successful";

		public static string IET_LOGIN_FAILD = "Username or password invalid";

		public static string IET_BANDING_EMAIL = "Bind email";

		public static string IET_EMAIL = "Input email";

		public static string IET_CONFIRM_EMAIL = "Confirm email";

		public static string IET_EMAIL_ERROR = "Invalid email format.";

		public static string IET_EMAIL_DIFFERENT = "Emails do not match";

		public static string IET_BtnPlayerAwards = "Rank rewards";

		public static string IET_BtnPlayerRule = "Challenge rules";

		/// <summary>
		/// One field holds the whole reward table, with rows separated by literal backslash-n
		/// markers. Ranges such as "4~10" are plain text, so changing the table means editing this
		/// string and every language type's copy of it.
		/// </summary>
		public static string IET_PlayerAwardsInfo = "First: Purple equipment box *3\\nSecond: Purple equipment box *2\\nThird: Purple equipment box *1\\n4~10: Blue equipment box *3\\n11~20: Blue equipment box *2\\n21~30: Blue equipment box *1\\n31~50: 20 Gems.";

		/// <summary>
		/// The reset time "04:00" and the VIP level are plain characters in this rule text. This
		/// class neither formats nor computes them.
		/// </summary>
		public static string IET_PlayerRuleInfo = "1. Top 20 players can challenge each other despite of SHIELD.\\n2. You can't revenge the player who challenged you.\\n3. You can only get honor if you win a challenge by 2 or 3 stars.\\n4. If you lose a challenge, you won't lose honor for it.\\n5. Each player can be challenged 3 times max each day, challenge times reset at 04:00 everyday.\\n6. Challenge will be unlocked when you reach VIP5.";

		public static string IET_LackOfStar = "No enough stars";

		public static string IET_LackOfRes = "No enough resource";

		public static string IET_GoToFight = "Continue battle";

		/// <summary>
		/// Uses {0} twice and {1} once. string.Format with "Gold" and 500 gives "Are you sure to
		/// consume Gold to upgrade? Upgrade will consume500Gold", because no spaces are added
		/// around inserted values.
		/// </summary>
		public static string IET_DLG_LEVELUP_BYRES = "Are you sure to consume {0} to upgrade? Upgrade will consume{1}{0}";

		public static string IET_Upgrade_Empire_Need = "Upgrade cost {0}:";

		public static string IET_Star = "Star";

		public static string IET_DevoteAchievement = "Empire Honor";

		public static string IET_EmpireHonerRule = "Empire honor calculation:";

		public static string IET_EmpireHonerRuleDes = "Empire honor is the sum of honor contribute by memebers of empire. Player contribute more honor if is active and have higher position in empire.";

		public static string IET_AvtivityDes = "This player is inactive, thus contributes less honor.";

		public static string IET_Days = "Day";

		public static string IET_AvtivityDes2 = "Number in brackets() is player's personal honor.";

		public static string IET_Refresh = "Refresh";

		public static string IET_Tab_RecruitChannel = "Recruit";

		public static string IET_SEND = "Send";

		/// <summary>
		/// Four items, {0} to {3}, surrounded by full-width commas. string.Format needs at least
		/// four arguments here or it throws FormatException.
		/// </summary>
		public static string IET_RECRUIT_INVITE = "{0}empire，we fight for honor，\\n invite{1}{2}heros to join us!{3}";

		public static string IET_RECRUIT_INVITE_PART1 = "{0}honor above，";

		public static string IET_RECRUIT_INVITE_PART2 = "{0}level above，";

		public static string IET_RECRUIT_INVITE_PART3 = "{0}postion will be yours!";

		public static string IET_Leave_Prompt = "Can't join previous empire in {0} hours, and can not join other empire in {1} hours, player can only join empire 3 times a week.";

		/// <summary>
		/// Five items, {0} to {4}. An argument list shorter than five makes string.Format throw
		/// FormatException, while extra arguments are ignored.
		/// </summary>
		public static string IET_RECRUIT_ASK = "I am{0}，{1}player，level{2}，honor{3}，looing for {4} empire！";

		public static string IET_IMPEACH = "Report abuse.";

		public static string IN_IID_SHIELD_DAY = "One day shield";

		public static string IN_IID_SHIELD_2DAY = "Two days shield";

		public static string IN_IID_SHIELD_WEEK = "One week shield";

		public static string IN_IID_DIAMOND_FIRST = "One time deal";

		public static string IN_IID_DIAMOND_MONTH = "Monthly gems discount";

		public static string IN_IID_DIAMOND_LIMIT = "Special sell!";

		public static string IN_IID_DIAMOND_LITTLE = "Some Gems";

		public static string IN_IID_DIAMOND_SEVERAL = "Pile of gems";

		public static string IN_IID_DIAMOND_SMALLBAG = "Bag of gems";

		public static string IN_IID_DIAMOND_LARGEBAG = "Sack of gems";

		public static string IN_IID_DIAMOND_SMALLCHEST = "Box of gems";

		public static string IN_IID_DIAMOND_LARGECHEST = "Chest of gems";

		public static string IN_IID_GOLD_LITTLE = "Fill 10% gold";

		public static string IN_IID_GOLD_SOME = "Fill 50% gold";

		public static string IN_IID_GOLD_MANY = "Fill 100% gold";

		public static string IN_IID_FOOD_LITTLE = "Fill 10% food";

		public static string IN_IID_FOOD_SOME = "Fill 50% food";

		public static string IN_IID_FOOD_MANY = "Fill 100% food";

		public static string IN_ITEM_Rare = "Item Box (Rare)";

		public static string IN_ITEM_RareBale = "Item Box (Rare) X 10";

		public static string IN_ITEM_Epic = "Item Box (Epic)";

		public static string IN_ITEM_EpicBale = "Item Box (Epic) X 10";

		public static string IN_ITEM_Bread = "Basket of bread";

		public static string IN_ITEM_BreadBale = "Basket of bread X 10";

		/// <summary>
		/// "(One time deal)" is fixed text, and {0} takes the amount: 50 gives "Extra 50
		/// Diamond(One time deal)".
		/// </summary>
		public static string IN_IN_TreasureFavorableFirst = "Extra {0} Diamond(One time deal)";

		public static string IN_IN_TreasureFavorableNext = "Extra {0} Diamond";

		/// <summary>
		/// Two items: string.Format with 30 and 10 gives "Continuous 30 days, Get 10 gem
		/// everyday.".
		/// </summary>
		public static string IN_IN_TreasureDaily = "Continuous {0} days, Get {1} gem everyday.";

		public static string IN_ITEM_ALTHORY = "Heal Potion";

		public static string IN_ITEM_ENERGY = "Campaign Token";

		public static string IN_ITEM_RESSHIED = "Resource Shield";

		public static string IN_ITEM_NOVSHIED = "Novice Shield";

		public static string IN_ITEM_HORN1 = "Request Horn";

		public static string IN_ITEM_HORN2 = "Recruit Horn";

		public static string IN_ITEM_HORN3 = "Provoke Horn";

		public static string IN_ITEM_HORN4 = "Horn";

		public static string IN_ITEM_Bronze = "Bronze Coin X 10";

		public static string IN_IID_DIAMOND_WEEKLY = "Weekly Gem";

		public static string IN_IID_IRON_LITTLE = "Fill 10% iron storage";

		public static string IN_IID_IRON_SOME = "Fill half iron storage";

		public static string IN_IID_IRON_MANY = "Fill full iron storage";

		public static string IN_ITEM_Bread_01 = "Bread";

		public static string IN_ITEM_Bread_02 = "bread";

		public static string IN_ITEM_Bread_03 = "Dark bread";

		public static string IN_ITEM_Bread_04 = "Exp scroll X10";

		public static string IN_ITEM_Bread_05 = "Advance Exp scroll X10";

		public static string IN_IID_SHIELD_4Hours = "Four hours shield";

		public static string IN_HERO_Athena = "Hero: Athena";

		public static string IN_HERO_Centurion = "Hero: Centurion";

		public static string IN_ITEM_Bread_06 = "Governor's Book";

		public static string IN_ITEM_Bread_07 = "Caesar's Book";

		public static string IN_ITEM_Bread_08 = "Emperor's Book";

		public static string IN_HERO_Anthony = "Hero: Anthony";

		public static string IN_ITEM_Lv1 = "Level 1 Item box";

		public static string IN_ITEM_Lv1Bale = "Level 1 Item box X 10";

		public static string IN_ITEM_Lv7 = "Level 7 Item box";

		public static string IN_ITEM_Lv7Bale = "Level 7 Item box X 10";

		public static string IN_ITEM_Lv15 = "Level 15 Item box";

		public static string IN_ITEM_Lv15Bale = "Level 15 Item box X 10";

		public static string IN_ITEM_Lv15OrangeDraw = "Orange blueprint box";

		public static string IN_ITEM_01resExchange = "iron giftcard";

		/// <summary>
		/// INTRO_ descriptions share their suffix with the matching short names; for example,
		/// IN_IID_SHIELD_4Hours goes with INTRO_IID_SHIELD_4Hours. That pairing exists only in the
		/// identifiers, and nothing here enforces it.
		/// </summary>
		public static string INTRO_IID_SHIELD_4Hours = "This shield can protect you from attacks of other players in limited time. If you buy more than one shield, their duration will be accumulated. Attack other players will remove your shield!";

		public static string INTRO_AID_Archer = "Hurl javelin from distance! But they are fragile so need protection!";

		public static string INTRO_AID_BombTrojans = "A trojan horse packed with explosives vanish any building in its way.";

		public static string INTRO_AID_Cavalry = "Only the rich can afford a horse and fine armor, so they can live longer!";

		public static string INTRO_AID_Centaur = "They can jump over any walls and sraight charging to towers!";

		public static string INTRO_AID_Flamen = "The eagle standard gives them the magic power to recover other troopers' health.";

		public static string INTRO_AID_Footman = "Brave and fearless!  Legion trooper is the backbone of empire army.";

		public static string INTRO_AID_Griffin = "Mysterious and noble creatures! Drop bombs ontop of your foes.";

		public static string INTRO_AID_Imperian = "Devastating damage against building but also fragile.";

		public static string INTRO_AID_Jakiro = "Flying high and proud, shower flame arrow over whomever dares to challenge her.";

		public static string INTRO_AID_Tauren = "Toughest creature from Crete maze. You have to kill them twice.";

		public static string INTRO_AID_Thief = "Fast and agile, they can steal enemies' treasure in the blink of eyes.";

		public static string INTRO_AID_Titan = "Tonight we dine in hell! ";

		public static string INTRO_BID_AlchemyFactory = "Spells are summon here to do incredible things in battlefield.";

		public static string INTRO_BID_AntiAirTower = "Shoot fireworks on any flying enemies in range. Tip: can not attack ground unit.";

		public static string INTRO_BID_Arch = "Monument for your great victories!";

		public static string INTRO_BID_ArcherTower = "Archer tower can attack ground units as well as air units with a wide attack range. Tip: During upgrading, it can not attack.";

		public static string INTRO_BID_BallistaTower = "More powerful and stronger than archer tower. But with less range.";

		public static string INTRO_BID_Barn = "Food are stored in here. Upgrade your granary to increase its capacity and HP!";

		public static string INTRO_BID_Barracks = "Recruit your troops here! Upgrade it to unlock advanced units.";

		public static string INTRO_BID_DarkOilFactory = "Mighty troops from mythos are summon here, behold!";

		public static string INTRO_BID_EmpireCastle = "Your Allies' reinforcement stationed here! They can join your attack and defense battles!";

		public static string INTRO_BID_Farm = "Food are farmed here, it can store some food until it's full.";

		public static string INTRO_BID_FireBombard = "Fire fireball which deals splash damages! But can't attack air units or ground units that are too close to it! Tip: During upgrading, it can not attack.";

		public static string INTRO_BID_GoldMine = "Gold are mined here, and it can store some gold until it's full.";

		public static string INTRO_BID_GoldStorage = "Gold are stored here.";

		public static string INTRO_BID_HellTower = "The evil force from hell melt iron into burning spring. Fully reload can support 750 rounds of attack.";

		public static string INTRO_BID_Hut = "You can't build anything without builder! More builders allow you to build multiple buildings at the same time.";

		public static string INTRO_BID_IceBombard = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";

		public static string INTRO_BID_IronStorage = "Iron resource is stored here.";

		public static string INTRO_BID_JupiterStatue = "Fire lighting bolt to anyone who dares to come close. Fast and powerful effective against both air and ground.";

		public static string INTRO_BID_Laboratory = "Superior roman engineering and military techs been researched here to improve your legion.";

		public static string INTRO_BID_MilitaryCamp = "All your army will be assembled here! If you want to field a huge army, build more camps and upgrade them";

		public static string INTRO_BID_RallyPoint = "Rally Point";

		public static string INTRO_BID_Shrine = "You can summon almighty heros to fight for you here";

		public static string INTRO_BID_Smithy = "Blacksmith has three functions, enhance, forge, decompose.";

		public static string INTRO_BID_Tavern = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";

		/// <summary>
		/// A multi-paragraph text in which each literal backslash-n marker separates a rule. The
		/// star rules are written out as prose, not derived from game values.
		/// </summary>
		public static string INTRO_BID_TownCenter = "City Center is the heart of your city.Upgrade to unlock new buildings and troops.\\n Destroy city center gives one Star; Destroy 50% of all buildings for second Star. Destroy all buildinds to win 3 Star.\\nProtect Town Center using walls, towers and traps.";

		public static string INTRO_BID_TreasureHouse = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";

		public static string INTRO_BID_Vault = "When attacked, gold vault can protect part of gold that could be looted.";

		public static string INTRO_BID_VulcanStatue = "Roman version of flame thrower! Area damage to both ground and air unit.";

		public static string INTRO_BID_Wall = "Walls can protect your city.";

		public static string INTRO_IID_SHIELD_2DAY = "No one can attack you in 2 days. But if you attack others you will lose this shield.";

		public static string INTRO_IID_SHIELD_DAY = "No one can attack you in 1 day. But if you attack others you will lose this shield.";

		public static string INTRO_IID_SHIELD_WEEK = "No one can attack you in a week. But if you attack others you will lose this shield.";

		public static string INTRO_INVITE_MSG = "Invitation Info：******";

		public static string INTRO_INVITED_MSG = "Invitation Description: \\n1, successfully accepted the invitation to receive 100 Gems reward. \\n2, Every time you invited a friend to play, you can get 10 Gems. \\n3, If the friend you invited reach LV20, you can also receive 50 Gems. \\n4,If the friend you invited reach LV35, you can receive 100 Gems. \\n5, If the friend you invited reach LV35, you can receive 200 Gems.";

		public static string INTRO_ITEM_ALTHORY = "Heal Potion can recover hero's hitpoint.";

		public static string INTRO_ITEM_Bread = "Randomly gives a bread (White, black or grape bread)";

		public static string INTRO_ITEM_Bread_01 = "Add experiences";

		public static string INTRO_ITEM_Bread_02 = "Add experiences";

		public static string INTRO_ITEM_Bread_03 = "Add experiences";

		public static string INTRO_ITEM_Bread_04 = "Contains 10 Experience scroll, each add 10 experiences to hero";

		public static string INTRO_ITEM_Bread_05 = "Contains 10 advanced Exp scroll, each add 50 experiences to hero";

		public static string INTRO_ITEM_BreadBale = "Randomly gives a bread (White, black or grape bread)";

		public static string INTRO_ITEM_Bronze = "Each coin gives 1 Lucky spin chance";

		public static string INTRO_ITEM_ENERGY = "Gives 1 Sinlge Campaign battle chance";

		public static string INTRO_ITEM_Epic = "Randomly gives a purple equipment.";

		public static string INTRO_ITEM_EpicBale = "Randomly gives a purple equipment.";

		public static string INTRO_ITEM_HORN1 = "INTRO_ITEM_HORN1";

		public static string INTRO_ITEM_HORN2 = "INTRO_ITEM_HORN2";

		public static string INTRO_ITEM_HORN3 = "INTRO_ITEM_HORN3";

		public static string INTRO_ITEM_HORN4 = "Allow you send message in gloable channel";

		public static string INTRO_ITEM_NOVSHIED = "Newbie Shield";

		public static string INTRO_ITEM_Rare = "Randomly gives a rare equipment. Rare chance gives a epic equipment.";

		public static string INTRO_ITEM_RareBale = "Randomly gives a rare equipment. Rare chance gives a epic equipment.";

		public static string INTRO_ITEM_RESSHIED = "Resource Shield";

		public static string INTRO_ITEM_VIP_HERO_HEAL = "Life potion can recover 100% HP instantly";

		public static string INTRO_TID_BigBomb = "Invisible Trojan bomb, up to 200 area damage.(Only valid for ground units)";

		public static string INTRO_TID_BigBomb_Time = "This is an enhanced version of the Trojan bomb, it will be effective in 7 days.";

		public static string INTRO_TID_Bomb = "Invisible bomb can cause samll area of damage.(Only valid for ground units)";

		public static string INTRO_TID_Bomb_Time = "This is an enhanced version of the Trojan bomb, it will be effective in 7 days.";

		public static string INTRO_TID_FireworkBomb = "Invisible anti aircraft bomb，cause area damage to air units.";

		public static string INTRO_TID_FireworkBomb_Time = "This is an enhanced version of the anti aircraft bomb, it will be effective in 7 days.";

		public static string INTRO_TID_GFireworkBomb = "Golden invisible anti aircraft bomb，cause great area damage to air units.";

		public static string INTRO_TID_GFireworkBomb_Time = "This is an enhanced version of the golden anti aircraft bomb, it will be effective in 7 days.";

		public static string INTRO_TID_GoldenBomb = "Small but powerful, causes 300 points area damage. (Only valid for ground units)";

		public static string INTRO_TID_GoldenBomb_Time = "This is an enhanced version of the golden bomb, it will be effective in 7 days.";

		public static string INTRO_TID_Trapper = "Invisible trap, it can kill any unit that triggers it except for hero and gladiator. (Only valid for ground units)";

		public static string INTRO_TID_Trapper_Time = "This is an enhanced version of the invisible trap, it will be effective in 7 days.";

		public static string INTRO_TMID_MagicFroze = "Frozen enemy units and buildings in targeted area.";

		public static string INTRO_TMID_MagicHeal = "Recover all units' hp in targeted area.";

		public static string INTRO_TMID_MagicJump = "Face high tough walls? Let's just jump!";

		public static string INTRO_TMID_MagicLighting = "Summon lighting bolts to destroy enemy buildings and units.";

		public static string INTRO_TMID_MagicRage = "Units move and attack faster in rage area.";

		public static string INTRO_HERO_Athena = "Ranged hero, throw a deadly spear with shockwave across the whole map";

		public static string INTRO_HERO_Centurion = "Destined leader, sword Whirlwind skill inflicts fatal damage to all surronding units!";

		public static string INTRO_ITEM_Bread_06 = "Gives 200 hero xp.";

		public static string INTRO_ITEM_Bread_07 = "Gives 1000 hero xp.";

		public static string INTRO_ITEM_Bread_08 = "Gives 4000 hero xp.。";

		public static string INTRO_HERO_Anthony = "Unlocked at VIP 13. Strong and powerful, he can summon Knights, Gladiators and Icaruses into battlefield.";

		public static string INTRO_ITEM_Lv1 = "Gives 1 level 1 equipment";

		public static string INTRO_ITEM_Lv1Bale = "Gives 10 level 1 equipments";

		public static string INTRO_ITEM_Lv7 = "Gives 1 level 7 equipment";

		public static string INTRO_ITEM_Lv7Bale = "Gives 10 level 7 equipments";

		public static string INTRO_ITEM_Lv15 = "Gives 1 level 15 equipment";

		public static string INTRO_ITEM_Lv15Bale = "Gives 10 level 15 equipments";

		/// <summary>
		/// The {0} sits in the recharge sentence: formatting with 30 ends the text with "Need
		/// recharge every 30 rounds shooted.".
		/// </summary>
		public static string INTRO_BID_GuardianEagle = "Shoot magic light bullets to enemy units in a large area at lightning speed. Need recharge every {0} rounds shooted.";

		public static string INTRO_BID_VipShip = "Shipments of exotic and epic items";

		public static string INTRO_ITEM_Lv15OrangeDraw = "Gives an random level 15 orange item.";

		public static string INTRO_ITEM_01resExchange = "Can be exchanged to iron";

		public static string IRT_DEFEAT = "Defeated";

		public static string IRT_EMPIREPOINTREWARD = "Honour reward";

		public static string IRT_OVERALLDAMAGE = "Overall damage";

		public static string IRT_RETURNHOME = "Return\\nHome";

		public static string IRT_SPECIALREWARD = "Special reward";

		public static string IRT_TROOPSEXPANDED = "Troops spent";

		public static string IRT_VICTORY = "Victory";

		public static string IRT_YOUGOT = "You got";

		public static string IRT_NONE = "None";

		public static string IRT_CHK_WAIT = "Authorizing";

		public static string IRT_CHK_SUCCESS = "Purchase shield succeeded.";

		public static string IRT_CHK_SHIELD_WAIT = "Waiting for shiled validation.";

		public static string IRT_NO_OPPONENT = "No Opponent Find.";

		public static string IRT_ERRORSTATUS = "Error status";

		public static string IRT_WAITING = "Waiting for battle result";

		public static string IRT_DATA_STATUS_ERROR = "Data error, please try again later";

		public static string IRT_MedalAwards = "honor Rewards";

		public static string IRT_BeChallenged = "Someone is challenging you";

		public static string IST_ARMY = "Army";

		public static string IST_BUILT = "Build\\n";

		public static string IST_DECORATIONS = "Decorations";

		public static string IST_DEFENSES = "Defenses";

		public static string IST_RESOURCES = "Resources";

		public static string IST_SHIELD = "Shield&Item";

		public static string IST_SHOP = "Shop";

		public static string IST_TREASURE = "Treasure";

		public static string IST_MAXCOUNT = "You can't build this anymore";

		public static string IST_LEVELLIMIT = "Upgrade your city center to level {0}";

		public static string IST_COOLDOWN = "Cooldown:";

		public static string IST_SHIELDCOOLDOWN = "Shield is  in cooldown, wait for {0}";

		public static string IST_WARPOINTS_LACK = "WARPOINTS_LACK";

		public static string IST_INVITE_ERROR = "Invalid invitation code, please retype.";

		public static string IST_HEROANDEQUIPMENT = "Hero & Item";

		public static string IST_REWARD_CODE_SUCCESS = "You've got gift, please check your mail.";

		public static string IST_REWARD_CODE_ERROR = "Gift redeem failed！";

		public static string IST_REWARD_CODE_REPEAT = "Gift already redeemed！";

		public static string ITEM_Warrior = "Warrior";

		public static string ITEM_WarningRequiredLv = "Can not equipment, please upgrade you level first.";

		public static string ITEM_WarningNotEquipment = "Not an equipment";

		public static string ITEM_WarningGift = "Come back later! {0}";

		public static string ITEM_WarningDifferentParts = "Equipment position not fit.";

		public static string ITEM_WarningClearCD = "Cost {0} Gems to clear CD?";

		public static string ITEM_Warlock = "Warlock";

		public static string ITEM_VBuckler = "Spartan Buckler";

		public static string ITEM_Use = "Use";

		public static string ITEM_UpgradeHint = "Please put in the equipment you want to enhance.";

		public static string ITEM_UnArm = "Remove";
		
		public static string ITEM_TopLimit = "Bag full!";

		public static string ITEM_SunNecklace = "Sun Necklace";

		public static string ITEM_SpikedNecklace = "Spiked Necklace";

		/// <summary>
		/// The attribute lines share one shape. string.Format(ITEM_Speed, 5, "+", 2) gives
		/// "Speed:[5]+2", and the square brackets stay as literal text because only braces are
		/// special.
		/// </summary>
		public static string ITEM_Speed = "Speed:[{0}]{1}{2}";

		public static string ITEM_Sort = "Sort";

		public static string ITEM_SmithyDesc = "Blacksmith";

		public static string ITEM_Skill = "Skill:[{0}]{1}{2}";

		/// <summary>
		/// Sign characters are kept as fields, so a language type can override them like any other
		/// text. If it does not, they keep their previous value.
		/// </summary>
		public static string ITEM_SignalSubtract = "-";

		public static string ITEM_SignalAdd = "+";

		public static string ITEM_Shaman = "Shaman";

		public static string ITEM_Rogue = "Rogue";

		public static string ITEM_RequiredLv = "Required Lv:";

		public static string ITEM_RequiredItems = "Required Items";

		public static string ITEM_Rate = "Rate";

		public static string ITEM_Properties = "Properties";

		public static string ITEM_Previous = "Previous";

		public static string ITEM_ObtainItems = "Obtain Items";

		public static string ITEM_NotFind = "Item {0} can not find.";

		public static string ITEM_NoSmithyHint = "Please build a blacksmith first!";

		public static string ITEM_None = "None";

		public static string ITEM_NoItem = "Has no item!";

		public static string ITEM_NoHeroWarning = "You don't have hero, please build Hero Shrine first.";

		public static string ITEM_NoHeroHint = "Can't receive item, please build Hero Shrine first.";

		public static string ITEM_NoGiftBox = "Open pack failed";

		public static string ITEM_Next = "Next";

		public static string ITEM_MaxLv = "Max Level!";

		public static string ITEM_Mage = "Mage";

		/// <summary>
		/// Three items with bracket pairs between them. string.Format with "P", "2" and "Sword"
		/// gives "Congratelation[P] obtain [2]Sword[-].", and the brackets stay around the inserted
		/// values.
		/// </summary>
		public static string ITEM_LootHint = "Congratelation[{0}] obtain [{1}]{2}[-].";

		public static string ITEM_LongHandledSword = "Great Sword";

		public static string ITEM_LegionSword = "Legion Sword";

		public static string ITEM_LegionSideShields = "Legion Shields";

		public static string ITEM_LegionArmor = "Legion Armor";

		public static string ITEM_LeftGiftBox = "GiftBox";

		public static string ITEM_Lbl_Speed = "Speed";

		public static string ITEM_Lbl_Skill = "Skill";

		public static string ITEM_Lbl_HP = "HP";

		public static string ITEM_Lbl_Exp = "Exp";

		public static string ITEM_Lbl_Defense = "Defense";

		public static string ITEM_Lbl_Attack = "Attack";

		public static string ITEM_ITEM_SliverClover = "Sliver coin";

		public static string ITEM_ITEM_GoldClover = "Gold coin";

		public static string ITEM_ITEM_BronzeClover = "Bronze coin";

		public static string ITEM_IronLeggings = "Iron Leggings";

		public static string ITEM_IronHelmet = "Iron Helmet";

		public static string ITEM_IronDesc = "can be used to enchance and forge equpiments";

		public static string ITEM_InvalidEmail = "Invalid Email!";

		public static string ITEM_INTRO_4020006 = "Randomly gives a common equipment, rare chances gives a rare equipment";

		public static string ITEM_IntegreteTip = "Get blueprint in empire campaign";

		public static string ITEM_IntegrateTip = "Get blueprint in empire campaign";

		public static string ITEM_IntegrateMaterialWarning = "You will lose the function to compound a new equipment.";

		public static string ITEM_IntegrateHint = "Please put in compound blueprint.";

		public static string ITEM_Hunter = "Hunter";

		public static string ITEM_HP = "HP:[{0}]{1}{2}";

		public static string ITEM_HeroMaxLv = "Max Level!";

		public static string ITEM_Hero = "Hero";

		public static string ITEM_GladiatorWithShield = "Gladiator Shield";

		public static string ITEM_GladiatorLeggings = "Gladiator Leggings";

		public static string ITEM_GladiatorHelmet = "Gladiator Helmet";

		public static string ITEM_GladiatorArmor = "Gladiator Armor";

		public static string ITEM_GiftUncommon = "Box of Uncommon items";

		public static string ITEM_GiftRare = "Box of Rare items";

		/// <summary>
		/// Five items, {0} to {4}, set inside full-width and ASCII brackets. string.Format needs
		/// all five arguments or it throws FormatException.
		/// </summary>
		public static string ITEM_GiftHint = "Congratulations!【{0}】opened {1}[{2}][-]，got {3}[{4}][-]！";

		public static string ITEM_GiftEpic = "Box  of Epic items";

		public static string ITEM_GiftBread = "Box of bread";

		public static string ITEM_GeneralHelmet = "General Helmet";

		public static string ITEM_Exp = "Exp:[{0}]{1}{2}";

		public static string ITEM_EnrollInfo = "You will bind the game when you enroll you account.";

		public static string ITEM_EnrollEmail = "Enroll Email";

		public static string ITEM_EnhanceSucceeded = "Enhance Successful!";

		public static string ITEM_EnhanceLv = "Level:";

		/// <summary>
		/// Made only of three format items, so the whole visible text comes from the arguments. A
		/// translation may reorder the indices but has no words of its own to change.
		/// </summary>
		public static string ITEM_EnhanceInfo = "{0}{1}{2}";

		public static string ITEM_EnhanceHint = "[{0}] enhance [{1}]{2}[-] to level {3}.";

		public static string ITEM_EnhanceFailed = "Enhance Failed!";

		public static string ITEM_EnhanceAll = "Strengthen All";

		public static string ITEM_Enhance = "Enhance";

		public static string ITEM_EMailPassword2 = "Password";

		public static string ITEM_EMailPassword = "Password";

		public static string ITEM_EmailOrPasswordIsEmpty = "Email or Password is empty!";

		public static string ITEM_EMailBinding = "Binding EMail";

		public static string ITEM_EMailAddress = "Address";

		public static string ITEM_DiscardHint = "Are you sure to discard [{0}{1}[-]]?";

		public static string ITEM_Discard = "Discard";

		public static string ITEM_DifferentPassword = "Password doesn't match";

		public static string ITEM_Destroy = "Destroy";

		public static string ITEM_Desc = "Desc";

		public static string ITEM_Defense = "Defense:[{0}]{1}{2}";

		public static string ITEM_DecomposeHint = "Please put in the quipment that you want to decompose.";

		public static string ITEM_Decompose = "Decompose";

		public static string ITEM_CWeapon = "Weapon";

		public static string ITEM_CShield = "Shield";

		public static string ITEM_CrystalNecklace = "Crystal Necklace";

		public static string ITEM_Countdown = "Cooldown...";

		public static string ITEM_Continue = "Continue";

		public static string ITEM_Congratulation = "Congratulation";

		public static string ITEM_CompoundHint = "[{0}] compound [{1}]{2}[-].";

		public static string ITEM_CompoundDesc = "Can be used to forge high level equpiments";

		public static string ITEM_Compound = "Forge";

		public static string ITEM_CNecklace = "Necklace";

		public static string ITEM_ClearCD = "Clear CD";

		public static string ITEM_Classes = "Classes:";

		public static string ITEM_CHead = "Head";

		public static string ITEM_CFeet = "Leg";

		public static string ITEM_CDTime = "CoolDown Time";

		public static string ITEM_CConsumable = "Consumable";

		public static string ITEM_CChest = "Chest";

		public static string ITEM_Category = "Type:";

		public static string ITEM_BuyBagCapacity = "Buy Bag Capacity";

		public static string ITEM_BtnEnroll = "Enroll";

		public static string ITEM_BtnChange = "Change";

		public static string ITEM_BtnCancel = "Cancel";

		public static string ITEM_BtnBinding = "Binding";

		public static string ITEM_BrandDesc = "Add experiences";

		public static string ITEM_Books = "Blueprint";

		public static string ITEM_Book = "Blueprint";

		public static string ITEM_Blacksmithshop = "Blacksmith";

		public static string ITEM_BindingInfo = "Binding email {0}.";

		public static string ITEM_BindingFailed = "Binding Failed!";

		public static string ITEM_BagFullHint = "Bag is full!";

		public static string ITEM_Bag = "Bag";

		public static string ITEM_Attack = "Attack:[{0}]{1}{2}";

		public static string ITEM_AssassinationDagger = "Assassination Dagger";

		/// <summary>
		/// The arrow glyphs are stored as text, so a language type can override them like any
		/// field. Non-ASCII characters like these are stored unchanged as UTF-16.
		/// </summary>
		public static string ITEM_ArrowUp = "▲";

		public static string ITEM_ArrowDown = "▼";

		public static string ITEM_ArmyHelmet = "Legion Helmet";

		public static string ITEM_ArmyBoots = "Legion Boots";

		public static string ITEM_Armed = "Equiped";

		public static string ITEM_Arm = "Equip";

		public static string ITEM_05bread = "Advanced exp scroll";

		public static string ITEM_04bread = "Exp scroll";

		public static string ITEM_03bread = "Dark bread";

		public static string ITEM_02bread = "bread";

		public static string ITEM_01Iron = "Iron";

		public static string ITEM_01bread = "Bread";

		public static string ITEM_INTRO_5010001 = "broze coin";

		public static string ITEM_BronzeClover = "Bronze coin";

		public static string ITEM_SliverClover = "Sliver coin";

		public static string ITEM_INTRO_5010002 = "Sliver coin";

		public static string ITEM_GoldClover = "Gold coin";

		public static string ITEM_INTRO_5010003 = "Gold coin";

		public static string ITEM_HeroTimeCard = "Life potion";

		public static string ITEM_EnergyCard = "Energy";

		public static string ITEM_GoldShield = "Resource shield";

		public static string ITEM_NoviceShield = "Novice shield";

		public static string ITEM_HornRequest = "Request Horn";

		public static string ITEM_HornProvoke = "Provoke Horn";

		public static string ITEM_HornInvite = "Life potion can restore the heros full heath";

		public static string ITEM_INTRO_2020001 = "Hero Time Card";

		public static string ITEM_INTRO_2020002 = "Energy Card";

		public static string ITEM_INTRO_2020003 = "Resource Shield";

		public static string ITEM_INTRO_2020004 = "Novice Shield";

		public static string ITEM_INTRO_2030001 = "ITEM_INTRO_2030001";

		public static string ITEM_INTRO_2030002 = "ITEM_INTRO_2030002";

		public static string ITEM_INTRO_2030003 = "ITEM_INTRO_2030003";

		public static string ITEM_INTRO_2030004 = "ITEM_INTRO_2030004";

		public static string ITEM_Name_4020007 = "Champion Gift box";

		public static string ITEM_06bread = "Governor's Book";

		public static string ITEM_07bread = "Caesar's Book";

		public static string ITEM_08bread = "Emperor's Book";

		public static string ITEM_InvalidItem = "Hero Lv. Doesn't meet minimum request of this requirement.";

		public static string ITEM_Name_4020008 = "Lv.1 equipment box";

		public static string ITEM_Name_4020009 = "Lv.7 equipment box";

		public static string ITEM_Name_4020010 = "Lv.15 equipment box";

		public static string ITEM_RewardCode = "Input gift code:";

		public static string ITEM_HornWorld = "Horn World";

		public static string ITEM_INTRO_4020007 = "Randomly gives an epic equipment.";

		public static string ITEM_Name_4020011 = "Name_4020011";

		public static string ITEM_INTRO_4020011 = "INTRO_4020011";

		public static string ITEM_BLESS_UI_ENOUGH = "BLESS_UI_ENOUGH";

		public static string ITEM_BLESS_BAG_ENOUGH = "BLESS_BAG_ENOUGH";

		public static string ITEM_BLESS_NO_RES = "BLESS_NO_RES";

		public static string ITEM_BLESS_COMPOSE_SETTING_GREEN = "BLESS_COMPOSE_SETTING_GREEN";

		public static string ITEM_BLESS_COMPOSE_SETTING_BLUE = "BLESS_COMPOSE_SETTING_BLUE";

		public static string ITEM_BLESS_COMPOSE_SETTING_MAGENTA = "BLESS_COMPOSE_SETTING_PURPLE";

		public static string ITEM_BLESS_COMPOSE_SETTING_YELLOW = "BLESS_COMPOSE_SETTING_YELLOW";

		public static string ITEM_BLESS_NO_VIP_TIMES = "BLESS_NO_VIP_TIMES";

		public static string ITEM_BLESS_SUMMON_NO_RES = "BLESS_SUMMON_NO_RES";

		public static string ITEM_BLESS_EQUIP_SAME_TYPE = "Same type blessing can't be equiped together.";

		public static string ITT_ARMOR = "Armor";

		public static string ITT_DAMAGE = "Damage";

		public static string ITT_DAMAGETYPE = "Damage type";

		public static string ITT_FAVORITETARGET = "Priority";

		public static string ITT_FINISHNOW = "Finish now";

		public static string ITT_HOUSINGSPACE = "Population";

		public static string ITT_HP = "Hitpoint";

		public static string ITT_LEVEL = "Level";

		public static string ITT_MOVEMENT = "Move speed";

		public static string ITT_NOMORESPACE = "Not enough population space";

		public static string ITT_LEVELLIMIT = "barrack level\\n{0} required";

		public static string ITT_TARGETTYPE = "Target type";

		public static string ITT_TIP = "Tips: Spend Gem to complete the training immediately！";

		public static string ITT_TIP_STOPPED = "All camps are full!";

		public static string ITT_TITLE = "Train";

		public static string ITT_TOTALTIME = "Total time";

		public static string ITT_TRAININGCOST = "Training cost";

		public static string ITT_TRAININGTIME = "Training time";

		public static string ITT_CAPACITY = "Capacity:{0}/{1}";

		public static string ITT_STOPPED = "Stopped";

		public static string ITT_REGTIME = "Recovery time";

		public static string ITT_RecoverRange = "Min rest damage";

		public static string ITT_Accelerate = "Boost";

		public static string ITT_Accelerating = "Boosting";

		public static string ITT_MAGIC_LEVEL_LIMIT = "Need Lv.{0}\\n Spell Altar to train";

		public static string ITT_MAGIC_TIP = "Attention! Remove spell from queue only get 50% cost back";

		public static string ITT_MAGIC_NOMORESPACE = "Spell Altar is full";

		public static string ITT_CANCEL_TIP = "Remove spell from queue only get 50% cost back";

		public static string ITT_CANCEL_TITLE = "Sure？";

		public static string ITT_MAGIC_TITLE = "Spell Altar";

		public static string ITT_TRAIN_DAMAGE = "Total damage";

		public static string ITT_TRAIN_HEAL = "Total heal";

		public static string ITT_TRAIN_ADD_SPEED = "Increase speed";

		public static string ITT_TRAIN_TIME = "Spell duration";

		public static string ITT_TRAIN_ADD_DAMAGE = "Increase attack";

		public static string ITT_MAGIC_TRAIN = "Spell!";

		public static string ITT_MAGIC_LOCK = "Coming soon！";

		public static string ITT_MAGIC_TIP_STOPPED = "Spell Altar is full！";

		public static string ITT_MAGIC_TIP_DIAMOND = "Hint: use gem to finish spell manufacture immediately";

		public static string ITT_DARK_LEVELLIMIT = "Need Lv.{0}\\nIron Barrack required";

		public static string ITT_VIP_SHIP = "VIP Ship";

		public static string ITT_BLESSING = "BLESSING";

		public static string LAB_MAXLEVEL = "Max Level";

		public static string LAB_REQUIREHIGHLEVEL = "Academy Level\\n{0} Required";

		public static string LAB_MAXLEVELWARING = "Max level Reached!";

		public static string LAB_REQUIREHIGHLEVELWARING = "Level {0}Academy Required!";

		public static string Lottery_BtnBroze = "Bronze";

		public static string Lottery_BtnSliver = "Sliver";

		public static string Lottery_BtnGold = "Gold";

		public static string Lottery_Title = "Lucky Spin";

		public static string Lottery_NextRenewalTime = "Refresh in {0}";

		public static string Lottery_SlotHint = "1 Can be purchased in shop. \\n2 Daily reward in mail.";

		public static string Lottery_SlotSingle = "Single";

		public static string Lottery_SlotTenTimes = "SlotTens";

		public static string Lottery_Error = "Slot Failed";

		public static string Lottery_Prompt = "Remind";

		public static string Lottery_PurchaseHint = "Buy more coin from shop?";

		public static string Lottery_Congratulation = "Congratulation";

		public static string MM_DIOMAND = "Gem";

		public static string MM_MAX = "Max:";

		public static string MM_WORKER = "Builder";

		public static string MM_BATTLE = "Battle!";

		public static string MM_SHOP = "Shop";

		/// <summary>
		/// The 50% refund figure is written into the text itself. Nothing in this class reads it
		/// from game data or keeps it in step with anything.
		/// </summary>
		public static string MSG_CANCELUPGRADE = "Cancel upgrade will only refund 50% resources.";

		public static string MSG_CANCELUPGRADETITLE = "Cancel upgrade";

		public static string MSG_CANCELBUILD = "Cancel build will only refund 50% resources.";

		public static string MSG_CANCELBUILDTITLE = "Cancel build";

		public static string MSG_PURCHASESUCCESS = "Purchase {0} success.";

		public static string MSG_PURCHASEFAILD = "Purchase {0} failed.";

		public static string MSG_LEVELUP = "Level Up!";

		public static string MSG_CANNOTINVITEPLAYER = "You can't invite player, because you are only a member or your empire has closed.";

		/// <summary>
		/// Three items: string.Format with "Wall", 10 and "Gold" gives "Sell Wall for 10 Gold?".
		/// </summary>
		public static string MSG_SUREFORSELL = "Sell {0} for {1} {2}?";

		public static string MSG_SUREFORSELLTITLE = "Are you sure?";

		public static string MSG_JOINUNIONFAILURE = "Fail to join that empire";

		public static string MSG_WAITING = "Processing...";

		public static string MSG_INPUTFEEDBACK = "Please type your feedback here.";

		public static string MSG_NOFEEDBACK = "You have no feedback.";

		public static string MSG_FINISHFEEDBACK = "You feedback has been commited.";

		public static string MSG_BLESS_SUMMON_TITLE = "Summon";

		public static string MSG_BLESS_SUMMON_MSG = "Use {0} to summon hero?";

		/// <summary>
		/// Contains two consecutive backslash-n markers and full-width parentheses. All of these
		/// are stored verbatim, so the value has four marker characters where two line breaks might
		/// be expected.
		/// </summary>
		public static string MSG_GM_TIP = "Welcome to global chat.\\n Please be repectctful and polite. Offensive behavior is not tolerated. \\n\\nDo not share any private information（email,phone,address,passwords）！";

		/// <summary>
		/// Starts with a bracket code and wraps a word in angle brackets. Both are copied as
		/// ordinary characters, and string.Format leaves them alone.
		/// </summary>
		public static string MSG_GM_BANNED_MSG = "[961717]to report inappropriate behavior, tap on the offending message and choose <Report>";

		public static string MSG_INPUT_IS_EMPTY = "Please input!";

		public static string MSG_BLESS_COMPOSE_SETTING = "Quick combine will consume all extra Blessing you don't need. \\n Choose\\nthe Blessing you want enhanceed.";

		public static string MSG_BLESS_COMPOSE_TIP_TITLE = "Combine tips";

		/// <summary>
		/// Items {0}, {1} and {2} are interleaved with [FFFFFF] codes. Formatting with three
		/// arguments keeps each code directly before the words that follow it.
		/// </summary>
		public static string MSG_BLESS_COMPOSE_TIP_MSG = "{0} [FFFFFF]will consume{1}\\n[FFFFFF]for{2}experience";

		public static string MSG_BLESS_VIP_COMPOSE_TIP_MSG = "Auto consume all blessing in stock.\\n (will enchance one highest level blessing)";

		public static string NAMEQUEST_1NAME = "Rome is not built in one day, build a goldmine first!";

		public static string NAMEQUEST_2NAME = "We need a gold vault to store gold!";

		public static string NAMEQUEST_3NAME = "Let's build a farm for our soldiers.";

		public static string NAMEQUEST_4NAME = "Build a granary to store food. ";

		public static string NAMEQUEST_5NAME = "Upgrade city center to level 2.";

		public static string NAMEQUEST_6NAME = "We need more gold, build another mine.";

		public static string NAMEQUEST_7NAME = "We need another gold vault to store gold!";

		public static string NAMEQUEST_8NAME = "Let's build a new farm!";

		public static string NAMEQUEST_9NAME = "We need a new granary to store more food!";

		public static string NAMEQUEST_10NAME = "Build a ballista to defend us!";

		public static string NAMEQUEST_11NAME = "Upgrade two goldmines to level 3.";

		public static string NAMEQUEST_12NAME = "Upgrade two gold vault to level 2.";

		public static string NAMEQUEST_13NAME = "Upgrade two farms to level 3.";

		public static string NAMEQUEST_14NAME = "Upgrade two granarys to level 2.";

		public static string NAMEQUEST_15NAME = "Use Gems to upgrade our city center to level 3.";

		public static string NAMEQUEST_16NAME = "Let's upgrade a granary to level 4 before 1st battle!";

		public static string NAMEQUEST_17NAME = "Upgrade barrack to level 3 to unlock more units.";

		public static string NAMEQUEST_18NAME = "Build a new camp to hold more soldiers.";

		public static string NAMEQUEST_19NAME = "Build a Hero Shrine to call your 1st hero.";

		public static string NAMEQUEST_20NAME = "Train some soldiers for our epic expedition.";

		public static string NAMEQUEST_21NAME = "Need friends? Rebuild empire castle to join an empire!";

		public static string NAMEQUEST_22NAME = "Train more soldiers to win a glory victory!";

		/// <summary>
		/// Traced with 2, string.Format gives "Have2 LV3 or higher level gold vault", because the
		/// item directly follows "Have" with no space.
		/// </summary>
		public static string NAMEQUEST_23NAME = "Have{0} LV3 or higher level gold vault";

		public static string NAMEQUEST_24NAME = "Have{0} LV2 or higher level camp";

		public static string NAMEQUEST_25NAME = "Have{0} LV3 or higher level granary";

		public static string NAMEQUEST_26NAME = "Build Academy";

		public static string NAMEQUEST_27NAME = "Have {0} gold mine";

		public static string NAMEQUEST_28NAME = "Have {0} wall";

		public static string NAMEQUEST_29NAME = "Have {0} farm";

		public static string NAMEQUEST_30NAME = "Have {0} barrack";

		public static string NAMEQUEST_31NAME = "Have {0} LV5 or higher level gold mine";

		public static string NAMEQUEST_32NAME = "Have {0} LV3 or higher level barrack";

		public static string NAMEQUEST_33NAME = "Have{0} LV5 or higher level farm";

		public static string NAMEQUEST_34NAME = "Have{0} fire catapult";

		/// <summary>
		/// NAMEQUEST_35, 45, 58 and 66 share one pattern under different keys. The level comes in
		/// through {0}: 4 gives "Upgrade city center to LV4".
		/// </summary>
		public static string NAMEQUEST_35NAME = "Upgrade city center to LV{0}";

		public static string NAMEQUEST_36NAME = "Have {0} wall";

		public static string NAMEQUEST_37NAME = "Have {0} gold mine";

		public static string NAMEQUEST_38NAME = "Have {0} barrack";

		public static string NAMEQUEST_39NAME = "Have {0} farm";

		public static string NAMEQUEST_40NAME = "Have {0} archer tower";

		public static string NAMEQUEST_41NAME = "Have {0} LV5 or higher gold vault";

		public static string NAMEQUEST_42NAME = "Have {0} ballista";

		public static string NAMEQUEST_43NAME = "Have {0} LV5 or higher level granary";

		public static string NAMEQUEST_44NAME = "Have {0} LV5 or higher level barrack";

		public static string NAMEQUEST_45NAME = "Upgrade city center to LV{0}";

		public static string NAMEQUEST_46NAME = "Have {0} wall";

		public static string NAMEQUEST_47NAME = "Have {0} gold mine";

		public static string NAMEQUEST_48NAME = "Have {0} greek fire";

		public static string NAMEQUEST_51NAME = "Have {0} farm";

		public static string NAMEQUEST_52NAME = "Have {0} ballista";

		public static string NAMEQUEST_53NAME = "Have {0} LV6 or higher level gold vault";

		public static string NAMEQUEST_54NAME = "Have {0} archer tower";

		public static string NAMEQUEST_55NAME = "Have {0} LV6 or higher level granary";

		public static string NAMEQUEST_56NAME = "Have{0} fire catapult";

		public static string NAMEQUEST_57NAME = "Have {0} Anti-air tower";

		public static string NAMEQUEST_58NAME = "Upgrade city center to Lv{0}";

		public static string NAMEQUEST_59NAME = "Have {0} wall";

		public static string NAMEQUEST_60NAME = "Have {0} gold mine";

		public static string NAMEQUEST_61NAME = "Have {0} ballista";

		public static string NAMEQUEST_62NAME = "Have {0} farm";

		public static string NAMEQUEST_63NAME = "Have {0} greek fire";

		public static string NAMEQUEST_64NAME = "Have {0} LV7 or higher level gold vault";

		public static string NAMEQUEST_65NAME = "Have {0} LV7 or higher level granary";

		public static string NAMEQUEST_66NAME = "Upgrade city center to LV{0}";

		public static string NAMEQUEST_67NAME = "Have {0} wall";

		public static string NAMEQUEST_68NAME = "Have {0} archer tower";

		public static string NAMEQUEST_69NAME = "Have {0} LV8 or higher level gold vault";

		public static string NAMEQUEST_70NAME = "Have {0} ballista";

		public static string NAMEQUEST_71NAME = "Have {0} Anti-air tower";

		public static string NAMEQUEST_72NAME = "Have {0} LV8 or higher level granary";

		public static string NAMEQUEST_73NAME = "Have {0} Tesla tower";

		public static string NAMEQUEST_COMPLETE = "Quest completed,click to get awards!";

		public static string NAMEQUEST_GO = "Go";

		/// <summary>
		/// Starts with a bracket code and then the sentence: string.Format(NT_DEMOTE, "Q") gives
		/// "[FF0000]was demoted to Member by Q".
		/// </summary>
		public static string NT_DEMOTE = "[FF0000]was demoted to Member by {0}";

		public static string NT_JOIN = "[00FF00]joined the empire";

		public static string NT_KICK = "[FF0000]was kicked by {0}";

		public static string NT_LEFT = "[FF0000]has left the empire";

		public static string NT_PRMOTECAESAR = "[00FF00]was promoted to Caesar";

		/// <summary>
		/// Two items placed back to back with a space: "X" and "Y" give "[00FF00]was promoted to
		/// Elder by X Y".
		/// </summary>
		public static string NT_PRMOTEELDER = "[00FF00]was promoted to Elder by {0} {1}";

		public static string NT_PRMOTEPRAETOR = "[00FF00]was promoted to Praetor by {0} {1}";

		public static string OH_FULL = "Full!";

		public static string OH_REQUEST = "Request";

		public static string OH_TRAIN = "Train";

		public static string OH_RESEARCH = "Research";

		public static string OH_CALL = "Hero";

		public static string OH_BuyHero = "Buy Hero";

		public static string OM_ABOUT = "About";

		/// <summary>
		/// The language names are themselves translated. After SetLanguage copies a language type
		/// that declares OM_ENGLISH, this option reads in that language. After a switch back to
		/// "EN", the snapshot restores "English".
		/// </summary>
		public static string OM_BRAZIL = "Portuguese";

		public static string OM_CHINA = "Chinese";

		public static string OM_CHOOSELANGUAGE = "Choose Language";

		public static string OM_ENGLISH = "English";

		public static string OM_FRANCE = "French";

		public static string OM_GERMANY = "German";

		public static string OM_HELP = "Help";

		public static string OM_ITALY = "Italian";

		public static string OM_KOREA = "Korean";

		public static string OM_LANGUAGE = "Language";

		public static string OM_LOGIN = "Login";

		public static string OM_LOGOUT = "Logout";

		public static string OM_MUSIC = "Music";

		public static string OM_WAIT = "Waiting";

		public static string OM_OFF = "Off";

		public static string OM_ON = "On";

		public static string OM_OPTIONS = "Options";

		public static string OM_SOUND = "Sound";

		public static string OM_SPAIN = "Spanish";

		public static string OM_USERID = "UserID";

		public static string OM_LOADING = "Loading";

		public static string OM_TUTORIALNAME = "Bandit";

		public static string OM_INVITED_NUM = "Successfully invited players";

		public static string OM_INVITATION_SUBMIT = "Submit";

		public static string OM_INVITATION_INPUT = "Input invitation code";

		public static string OM_INVITATION_MY_CODE = "My invitation code";

		public static string OM_INVITATION_CODE = "Accept invitation from friend";

		public static string OM_LEADERBOARD = "Leaderboard";

		public static string OM_GAMECENTERTIP = "Login to game center, You can play on different devices";

		public static string OM_LOGOUT_MSG = "Logout? you need relaunch this app to select another server";

		public static string OM_TopEmpireHint = "Reward Iron";

		public static string OM_RUSSIA = "Russia";

		public static string OM_CHINATR = "Chinese(Traditional)";

		public static string OM_Change = "Change";

		public static string PM_CANCEL = "Cancel";

		public static string PM_OK = "OK";

		public static string PM_COLLECT = "Collect";

		public static string PM_INFO = "Info";

		public static string PM_REQUESTARMY = "Request Troops";

		public static string PM_CASTLEFULL = "Castle Full";

		public static string PM_UPGRADE = "Upgrade";

		public static string PM_COMINGSOON = "Coming Soon";

		public static string PM_EMPIRE = "Empire";

		public static string PM_REMOVE = "Remove";

		public static string PM_NEXTREQUEST = "Next Request";

		public static string PM_SELL = "Sell";

		public static string PM_SELECTVOL = "Row";

		public static string PM_CONFIRMUPGRADE = "Are you sure to spend these resources?";

		public static string PM_REPAIR = "Repair";

		public static string PM_REPAIRALL = "Repair All";

		public static string PM_RECEIVE = "Receive";

		public static string PM_SKIP = "Skip";

		public static string PM_ROTATE = "Rotate";

		public static string PM_Reload = "Reload";

		public static string PM_Shifter = "Shifter";

		public static string PM_SingleAttack = "SingleAttack";

		public static string PM_MultiAttack = "MultiAttack";

		public static string PM_Reloaded = "Reloaded";

		public static string PM_SelectLvVol = "Same Level";

		public static string PMT_BUY_BUGLES = "Please buy more horns from shop.";

		public static string PMT_BLOCKED_MESSAGE = "Blocked {0} message for {1}.";

		public static string PMT_MESSAGE_BUSY = "Don't send msg too quickly, please waiting for {0} seconds.";

		public static string PMT_JOIN_GUILD = "Please join an empire first!";

		public static string PMT_NoTimesLeft = "Already joined Empire {0} times this week，can't join.";

		public static string PMT_TimeNotReach = "You can join empires after {0}";

		/// <summary>
		/// The titles are numbered 1 to 10. Characters such as the trailing space in
		/// POSITION_POSITION_5 are part of the stored value and are returned as-is.
		/// </summary>
		public static string POSITION_POSITION_1 = "Centurion";

		public static string POSITION_POSITION_2 = "Chief Centurion";

		public static string POSITION_POSITION_3 = "Praefectus Castrorum";

		public static string POSITION_POSITION_4 = "Senior Praefectus Castrorum";

		public static string POSITION_POSITION_5 = "Tribunus ";

		public static string POSITION_POSITION_6 = "Legatus";

		public static string POSITION_POSITION_7 = "Legatus Pro Praetore";

		public static string POSITION_POSITION_8 = "Consul";

		public static string POSITION_POSITION_9 = "Proconsu";

		public static string POSITION_POSITION_10 = "Caesar";

		/// <summary>
		/// Two adjacent items with no separator: string.Format with 5 and "Gem" gives "Received
		/// 5Gem!".
		/// </summary>
		public static string Pingcoo_RewardHint = "Received {0}{1}!";

		public static string Pingcoo_Title = "Message";

		public static string Pingcoo_Desc = "Watch Ad vidoe for free gems\\nVip{0} above can get free gem directly.";

		public static string Pingcoo_AdName = "Free";

		public static string Pingcoo_Desc_Award = "Claim free gem.";

		public static string Pvp_BtnChallenge = "Challenge";

		public static string Pvp_OppInBattle = "Player is in Battle…";

		public static string Pvp_OppBeAttacked = "Player is been Attacked";

		public static string Pvp_OutOfChallenge = "Out of challenge ";

		public static string Pvp_MoreDefeateds = "Player have lose {0} times in challenge";

		public static string Pvp_InSheild = "In sheild protection";

		public static string Pvp_BuyChallenge = "Use {0} gem to buy challenge";

		public static string Pvp_NoMoney = "Not enough Gems!";

		public static string Pvp_LeftTimes = "Chance left {0}/{1}";

		public static string Pvp_NoPrivilege = "VIP level not enough!";

		public static string Pvp_Enough = "No chance left.";

		public static string Pvp_PlayerBeAttack = "Someone is challenging you.";

		public static string Pvp_StrategyTitle = "Guide";

		public static string Pvp_LoseAcheiveHint = "You was challenged by {0} and lose {1} acheive.";

		/// <summary>
		/// RT_DIAMOND reads "Gem", the same text as MM_DIOMAND and RT_ names elsewhere, yet each is
		/// its own field and is copied separately on a switch.
		/// </summary>
		public static string RT_DIAMOND = "Gem";

		public static string RT_FOOD = "Food";

		public static string RT_GOLD = "Gold";

		public static string RT_WARPOINTS = "WarPoints";

		public static string RT_IRON = "Iron";

		public static string SBM_FACEBOOKNOTAVAILABE = "Facebook is not available.";

		public static string SBM_SNSLOGINSUCCESS = "Login success.";

		public static string SBM_SNSBINDSUCCESS = "Game has bind with this account.";

		public static string SBM_SINA = "Sina";

		public static string SBM_SINANOTAVAILABE = "Sina is not available.";

		public static string SBM_NEWGAME = "Do you want to create a new game with this account?";

		public static string SBM_LOSTDATA = "You will lost current game data !";

		public static string SBM_LOADBINDGAME = "Do you want to load the game bind with this account?";

		public static string SBM_LOSTCONNECT = "Connection lost";

		public static string SBM_WARNING = "Warning";

		public static string SBM_91Passport = "SBM_91Passport";

		public static string SBM_91Platform = "SBM_91Platform";

		public static string SBM_JFPlatform = "SBM_JFPlatform";

		public static string SCM_NOATTACKFORONLINE = "Can't attack! Player is online now!";

		public static string SCM_NOATTACKFORSHIELD = "Can't attack! City has active shield!";

		public static string SCM_NOATTACKFORUNDERATTACK = "Can't attack! Player is under attack!";

		/// <summary>
		/// Items appear in reverse order. string.Format(SCM_RECIEVEDOLDIER, "P", "Knight", 3) gives
		/// "You recieve level 3 Knight form P", so three arguments are required even though the
		/// text reads them backwards.
		/// </summary>
		public static string SCM_RECIEVEDOLDIER = "You recieve level {2} {1} form {0}";

		public static string SCM_TROOPREQUEST = "[00FF00]Troops request was sent!";

		public static string SCM_SELECTSOLDIER = "Select a soldier!";

		public static string SCM_INVALIDLOCTION = "Invalid location! Tap on an empty area!";

		public static string SCM_BUILDMOREGOLD = "Build more or upgrade existing Gold Storages!";

		public static string SCM_BUILDMOREBARN = "Build more or upgrade existing Granaries!";

		public static string SCM_CAMPFULL = "All camps are full!";

		public static string SCM_INVTEJOIN = "{0} invite you to join his empire, Plesae check mails.";

		public static string SCM_SENDINVTESUCCESS = "Empire invition had been sent.";

		public static string SCM_SENDINVTEFAIL = "You had already sent the invition .";

		public static string SCM_INPUTNAME = "Please input the name.";

		public static string SCM_NOARMY = "You should train some soldiers first.";

		public static string SCM_NOREADYARMY = "All your soldiers have been sent out.";

		public static string SCM_DIFFERENTUNIT = "Select other units";

		public static string SCM_NOTENOUGHDIOMAND = "Gems not enough!";

		public static string SCM_NOTENOUGHVOLUME = "Allied castle not enough capacity!";

		public static string SCM_CASTLEFULL = "Empire Castle is full!";

		public static string SCM_WAITFORDONATE = "You need to wait before requesting more reinforcements.";

		public static string SCM_REPIRECASTLE = "You need to repair your empire castle first.";

		public static string SCM_ALREADYCASTLE = "You had join the empire already.";

		public static string SCM_InvalidName = "Invalid name!";

		public static string SCM_SoldierAwards = "Get {0} {1} from soldier!";

		public static string SCM_MaxSoldiers = "Max awards reached";

		public static string SCM_BUILDMOREIRON = "Iron storage limit too low, please build or upgrade your Iron Storage.";

		public static string SCM_ChatTownLvLimit = "City center level 5 required.";

		public static string SCM_CloseAppTip = "Swith account or logoff, please restart.";

		public static string SCM_CreateUnionFailed = "Create Empire failed";

		public static string SENDSOLDIER_01 = "Donated Troops:";

		public static string SENDSOLDIER_02 = "{0} left";

		public static string SHARE_SHARE = "Share";

		public static string SHARE_SHARE_ERROR = "Share to {0} error";

		public static string SHARE_SHARE_COMPLETE = "Share to {0} complete";

		public static string SHARE_SHARE_CANCEL = "Share to {0} cancel";

		public static string SHARE_SinaWeibo = "Sina Weibo";

		public static string SHARE_TecentWeibo = "Tecent Weibo";

		public static string SHARE_Renren = "Renren";

		public static string SHARE_Wechat = "WeChat";

		public static string SHARE_WechatMoments = "WeChat moments";

		public static string SHARE_QZone = "QZone";

		public static string SHARE_Douban = "Douban";

		public static string SHARE_SHARE_INCSCREENSHOT = "Include screenshot";

		public static string SHARE_SHARE_TOWNCAPTURE = "My city";

		public static string SHARE_SHARE_BATTLECAPTURE = "My battle";

		public static string SHARE_SHARE_INPUTCODE = "Input invitation code to get top level purple equipment";

		/// <summary>
		/// Unit names use the SN_ prefix. SN_IMPERIAN and BN_BALLISTA both read "Ballista" but stay
		/// separate keys that translate independently.
		/// </summary>
		public static string SN_ARCHER = "Velite";

		public static string SN_FOOTMAN = "Legionnaire";

		public static string SN_GRIFFIN = "Griffin";

		public static string SN_THIEF = "Thief";

		public static string SN_TROJAN = "Trojan Bomb ";

		public static string SN_JAKIRO = "Icarus";

		public static string SN_CAVALRY = "Knight";

		public static string SN_IMPERIAN = "Ballista";

		public static string SN_FLAMEN = "Aquilifer";

		public static string SN_TITAN = "Gladiator";

		public static string SN_MAGIC_LIGHT = "Lighting spell";

		public static string SN_MAGIC_HEAL = "Heal spell";

		public static string SN_MAGIC_RAGE = "Rage spell";

		public static string SN_MAGIC_JUMP = "Jump spell";

		public static string SN_MAGIC_FROZE = "Freeze spell";

		public static string SN_TAUREN = "Minortaur";

		public static string SN_CENTAUR = "Centaur";

		public static string SP_CHAR = "豆刷";

		/// <summary>
		/// Stage descriptions pair with the SSN_ stage names by number. The recommended level
		/// ranges are text only and are not checked anywhere in this class.
		/// </summary>
		public static string SSD_Stage1 = "Caesar led the troops repulsed Helvetia (recommend player citycenter level: 1-2)";

		public static string SSD_Stage2 = "Caesar defeat Germanic tribe harassment and protect allies.(recommend player citycenter level: 3)";

		public static string SSD_Stage3 = "Caesar led his troops won a citical defensive battle facing Belgian trib's raid.(recommend player citycenter level: 4-5)";

		public static string SSD_Stage4 = "Caesar defeat Gaules in the west.(recommend player citycenter level: 6-7)";

		public static string SSD_Stage5 = "Caesar failed for the first time because he was not familiar with the enemies tactic(recommend player citycenter level: 7-8)";

		public static string SSN_Stage1 = "Entering the Gaul";

		public static string SSN_Stage2 = "Battle of Germania";

		public static string SSN_Stage3 = "Unruffled";

		public static string SSN_Stage4 = "Pursuit";

		public static string SSN_Stage5 = "Landing Britain";

		public static string STRATEGY_Title01 = "Units";

		/// <summary>
		/// Lists unit names as prose instead of reading the SN_ fields. Renaming a unit in its SN_
		/// field leaves this text unchanged.
		/// </summary>
		public static string STRATEGY_Info01 = "There are 10 units in barrack : \\n Legionaries, velites, thief, knight,trojan bomb, griffin, ballista, Icarus and gladiator. \\n Each unit has its own strength and weakness, click the exclamation button to view details.";

		public static string STRATEGY_Title02 = "Defense building";

		public static string STRATEGY_Info02 = "There are 10 types of defense facility in shops defensive options displayed are: \\n Archer tower, flame catapult, wall, ballista, greek fire, tesla tower, anti air tower,guardian eagle, hell tower and many traps. \\n Different defense facilities have different attack priority target. Click the exclamation button to view details.";

		public static string STRATEGY_Title03 = "Early stage tips";

		public static string STRATEGY_Info03 = "After finishing newbie tasks, you need to upgrade your city center to level 3, the key to victory is second military camp, second camp will allow you to train more soldiers. After that it will be easier for you to attack other players. \\n For player at level 3-5, you are familiar with the game, no need to pay much attention to honor(eagle symbol = hornor), when you attack other players, pay more attention on how much resource you can get. Increare your defensive as much as you can, upgrade your barracks and academy, only after consolidating your defense, then upgrade your city center safely.";

		public static string STRATEGY_Title04 = "3 Stars for attack and defense";

		public static string STRATEGY_Info04 = "Criteria for winning stars, destroy 50% buildings gives 1 star, destroy city center gives another  star, destroy all buildings gives the 3rd star.";

		public static string STRATEGY_Title05 = "Learn to deploy troops at right place";

		public static string STRATEGY_Info05 = "1. Choose opponent wisely, it's the first step towards success. \\n 2. Find target's defense facility, deploy knights and soldiers (units with high HP or armor) to absorb damage. Knights first goal is defense buildings, use Trojan bomb to blast walls, and use ranged units to provide more damage. It's not so hard to  get 1 star and considerable resources. \\n  under how units and tower works always helps";

		public static string STRATEGY_Title06 = "Basic defense layout";

		public static string STRATEGY_Info06 = "If you want honor, you need to protect city center carefully, put your gold vault and granary outside, use effective defense to protect city center. If you want resources, put your gold vault and granary at the center, you might lose more honor, but it's worthy.";

		public static string STRATEGY_Title07 = "Campaign";

		public static string STRATEGY_Info07 = "You can get resources and hero equips from campaigns";

		public static string STRATEGY_Title08 = "Campaign rewards";

		/// <summary>
		/// A single field holds the whole campaign reward list. The full-width colons and literal
		/// backslash-n markers all belong to one value, which a language switch replaces as a
		/// whole.
		/// </summary>
		public static string STRATEGY_Info08 = "The Gaul\\nLv. 3 rewards：Legion helmet(White) Legion helmet(Green) Legion helmet(Blue) \\nLv. 4 rewards：Sun necklace(White) Sun necklace(Green) Sun necklace(Blue) \\nBattle of Germania\\nLv. 4 rewards：Legion long sword(White) Legion long sword(Green) Legion long sword(Blue) \\nLv. 5 rewards：Legion shield(White) Legion shield(Green) Legion shield(Blue) \\nLv. 6 rewards：Legion armor(White) Legion armor(Green) Legion armor(Blue) \\nUnruffled\\nLv. 4 rewards：Legion boot(White) Legion boot(Green) Legion boot(Blue) \\nLv. 5 rewards：General helmet(White) General helmet(Green) General helmet(Blue) \\nLv. 6 rewards：Spiked necklace(White) Spiked necklace(Green) Spiked necklace(Blue) \\nPursuit\\nLv. 5 rewards：Assassin's dagger(White) Assassin's dagger(Green) Assassin's dagger(Blue) \\nLv. 6 rewards：Spartan buckle(White) Spartan buckle(Green) Spartan buckle(Blue) \\nLv. 7 rewards：Gladiator armor(White) Gladiator armor(Green) Gladiator armor(Blue) \\nLv. 8 rewards：Gladiator leggings(White) Gladiator leggings(Green) Gladiator leggings(Blue) \\nLanding Britain1\\nLv. 6 rewards：Gladiator helmet(White) Gladiator helmet(Green) Gladiator helmet(Blue) \\nLv. 7 rewards：Crystal necklace(White) Crystal necklace(Green) Crystal necklace(Blue) \\nLv. 8 rewards：Great sword(White) Great sword(Green) Great sword(Blue) \\nLv. 9 rewards：Gladiator shield(White) Gladiator shield(Green) Gladiator shield(Blue) \\nLv. 10 rewards：Iron helmet(White) Iron helmet(Green) Iron helmet(Blue) Iron Leggings(White) Iron Leggings(Green) Iron Leggings(Blue) \\n";

		public static string STRATEGY_Title09 = "Empire castle and Empire campagin";

		public static string STRATEGY_Info09 = "Join an empire bring lots benefits , build it ASAP. \\n Empire campign gives lots resources. Allies can send you reinforcement";

		public static string STRATEGY_Title10 = "Hero";

		public static string STRATEGY_Info10 = "Deploy hero wisely according to their skill and attributes. \\n Improve your hero with level up and better equipments";

		public static string STRATEGY_TIT_Title = "Strategy";

		public static string STRATEGY_Title11 = "Blacksmith";

		public static string STRATEGY_Info11 = "Blacksmith has three functions, enhance, forge, decompose. \\n Enhance: equipments with different quality have different enhance cap. White equipment can be enhanced to Lv.10 while purple equipment can be enhanced to Lv.25. \\n Compound: For this version, only Lv.5 equipment can support compound. \\n Decompose: If you don't need this equipment, decompose it to get iron.";

		public static string STRATEGY_Title12 = "Empire honor calculation";

		/// <summary>
		/// The percentages are plain characters, not format items. string.Format leaves "50%"
		/// untouched because only braces are special.
		/// </summary>
		public static string STRATEGY_Info12 = "1. Empire honor is based on every member's honor.\\n 2: Player's empire position decided the honor contributed to the empire. \\n Empire Position:\\n Caesar 50%\\n Goddess 20%\\n Senator 20%\\n Knight 20%\\n Member 2%";

		public static string STRATEGY_Title13 = "Honor rewards";

		/// <summary>
		/// The band limits exist only in this text; this class neither computes nor checks the
		/// ranges.
		/// </summary>
		public static string STRATEGY_Info13 = "Honor reward rules: \\n1.Get higher honor rank to win more rewards.\\n2. Honor Level: \\nGold 1: Above 3500\\nGold 2: 3301-3500\\nGold 3: 3101-3300\\nGold 4: 2901-3100\\nGold 5: 2701-2900\\nSilver 1: 2501-2700\\nSilver 2: 2301-2500\\nSilver 3: 2101-2300\\nSilver 4: 1801-2100\\nSilver 5: 1501-1800\\nBronze 1: 1201-1500\\nBronze 2: 901-1200\\nBronze 3: 601-900\\nBronze 4: 301-600";

		public static string STRATEGY_Title14 = "Challenge rule";

		public static string STRATEGY_Info14 = "1. Top 20 players can challenge each other despite of SHIELD.\\n2. You can't revenge the player who challenged you.\\n3. You can only get honor if you win a challenge by get 2 or 3 stars.\\n4. If you lose a challenge, you won't lose honor for it.\\n5. Each player can be challenged 3 times max for one day, challenge times reset at 0400 everyday.\\n6. Challenge will be unlocked when you reach VIP5.";

		public static string STRATEGY_Title15 = "How to get Iron";

		public static string STRATEGY_Info15 = "1. Decompose equipment in blacksmith to get iron. 2. Vip gives some iron daily in blacksmith";

		public static string Symbol_Price = "$¥";

		public static string Symbol_IntMax = "∞";

		public static string TIT_CHANNEL_EMPIRE = "Empire Channel";

		public static string TIT_CHANNEL_GLOBAL = "Global Channel";

		public static string TIT_ACTIVE_PLAYERS = "Players online：{0}/{1}";

		/// <summary>
		/// Temple blessings come as TMP_NAME_/TMP_INFO_ pairs sharing a suffix, and only the
		/// identifiers link each name to its description.
		/// </summary>
		public static string TMP_NAME_MARSGIFT = "Mars' Favor";

		public static string TMP_INFO_MARSGIFT = "Increase attack of melee units";

		public static string TMP_NAME_MARSGUILD = "Mars' Guidance";

		public static string TMP_INFO_MARSGUILD = "Increase attack of ranged units";

		public static string TMP_NAME_MARSPROTECT = "Mars' Protection";

		public static string TMP_INFO_MARSPROTECT = "Increase attack of all units";

		public static string TMP_NAME_MARSBLESS = "Mars' Blessing";

		public static string TMP_INFO_MARSBLESS = "Increase attack and HP of all units";

		public static string TMP_NAME_JANUSPROTECT = "Janus' Protection";

		public static string TMP_INFO_JANUSPROTECT = "Increase HP of defense buildings.";

		public static string TMP_NAME_JANUSBLESS = "Janus' Blessing";

		public static string TMP_INFO_JANUSBLESS = "Increase attack of defense buildings.";

		public static string TMP_CONSTANT_TIME = "Duration Time:";

		public static string TMP_COOLDOWN_TIME = "CoolDown Time:";

		public static string TMP_OFFER = "Sacrifice";

		public static string TMP_CLEAR_CD = "Clear CD(cool down time)";

		public static string TMP_EFFECT = "Function";

		public static string TMP_COST = "Cost";

		public static string TMP_LEVELUP = "Levelup{0}";

		public static string TMP_HEART = "Zeal";

		/// <summary>
		/// Uses items {0}, {1} and {3}, with no {2}. string.Format therefore needs at least four
		/// arguments, and the third argument is never shown.
		/// </summary>
		public static string TMP_HEART_INFO = "When Zeal reach{0},{1}will be auto level up to{3}.Every time use power gives 1 Zeal.";

		public static string TT_AIR = "Air";

		public static string TT_BOTH = "Ground & air unit";

		public static string TT_GROUND = "Ground unit";

		/// <summary>
		/// Same text as TT_BOTH under a separate key, so a translation may shorten this one alone.
		/// </summary>
		public static string TT_BOTH_SHORT = "Ground & air unit";

		public static string TUT_MSG_01 = "You are finally back, my Governor! A group of robbers are lurking around our city, we need to build some defenses.";

		public static string TUT_MSG_02 = "Tap on the shop button to build constructions.";

		public static string TUT_MSG_03 = "It is urgent to defend our city by building an archer tower!";

		public static string TUT_MSG_04 = "Put the Archer Tower here, then it can protect nearby buildings!";

		public static string TUT_MSG_05 = "Bad news! The enemy is coming, we must hurry up, tap on the Gem button to complete the construction immediately!";

		public static string TUT_MSG_06 = "Oh! You have saved the city! God damn robbers! We must take revenge! Train some troops!";

		public static string TUT_MSG_07 = "Time is money, my Governor! Spend Gem to complete the training immediately.";

		public static string TUT_MSG_08 = "Great! The army have been trained. March for victory!";

		public static string TUT_MSG_09 = "Tap on the soldier you need to let them take part in combat!";

		public static string TUT_MSG_10 = "Tap on the ground, send the units!";

		public static string TUT_MSG_11 = "Good job! We captured large amounts of gold and food! However, the city center is almost full, we should build the Gold Storage and Granary.";

		public static string TUT_MSG_12 = "If you want to build multiple buildings at the same time, we need more builders. You can increase the number of builders by building more tents!";

		public static string TUT_MSG_13 = "The Gold Storage and Granary was built, so that we can store more resources. Be careful the robbers\u200B\u200B!";

		public static string TUT_MSG_14 = "You have learned all the basic knowledges, my Governor. Now take a glorious name, I wish you good luck!";

		public static string TUT_MSG_E = "My Governor! You have up to level 10, now you can join or create an empire! I hope we can become a part of the strongest empire!";

		/// <summary>
		/// The format item is wrapped in bracket codes: with 5 the text becomes "Train [FFFF00]5
		/// [FFFFFF] Legionaries.".
		/// </summary>
		public static string TUT_MSG_TIP_01 = "Train [FFFF00]{0} [FFFFFF] Legionaries.";

		public static string TUT_TIP_TAPANYWHERE = "Tap anywhere to continue";

		public static string TUT_MSG_V2_01 = "Sir, our village has been attacked!";

		public static string TUT_MSG_V2_02 = "It's terrible, the enemy is still entrenched there, please help us";

		public static string TUT_MSG_V2_03 = "Commander,all troops assembled, we will take back our homecity \\n Please select troops to be deployed.";

		public static string TUT_MSG_V2_04 = "Tap ground to deploy";

		public static string TUT_MSG_V2_05 = "Please continue to deploy other soldiers.";

		public static string TUT_MSG_V2_06 = "Great, we've driven enemy away.\\n  Let's rebuild it!";

		public static string TUT_MSG_V2_07 = "Build an archer tower defende our village";

		public static string TUT_MSG_V2_08 = "Use gems to finish building immediately.";

		public static string TUT_MSG_V2_09 = "Let's train more troops, tap training button.";

		public static string TUT_MSG_V2_10 = "Use gems to finish training immediately.";

		public static string TUT_MSG_V2_11 = "Please name our village";

		public static string TUT_TIP_01 = "Concentrate your force on tower is a good idea!";

		public static string TUT_TIP_02 = "Good range damage, but very fragile. Need protection from other troops.";

		public static string TUT_TIP_03 = "Be careful when attacking high level players,their denfense is strong.";

		public static string TUT_TIP_04 = "Upgrade your units in academy, they will be much more powerful!";

		public static string TUT_TIP_05 = "Archer tower and balista cover a  circular area. ";

		public static string TUT_TIP_06 = "Hero can join attack and defense if health is full";

		public static string TUT_MSG_V2_10_2 = "More worker's hut enable you to build more buildings at the same time.";

		public static string TUT_MSG_V2_ECTIP = "Your city center have reached LV 3, you can join or create an empire now!";

		public static string TUT_TIP_07 = "Item blueprint can drop in empire campaign";

		public static string TUT_TIP_08 = "Blueprint can be used to forge higher quality item";

		public static string TUT_MSG_V2_NEWBIEEND = "Our city looks great, we depends on you to lead us to a glorious future now.";

		public static string TUT_MSG_V2_UnlockWorldBattle = "You are powerful enough to compete with players from other servers. You can won world repute and title. Besides food and gold, you can win warpoints to build Triumphal Arc which not demonstrate your achievement, but also enhance all your heros.";

		public static string TUT_MSG_V2_UnlockArch = "You have enough warpoints to build a Arch now.Triumphal Arch represent your victory and enhance all your heros!";

		public static string TUT_MSG_V2_12 = "Build a shrine to summon mighty hero!";

		public static string TUT_Hint = "Play tutorial?";

		public static string TUT_Tutorial = "Tutorial";

		public static string Upwards_TitleUpwards = "Level";

		/// <summary>
		/// Nothing but two items and a hyphen: string.Format with 300 and 600 gives "300-600".
		/// </summary>
		public static string Upwards_RequiredScores = "{0}-{1}";

		public static string Upwards_LeftTime = "League ends in: {0}";

		public static string Upwards_Rewards = "Rewards:";

		public static string Upwards_NextMatch = "Next league";

		public static string Upwards_LblLevel = "Level{0}";

		public static string Upwards_Promotion = "Promoted!";

		public static string Upwards_UpwardsInfo = "Higher league level gives more reward!";

		public static string Upwards_LblBonus = "Bonus for winning an attack:";

		public static string Upwards_MatchLevel = "League Level";

		public static string Upwards_Congratulations = "Congratulations";

		public static string Upwards_NewRewards = "New Rewards";

		public static string Upwards_Confirm = "Yes";

		public static string Upwards_AttackWins = "Attack Wins: {0}";

		public static string Upwards_DefenseWins = "Defense Wins: {0}";

		public static string Upwards_NextPromotionAwards = "Next Promotion Awards {0}";

		public static string Upwards_NoLadderWithNoPoint = "Accumulate{0}honor points to join league.";

		public static string Upwards_NoLadderWithNoWar = "Attack one time to rejoin league.";

		public static string Upwards_NoLadderRewardsHint = "In league every victory gives extra reward!";

		public static string Upwards_UpToMax = "Max level Reached!";

		public static string Upwards_NotStartHint = "League not started.\\n Will start in {0}.";

		public static string Upwards_DemotionHint = "You have been demoted!";

		public static string Upwards_DiamondHint = "Promotion reward{0}";

		public static string Upwards_GetRewardsHint = "You have received{0}gem prize，please refresh your mailbox to claim.";

		public static string VC_MSG_NEW_VERSION = "New version is available, please update.";

		public static string VC_BTN_NEW_VERSION = "Update";

		public static string VC_MSG_FAILD_CHECK_VERSION = "Failed to check version, please check the network connection.";

		public static string VC_BTN_FAILD_CHECK_VERSION = "Retry";

		public static string VIP_RECHARGE = "Charge";

		/// <summary>
		/// [x] and [o] are not composite-format items, so string.Format leaves them as they are;
		/// only code that replaces those tokens itself can fill them. The six-digit bracket codes
		/// are copied verbatim.
		/// </summary>
		public static string VIP_RECHARGE_TIP = "Charge[00FF00][x][FFFFFF]$,You'll become [00FF00]VIP[o]";

		public static string VIP_LEVEL_PREVILEGE = "Upgrade to [FF0000]VIP[x][FFFFFF], You can get these privileges：";

		public static string VIP_ORIGIN_PRICE = "Original Price：";

		public static string VIP_CURRENT_PRICE = "NOW：";

		public static string VIP_PACK_LABEL = "VIP[x] Megapack";

		public static string VIP_FREE_GET = "Free to claim";

		public static string VIP_PREVILEGE = "Privilege[x]：";

		public static string VIP_LIST_1 = "Can build extra walls";

		public static string VIP_LIST_2 = "Can build extra traps";

		public static string VIP_LIST_3 = "Can build VIP special trap";

		public static string VIP_LIST_4 = "VIP special decoration";

		public static string VIP_LIST_5 = "VIP special building";

		public static string VIP_LIST_5_ADD = "Secret vault can store extra resources. Upgrade VIP Lv to expand storage.";

		public static string VIP_LIST_6 = "VIP special armor";

		public static string VIP_LIST_7 = "VIP special hero";

		public static string VIP_LIST_8 = "Buy VIP Empire Icon";

		public static string VIP_LIST_8_ADD = "Only Caesar or consuls can purchase and modify Empire Icon";

		public static string VIP_LIST_9 = "VIP Legion Flag";

		public static string VIP_LIST_10 = "Times to buy discounted resources every day.";

		public static string VIP_LIST_10_ADD = "You can have [x]times to buy discounted resources every day.";

		public static string VIP_LIST_11 = "Buy gems with half price";

		public static string VIP_LIST_11_ADD = "When you reach VIP [x], you can get double gems!";

		public static string VIP_LIST_12 = "Decrease reinforcement CD.";

		public static string VIP_LIST_13 = "Bonus for resource product speed";

		public static string VIP_LIST_14 = "Get bonus xp.";

		public static string VIP_LIST_15 = "Cost less when searching opponent.";

		public static string VIP_LIST_16 = "Increase campaign challenge limit";

		public static string VIP_LIST_17 = "Increase empire campaign challenge limit";

		public static string VIP_LIST_18 = "VIP can give extra shield time.";

		public static string VIP_LIST_19 = "Get bonus gold";

		public static string VIP_LIST_20 = "VIP Status";

		public static string VIP_LIST_21 = "Can change the color of your nickname";

		public static string VIP_LIST_22 = "Daily reward of extra resource , Gem and equipment";

		public static string VIP_LIST_PAK_1 = "VIP_LIST_PAK_1";

		public static string VIP_LIST_PAK_2 = "Equipment pack";

		public static string VIP_LIST_PAK_3 = "Speaker pack";

		public static string VIP_LIST_PAK_4 = "Special trap pack";

		public static string VIP_PACK_GOLD = "Gold";

		public static string VIP_PACK_FOOD = "Food";

		public static string VIP_PACK_GEM = "Gems pack";

		public static string VIP_PACK_WHORN = "World horn";

		/// <summary>
		/// The "X" is fixed text before the item: 3 gives "Campagin Sweep X3".
		/// </summary>
		public static string VIP_Dungeons = "Campagin Sweep X{0}";

		public static string VIP_EmpireOfRaids = "Empire Campaign Sweep X{0}";

		public static string VIP_Alchemy = "Health potion X{0}";

		public static string VIP_ChargeInfo = "VIP {0}";

		public static string VIP_Name = "VIP {0}";

		/// <summary>
		/// "($)" is fixed text after the two items: 50 and 100 give "50 / 100($)".
		/// </summary>
		public static string VIP_NextRatio = "{0} / {1}($)";

		public static string VIP_Sweeping = "Sweeping";

		public static string VIP_SweepSuccess = "Success";

		public static string VIP_Awards = "Congratulations! You get {0} stars.";

		public static string VIP_RunOut = "No sweep left";

		public static string VIP_LeftDungeons = "Campaign Sweep";

		public static string VIP_LeftEmpireOfRand = "Empire Campaign {0}";

		public static string VIP_BtnSweep = "Sweep";

		public static string VIP_BtnEnter = "Enter";

		public static string VIP_SingleTitle = "Campaign";

		public static string VIP_SingleInfo = "Choose your action. Sweep can finish instantly.";

		public static string VIP_SpecialItems = " ";

		public static string VIP_CantSweep = "Complete the level with one star first to use sweep";

		public static string VIP_ChallengeCount = "Challenge chance {0} (daily)";

		public static string VIP_GetIron = "Iron {0} (daily)";

		public static string VIP_Recharge = "Charge";

		public static string VIP_HeroAnthony = "Unlock Hero: Anthony";

		public static string VIP_HeroRewardInfo = "Congratulations! You recived VIP Lv.{0} gift hero! check your hero altar.";

		public static string VIP_ItemRewardInfo = "Congratulations! You recived VIP Lv.{0} rewards.";

		public static string VIP_ItemBenefitInfo = "{0}({1}hero exp)X{2}";

		public static string VIP_VipShop = "Vip Shop";

		public static string WM_LOSTSHIELD = "Attack will disable your shield, are you sure?";

		public static string WM_SHIELDACTIVE = "Shield is actived";

		public static string WM_GETMORE = "Need more gems?";

		public static string WM_GOSHOP = "Shop";

		public static string WM_BUYMISS = "Buy extra";

		public static string WM_SPEEDUPBUILDING = "Complete the previous building and free up a builder?";

		public static string WM_LOGINWAIT = "You are under attack, please wait for {0} seconds.";

		public static string WM_SELECTLANGUAE = "Are you sure?";

		public static string WM_CHANGELANGUAE = "Change Language";

		public static string WM_VERSIONERROR = "Please update your game.";

		public static string WM_USEDIAMOND = "Pay these Gems?";

		public static string WM_EMPIRERANKREWARD = "Congratulations! You received the reward of empire tournament!";

		public static string WM_PLAYERRANKREWARD = "Congratulations!You get the reward of player tournament!";

		public static string WM_EVENTNOTSTART = "Activity not started yet.";

		public static string WM_GAMENAME = "Empire Clash : Rome";

		public static string WM_EMPIRETOURNAMENT = "Top empire tournament ends in:";

		public static string WM_PLAYERTOURNAMENT = "Top player tournament ends in:";

		/// <summary>
		/// The bracket codes surround {0} after a literal backslash-n marker. With 500 the value
		/// reads "Award:", the two marker characters, then "[FF9900]500[-] Gems".
		/// </summary>
		public static string WM_TOPEMPIREREWARD = "Award:\\n[FF9900]{0}[-] Gems";

		public static string WM_TOPPLAYERREWARD = "Top Caesar Reward:";

		public static string WM_TOPPLAYERREWARDNUMBER = "1st: Epic item box\\n 2nd: Rare item box\\n 3rd: common item box";

		public static string WM_NOOPMESSAGE = "You seems been away for a while.";

		public static string WM_NOOPTITLE = "Are you still here?";

		public static string WM_NOOPBUTTON = "Reload";

		public static string WM_QUITWARNING = "Confirm quit?";

		public static string WM_DATACHECKERROR = "Data check error! Please reinstall latest version.";

		public static string WM_NETERROR = "Network conection unstable!";

		public static string WM_SSOERROR = "Network conection unstable! Please retry";

		public static string WM_CLOSEERROR = "Sever matainance, please come back later.";

		/// <summary>
		/// A single item for the error code: 7 gives "Connection Error, code 7!".
		/// </summary>
		public static string WM_OTHERERROR = "Connection Error, code {0}!";

		public static string WM_SOCKETERROR = "Socket Error!Please Restart game.";

		public static string WM_COMDATACHECKERROR = "Data check error! Please Restart game.";

		public static string WM_INVITE_INPUT_SUC = "Invitation Code worked";

		public static string WM_INVITE_HAS_INPUT = "Invitation code already used";

		public static string WM_INVITE_INVALID_CODE = "Invitation code invalid";

		public static string WM_INVITE_FULL_LIST = "Friends invitation list full";

		public static string WM_INVITE_HAS_GET_AWARD = "Reward already claimed";

		public static string WM_INVITE_GET_AWARD_ERROR = "Error claiming your reward";

		public static string WM_INVITE_GET_AWARD_SUC = "Reward claimed";

		public static string WM_CANCEL_DEFENCE = "Withdraw";

		public static string WM_DEFENCE = "Set Defence";

		public static string WM_DOWNLOAD_FAILED = "Game data loading failed. Please restart the game";

		public static string WM_LOGIN_AGAIN = "Relogin";

		public static string WM_FEED_BACK = "Feedback";

		public static string WM_COMMINT = "Submit";

		public static string WM_COMMINTLIST = "Feedback list";

		/// <summary>
		/// The {0} receives a name: "Farm" gives "Your Farm has finished.".
		/// </summary>
		public static string WM_NOTIF_BUILD = "Your {0} has finished.";

		public static string WM_NOTIF_TRAIN = "Troop training completed";

		public static string WM_IOS_GC_AUTHFAILED = "Game Center login failed";

		public static string WM_IOS_SK_SUCCESS = "Purchase Gem success";

		public static string WM_IOS_SK_FAILED = "Purchase Gem failed\\n Please contact us in Setting";

		public static string WM_IOS_SK_CANCEL = "Purchase Gem cancelled";

		public static string WM_LOGIN_SERVER_ERROR = "Login to server failed, you need manually relaunch this app to select another server";

		public static string WM_AntiAddictionMoreTime = "You spend too much time in game, please take some rest and come back tomorrow!";

		/// <summary>
		/// The text begins with a space, which is part of the stored value and is returned
		/// unchanged by GetString.
		/// </summary>
		public static string WM_LoginFrequently = " Login too frequently! Please login {0} minutes later!";

		public static string WM_AntiAddictionTitle = "Anti Addiction";

		public static string WM_LeagueHint = "Can not attack League!";

		public static string WM_CaesarTOURNAMENT = "Top caesar tournament ends in:";

		public static string WM_TopCaesarReward = "Top Caesar Reward:";

		public static string WM_TopCaesarRewardInfo = "1st: Epic item box\\n 2nd: Rare item box\\n 3rd: common item box";

		public static string WM_Clear = "Clear";

		public static string WM_InsertCheckCode = "InsertCheckCode:";

		public static string WM_CheatPunishment = "CheatPunishment{0}";

		public static string WM_WM_BARRACKS_UPDATEING = "All your barrack is in trainning.";

		public static string WM_LongName = "The name is too long.";

		public static string WM_SET_DEFENCE = "Set Defence";

		public static string WM_DEFENCED = "Defenced";

		public static string WM_UserNetError = "connection lost, please restart. {0}";

		/// <summary>
		/// Only {1} appears, with no {0}. string.Format therefore needs two arguments and never
		/// shows the first: with anything and "1h" it gives "Boost the training speed by 4 x for
		/// 1h".
		/// </summary>
		public static string WM_AccBarracks = "Boost the training speed by 4 x for {1}";

		/// <summary>
		/// Has the same single {1} item as WM_AccBarracks, so it also needs two arguments, and the
		/// first is not shown.
		/// </summary>
		public static string WM_AccCollector = "Double the production for {1}";

		public static string WM_IronOverflow = "Iron storage limit too low! Continue will lose part of your iron resource.";

		public static string WM_AddictionHint = "you have played too long, better rest for {0}.";

		public static string WM_AddictionTitle = "Fatigue Tips";

		public static string WM_BuyHeroSuccess = "Buy Hero Success!";

		public static string WM_SearchToMore = "You have searched {0} times. Seach cost will increase.";

		public static string WM_CenterTowerLevelUp = "Your defense is too weak. Improve defense before upgrade town center is a better idea. Do you still want to upgrade? ";

		public static string WM_ChooseFeedback = "Choose your issue type:";

		public static string WM_FeedbackDetail = "Details:";

		public static string WM_RemoteLoginError = "Account login elsewhere.";

		public static string WM_SearchingHint = "Searching...";

		public static string WM_NotSupportCash = "Currency not supported!";

		/// <summary>
		/// The last text field. SetLanguage snapshots and copies every public field of L, not only
		/// strings, so any public field added to this class also takes part in language switches.
		/// </summary>
		public static string WM_CreatedUnionHint = "{0} left to create a new empire.";

		#endregion

		#region CN

		/// <summary>
		/// Reads one text by field name from the type COCLocalization.CN, using the same reflection
		/// lookup as GetString. It changes neither L's fields nor the selected language. It returns
		/// null when that type has no public static string field named agent.
		/// </summary>
		public static string GetStringCN(string agent)
		{
			return GetString(agent, typeof(COCLocalization.CN));
		}

		#endregion

		/// <summary>
		/// Applies language name by overwriting L's public fields. A non-forced call first passes
		/// name through FixedSelectedLanguage and stops if the result equals the current selection,
		/// refreshing nothing. With bForce true, both steps are skipped, so the texts and labels
		/// are reapplied even for the current language. The snapshot must come before any
		/// overwrite, and labels update only after every field holds its new text.
		/// </summary>
		public static void SetLanguage(string name, bool bForce = false)
		{
			
			// Forcing skips the site-based rewrite, so a forced call can select any name,
			// including ones FixedSelectedLanguage would replace.
			if (bForce == false) {
				// On the IOS_Pay and IOS_Mivavik site IDs this may swap the request for another
				// entry of ConfigData.LanguageName, and the rest of the method works with the
				// swapped name.
				name = FixedSelectedLanguage(name);
				// This is an ordinal, case-sensitive comparison. "en" does not match "EN", so that
				// call would go on to search for a type named COCLocalization.en.
				if (name == sSelectedLanguage)
					return;
			}

			// save language items to default language
			if (sSelectedLanguage == sDefaultLanguage && sDictDefaultLanguage == null) {
				// Runs only while "EN" is still selected and no snapshot exists, which is the
				// state before the first switch away, so the dictionary captures the declared
				// texts. Later switches skip this step because the snapshot is kept.
				sDictDefaultLanguage = new Dictionary<string, object>();

				// Type.GetFields() with no flags returns public fields only, static and instance
				// alike. The private const and the two private statics are excluded, so the
				// snapshot never touches the bookkeeping state.
				FieldInfo[] infos = typeof(L).GetFields();
				for (int i = 0; i != infos.Length; ++i) {
					// Field names are unique within a type, so Add never meets a duplicate key.
					// GetValue(null) reads the static value, and because strings are immutable,
					// keeping the reference is enough to restore the text later.
					sDictDefaultLanguage.Add(infos[i].Name, infos[i].GetValue(null));
				}
			}

			

			// Restoring English writes the snapshot back rather than looking up a type, because
			// the fields were overwritten in place and their declared initialisers do not run
			// again.
			if (name == sDefaultLanguage) {
				// use default language
				Type langTp= typeof(L);
				// The snapshot is never null here. The selection can leave "EN" only through a
				// call that built the snapshot first, and a call made while "EN" is selected
				// either returns early or builds it just above.
				foreach (var pair in sDictDefaultLanguage) {
					// GetField on L with a key taken from L's own snapshot always finds the field.
					// Every field captured in the snapshot is therefore written back, whichever
					// language filled it in the meantime.
					FieldInfo info = langTp.GetField(pair.Key);
					info.SetValue(null, pair.Value);
				}
			}
			else {

				// Type.GetType with a namespace-qualified but not assembly-qualified name searches
				// only the calling assembly and mscorlib. A language type must therefore be
				// compiled into the same assembly as L. When nothing matches, the lookup returns
				// null rather than throwing. The outer catch covers only exceptions from the
				// lookup itself, and the call then still records the name and refreshes labels.
				try{

					// load language
					Type langType = Type.GetType("COCLocalization."+name);
					
					// Iterates L's public fields, not the language type's. Extra fields in the
					// language type are ignored, and L's set of keys decides what gets copied.
					FieldInfo[] infos = typeof(L).GetFields();
					for (int i = 0; i != infos.Length; ++i)
					{
						// Each field has its own try. If langType is null, or has no field of this
						// name, the lookup or dereference throws, and the field keeps the text it
						// held before this call. After a switch between two non-default languages,
						// that is the earlier language's text, not necessarily the English one.
						try{
							FieldInfo info = langType.GetField(infos[i].Name);
							// GetValue(null) reads the language type's static value. If that field
							// is an instance field, or holds a value that cannot be assigned to
							// L's field, an exception is thrown and the inner catch leaves L's
							// field unchanged.
							infos[i].SetValue(null, info.GetValue(null));
						}catch{
						}
						
					}
				}catch(Exception){
				}
			}

			// store language
			sSelectedLanguage = name;

			// update labels
			UnityEngine.Object[] objs = UnityEngine.Object.FindObjectsOfType(typeof(UILabelEx));
			// FindObjectsOfType returns only loaded, active objects, so labels on inactive objects
			// are not updated here. Like other Unity object APIs it must run on the main thread,
			// which restricts SetLanguage to the main thread.
			foreach (UnityEngine.Object obj in objs) {
				// The as cast and the null check skip anything that is not a UILabelEx. Unity's
				// overloaded equality also treats destroyed objects as null, so those are skipped
				// too.
				UILabelEx label = obj as UILabelEx;
				// Each label is notified once, after all fields are set, so whatever it reads sees
				// the complete new set of texts.
				if (label != null)
					label.UpdateLanguage();
			}
		}

		/// <summary>
		/// Looks agent up among L's own fields, so it returns the text of the language currently
		/// applied. For example, after a switch back to "EN", GetString("DC_OK") returns "OK".
		/// </summary>
		public static string GetString(string agent)
		{
			return GetString(agent, typeof(L));
		}


		/// <summary>
		/// Reads a public static string field named agent from langTp by reflection and never
		/// throws. An unknown or private name makes GetField return null, so the dereference fails.
		/// A null agent throws ArgumentNullException, and an instance field fails on
		/// GetValue(null). In all these cases the catch returns null, and a non-string value
		/// becomes null through the as cast.
		/// </summary>
		public static string GetString(string agent, Type langTp)
		{
			try{
				string strText =  langTp.GetField(agent).GetValue(null) as string;
				return strText;
			}catch{
				// Null is the only failure signal. Callers cannot tell an unknown key from a field
				// whose value is itself null.
				return null;
			}
		}

		/// <summary>
		/// Properties are not fields, so GetFields skips Language and DefaultLanguage, and they are
		/// never snapshotted or overwritten. Language returns the last name recorded by
		/// SetLanguage, even one for which no language type was found.
		/// </summary>
		public static string Language
		{
			get { return sSelectedLanguage; }
		}


		/// <summary>
		/// Always returns "EN", the code that makes SetLanguage restore the snapshot instead of
		/// searching for a language type.
		/// </summary>
		public static string DefaultLanguage
		{
			get { return sDefaultLanguage; }
		}

		/// <summary>
		/// Maps a requested language name to the one the current site allows. For IOS_Pay and
		/// IOS_Mivavik, the result is entry 1 of ConfigData.LanguageName unless the request equals
		/// entry 1 or entry 9, in which case the request is kept. Every other site ID returns the
		/// request unchanged. Example on IOS_Pay: "EN" becomes entry 1 unless one of those two
		/// entries is "EN".
		/// </summary>
		static string FixedSelectedLanguage(string lang)
		{
			// These are positions into ConfigData.LanguageName, and only the two entries they
			// select are accepted on the listed site IDs.
			int iLangCH = 1;
			int iLangCHTR = 9;

			string strLsg = lang;
			// Only two site IDs have a case. Any other value leaves the switch with strLsg still
			// equal to lang.
			switch(ServerConfig.SiteID){
			case PlatformConfig.SITE_ID.IOS_Pay:
			case PlatformConfig.SITE_ID.IOS_Mivavik:
				// The default answer for these sites is set before the check, so any request that
				// is not one of the two accepted entries ends up as entry 1.
				strLsg = ConfigData.LanguageName[iLangCH];
				// string.Equals is ordinal and case-sensitive. lang.Equals throws
				// NullReferenceException when lang is null, so a null request causes an exception
				// on these two site IDs.
				if(lang.Equals(ConfigData.LanguageName[iLangCH]) || lang.Equals(ConfigData.LanguageName[iLangCHTR])){
					strLsg = lang;
				}
				break;
			}
			// Returns either the original request or the site's replacement. SetLanguage then
			// compares it against the current selection before doing any work.
			return strLsg;
		}

	}
}
