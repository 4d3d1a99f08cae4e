/*
 * Exposes localized text entries as static read-only string properties, each of which forwards one
 * fixed key to BaseConf<LangConfManager>.Instance.GetString and returns the result. No value is
 * stored: every read performs a fresh lookup, so the text follows whatever that instance returns
 * at the moment of the read rather than at type initialization. The key literals fall into three
 * prefix groups, ITEM_, ITT_ and LAB_, and in each property shown the literal is spelled exactly
 * like the property name. Callers get compile-checked names in place of raw key strings, while
 * GetString decides the actual text.
 */
using System.Text;

namespace Conf
{
    public partial class LangMappingKeys : object
    {
        /// <summary>
        /// Static property with no backing field, so nothing holds the text and no instance of
        /// LangMappingKeys is needed. There is no set accessor, so an assignment such as
        /// LangMappingKeys.ITEM_None = value does not compile. The returned text can only differ
        /// from one read to the next through what the lookup below returns.
        /// </summary>
        public static string ITEM_None
        {
            get
            {
                // Instance is reached through the closed type BaseConf<LangConfManager>, so every
                // property here goes to the same static member. The string from GetString is
                // handed back with no null check, trimming, formatting or fallback, so whatever it
                // yields, null included, reaches the caller as is. Worked case: reading
                // LangMappingKeys.ITEM_None is the same as writing
                // BaseConf<LangConfManager>.Instance.GetString("ITEM_None") at the call site.
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_None");
            }
        }
        
        /// <summary>
        /// The key literal is written separately from the property name. Renaming the property with
        /// a refactoring tool leaves the literal alone, so the entry looked up stays the same.
        /// Editing only the literal changes which entry comes back, while every caller still
        /// compiles. Keeping the two spelled alike is what lets a reader find the entry from the
        /// property name.
        /// </summary>
        public static string ITEM_NoItem
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_NoItem");
            }
        }
        
        /// <summary>
        /// ITEM_NoHeroWarning and ITEM_NoHeroHint, the next property, pass different literals. They
        /// are two separate lookups and can resolve to different texts, and choosing the wrong one
        /// still compiles.
        /// </summary>
        public static string ITEM_NoHeroWarning
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_NoHeroWarning");
            }
        }
        
        public static string ITEM_NoHeroHint
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_NoHeroHint");
            }
        }
        
        /// <summary>
        /// ITEM_NoGiftBox and ITEM_LeftGiftBox further on are independent keys. Each goes to
        /// GetString on its own, and neither text is derived from or combined with the other in
        /// these properties.
        /// </summary>
        public static string ITEM_NoGiftBox
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_NoGiftBox");
            }
        }
        
        public static string ITEM_Next
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Next");
            }
        }
        
        /// <summary>
        /// ITEM_MaxLv, ITEM_HeroMaxLv and LAB_MAXLEVEL near the end are three different literals.
        /// Nothing here derives one from another, so changing the text behind one leaves the others
        /// as they are.
        /// </summary>
        public static string ITEM_MaxLv
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_MaxLv");
            }
        }
        
        public static string ITEM_Mage
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Mage");
            }
        }
        
        public static string ITEM_LootHint
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_LootHint");
            }
        }
        
        public static string ITEM_LongHandledSword
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_LongHandledSword");
            }
        }
        
        public static string ITEM_LegionSword
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_LegionSword");
            }
        }
        
        public static string ITEM_LegionSideShields
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_LegionSideShields");
            }
        }
        
        public static string ITEM_LegionArmor
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_LegionArmor");
            }
        }
        
        public static string ITEM_LeftGiftBox
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_LeftGiftBox");
            }
        }
        
        /// <summary>
        /// Start of the ITEM_Lbl_ run (Speed, Skill, HP, Exp, Defense, Attack). ITEM_Lbl_HP and
        /// ITEM_HP, ITEM_Lbl_Exp and ITEM_Exp, ITEM_Lbl_Defense and ITEM_Defense, and
        /// ITEM_Lbl_Attack and ITEM_Attack are pairs of distinct keys, not aliases. A caller must
        /// pick the property whose literal matches the entry it wants.
        /// </summary>
        public static string ITEM_Lbl_Speed
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Lbl_Speed");
            }
        }
        
        public static string ITEM_Lbl_Skill
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Lbl_Skill");
            }
        }
        
        /// <summary>
        /// A third HP entry, ITT_HP, sits in the ITT_ group. All three HP literals differ, so each
        /// is resolved by its own GetString call.
        /// </summary>
        public static string ITEM_Lbl_HP
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Lbl_HP");
            }
        }
        
        public static string ITEM_Lbl_Exp
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Lbl_Exp");
            }
        }
        
        public static string ITEM_Lbl_Defense
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Lbl_Defense");
            }
        }
        
        public static string ITEM_Lbl_Attack
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Lbl_Attack");
            }
        }
        
        /// <summary>
        /// The literal repeats the ITEM_ prefix, so ITEM_ITEM_SliverClover and ITEM_SliverClover
        /// further down are different keys handed to GetString. The same holds for the GoldClover
        /// and BronzeClover pairs. Using one property in place of its twin compiles and returns the
        /// other entry's text.
        /// </summary>
        public static string ITEM_ITEM_SliverClover
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_ITEM_SliverClover");
            }
        }
        
        public static string ITEM_ITEM_GoldClover
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_ITEM_GoldClover");
            }
        }
        
        public static string ITEM_ITEM_BronzeClover
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_ITEM_BronzeClover");
            }
        }
        
        public static string ITEM_IronLeggings
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_IronLeggings");
            }
        }
        
        public static string ITEM_IronHelmet
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_IronHelmet");
            }
        }
        
        /// <summary>
        /// ITEM_IronDesc and ITEM_01Iron, declared among the bread entries below, are separate keys
        /// with separate lookups.
        /// </summary>
        public static string ITEM_IronDesc
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_IronDesc");
            }
        }
        
        /// <summary>
        /// Along with ITEM_EnrollEmail, ITEM_EMailAddress and ITEM_EmailOrPasswordIsEmpty, this is
        /// one of the e-mail entries. The literals keep the mixed capitalization of their property
        /// names, EMail in some and Email in others, and are passed to GetString exactly as
        /// written.
        /// </summary>
        public static string ITEM_InvalidEmail
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_InvalidEmail");
            }
        }
        
        /// <summary>
        /// The numeric part of the key is carried unchanged in both the property name and the
        /// literal. No property computes it, so an entry with another number needs its own
        /// property.
        /// </summary>
        public static string ITEM_INTRO_4020006
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_4020006");
            }
        }
        
        /// <summary>
        /// ITEM_IntegreteTip and the next property, ITEM_IntegrateTip, differ by one letter and
        /// pass their own literals, so they are two independent lookups. Picking one in place of
        /// the other compiles and yields the other entry.
        /// </summary>
        public static string ITEM_IntegreteTip
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_IntegreteTip");
            }
        }
        
        public static string ITEM_IntegrateTip
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_IntegrateTip");
            }
        }
        
        public static string ITEM_IntegrateMaterialWarning
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_IntegrateMaterialWarning");
            }
        }
        
        public static string ITEM_IntegrateHint
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_IntegrateHint");
            }
        }
        
        /// <summary>
        /// ITEM_Hunter, ITEM_Mage and ITEM_Hero are separate entries. None of them is built from
        /// another in these properties.
        /// </summary>
        public static string ITEM_Hunter
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Hunter");
            }
        }
        
        public static string ITEM_HP
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_HP");
            }
        }
        
        public static string ITEM_HeroMaxLv
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_HeroMaxLv");
            }
        }
        
        public static string ITEM_Hero
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Hero");
            }
        }
        
        /// <summary>
        /// Each of the Gladiator entries (WithShield, Leggings, Helmet, Armor) has its own
        /// property. No member here builds a key from a common stem, so every key callers rely on
        /// through this class has to appear literally.
        /// </summary>
        public static string ITEM_GladiatorWithShield
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_GladiatorWithShield");
            }
        }
        
        public static string ITEM_GladiatorLeggings
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_GladiatorLeggings");
            }
        }
        
        public static string ITEM_GladiatorHelmet
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_GladiatorHelmet");
            }
        }
        
        public static string ITEM_GladiatorArmor
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_GladiatorArmor");
            }
        }
        
        /// <summary>
        /// ITEM_GiftUncommon, ITEM_GiftRare and ITEM_GiftEpic are fixed keys. A caller that selects
        /// among them by some grade does the branching itself, because no property here maps a
        /// value to a key.
        /// </summary>
        public static string ITEM_GiftUncommon
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_GiftUncommon");
            }
        }
        
        public static string ITEM_GiftRare
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_GiftRare");
            }
        }
        
        public static string ITEM_GiftHint
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_GiftHint");
            }
        }
        
        public static string ITEM_GiftEpic
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_GiftEpic");
            }
        }
        
        public static string ITEM_GiftBread
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_GiftBread");
            }
        }
        
        public static string ITEM_GeneralHelmet
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_GeneralHelmet");
            }
        }
        
        public static string ITEM_Exp
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Exp");
            }
        }
        
        public static string ITEM_EnrollInfo
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EnrollInfo");
            }
        }
        
        public static string ITEM_EnrollEmail
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EnrollEmail");
            }
        }
        
        /// <summary>
        /// ITEM_EnhanceSucceeded and ITEM_EnhanceFailed further down are distinct keys read
        /// separately. Which one is shown is decided by the caller, not here.
        /// </summary>
        public static string ITEM_EnhanceSucceeded
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EnhanceSucceeded");
            }
        }
        
        public static string ITEM_EnhanceLv
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EnhanceLv");
            }
        }
        
        public static string ITEM_EnhanceInfo
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EnhanceInfo");
            }
        }
        
        public static string ITEM_EnhanceHint
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EnhanceHint");
            }
        }
        
        public static string ITEM_EnhanceFailed
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EnhanceFailed");
            }
        }
        
        public static string ITEM_EnhanceAll
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EnhanceAll");
            }
        }
        
        /// <summary>
        /// ITEM_Enhance, ITEM_EnhanceAll, ITEM_EnhanceHint, ITEM_EnhanceInfo and ITEM_EnhanceLv
        /// share a prefix in name only. GetString receives each full literal, so no prefix matching
        /// or grouping happens in these properties.
        /// </summary>
        public static string ITEM_Enhance
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Enhance");
            }
        }
        
        /// <summary>
        /// The trailing 2 is part of the key, so ITEM_EMailPassword2 and ITEM_EMailPassword just
        /// below are two separate entries.
        /// </summary>
        public static string ITEM_EMailPassword2
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EMailPassword2");
            }
        }
        
        public static string ITEM_EMailPassword
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EMailPassword");
            }
        }
        
        public static string ITEM_EmailOrPasswordIsEmpty
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EmailOrPasswordIsEmpty");
            }
        }
        
        public static string ITEM_EMailBinding
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EMailBinding");
            }
        }
        
        public static string ITEM_EMailAddress
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EMailAddress");
            }
        }
        
        /// <summary>
        /// ITEM_Discard and ITEM_Decompose each sit next to a ...Hint property with its own key.
        /// ITEM_Destroy has no such companion among these properties, so reading a hint for it is
        /// not possible through this class.
        /// </summary>
        public static string ITEM_DiscardHint
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_DiscardHint");
            }
        }
        
        public static string ITEM_Discard
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Discard");
            }
        }
        
        public static string ITEM_DifferentPassword
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_DifferentPassword");
            }
        }
        
        public static string ITEM_Destroy
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Destroy");
            }
        }
        
        public static string ITEM_Desc
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Desc");
            }
        }
        
        public static string ITEM_Defense
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Defense");
            }
        }
        
        public static string ITEM_DecomposeHint
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_DecomposeHint");
            }
        }
        
        public static string ITEM_Decompose
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Decompose");
            }
        }
        
        /// <summary>
        /// The ITEM_C keys (CWeapon, CShield, CNecklace, CHead, CFeet, CConsumable, CChest) each
        /// resolve on their own. ITEM_Category and ITEM_Classes are unrelated keys despite the
        /// shared leading C.
        /// </summary>
        public static string ITEM_CWeapon
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_CWeapon");
            }
        }
        
        public static string ITEM_CShield
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_CShield");
            }
        }
        
        /// <summary>
        /// ITEM_CrystalNecklace and ITEM_CNecklace are different literals and thus different
        /// lookups.
        /// </summary>
        public static string ITEM_CrystalNecklace
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_CrystalNecklace");
            }
        }
        
        public static string ITEM_Countdown
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Countdown");
            }
        }
        
        public static string ITEM_Continue
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Continue");
            }
        }
        
        public static string ITEM_Congratulation
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Congratulation");
            }
        }
        
        public static string ITEM_CompoundHint
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_CompoundHint");
            }
        }
        
        public static string ITEM_CompoundDesc
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_CompoundDesc");
            }
        }
        
        public static string ITEM_Compound
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Compound");
            }
        }
        
        public static string ITEM_CNecklace
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_CNecklace");
            }
        }
        
        /// <summary>
        /// ITEM_ClearCD, ITEM_CDTime and ITEM_Countdown are independent keys. The getters pass no
        /// argument besides the key, so any time value a caller shows with these texts is not
        /// inserted here.
        /// </summary>
        public static string ITEM_ClearCD
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_ClearCD");
            }
        }
        
        public static string ITEM_Classes
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Classes");
            }
        }
        
        public static string ITEM_CHead
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_CHead");
            }
        }
        
        public static string ITEM_CFeet
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_CFeet");
            }
        }
        
        public static string ITEM_CDTime
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_CDTime");
            }
        }
        
        public static string ITEM_CConsumable
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_CConsumable");
            }
        }
        
        public static string ITEM_CChest
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_CChest");
            }
        }
        
        public static string ITEM_Category
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Category");
            }
        }
        
        /// <summary>
        /// Properties take no parameters, so a number the text refers to, such as a capacity,
        /// cannot be passed through this class. Callers receive the text as GetString returns it
        /// and fill in anything further themselves.
        /// </summary>
        public static string ITEM_BuyBagCapacity
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BuyBagCapacity");
            }
        }
        
        /// <summary>
        /// The ITEM_Btn keys (Enroll, Change, Cancel, Binding) are fixed literals like the rest.
        /// ITEM_BtnBinding and ITEM_EMailBinding are different keys.
        /// </summary>
        public static string ITEM_BtnEnroll
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BtnEnroll");
            }
        }
        
        public static string ITEM_BtnChange
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BtnChange");
            }
        }
        
        public static string ITEM_BtnCancel
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BtnCancel");
            }
        }
        
        public static string ITEM_BtnBinding
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BtnBinding");
            }
        }
        
        public static string ITEM_BrandDesc
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BrandDesc");
            }
        }
        
        /// <summary>
        /// ITEM_Books and ITEM_Book differ only by the final letter and are separate keys.
        /// </summary>
        public static string ITEM_Books
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Books");
            }
        }
        
        public static string ITEM_Book
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Book");
            }
        }
        
        public static string ITEM_Blacksmithshop
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Blacksmithshop");
            }
        }
        
        public static string ITEM_BindingInfo
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BindingInfo");
            }
        }
        
        public static string ITEM_BindingFailed
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BindingFailed");
            }
        }
        
        public static string ITEM_BagFullHint
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BagFullHint");
            }
        }
        
        public static string ITEM_Bag
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Bag");
            }
        }
        
        public static string ITEM_Attack
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Attack");
            }
        }
        
        public static string ITEM_AssassinationDagger
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_AssassinationDagger");
            }
        }
        
        public static string ITEM_ArrowUp
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_ArrowUp");
            }
        }
        
        public static string ITEM_ArrowDown
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_ArrowDown");
            }
        }
        
        public static string ITEM_ArmyHelmet
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_ArmyHelmet");
            }
        }
        
        public static string ITEM_ArmyBoots
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_ArmyBoots");
            }
        }
        
        public static string ITEM_Armed
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Armed");
            }
        }
        
        public static string ITEM_Arm
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Arm");
            }
        }
        
        /// <summary>
        /// A C# identifier cannot begin with a digit. The ITEM_ prefix is what lets a key like
        /// 05bread appear unchanged as a property name. The leading zero is part of the literal, so
        /// the entry looked up is ITEM_05bread, not ITEM_5bread.
        /// </summary>
        public static string ITEM_05bread
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_05bread");
            }
        }
        
        public static string ITEM_04bread
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_04bread");
            }
        }
        
        public static string ITEM_03bread
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_03bread");
            }
        }
        
        public static string ITEM_02bread
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_02bread");
            }
        }
        
        /// <summary>
        /// The capitalization differs from the bread keys (Iron versus bread), and the literal is
        /// passed exactly as written.
        /// </summary>
        public static string ITEM_01Iron
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_01Iron");
            }
        }
        
        public static string ITEM_01bread
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_01bread");
            }
        }
        
        /// <summary>
        /// From here on, related ITEM_ entries are not grouped together. ITEM_BronzeClover,
        /// ITEM_SliverClover and ITEM_GoldClover sit between INTRO keys, and ITEM_06bread to
        /// ITEM_08bread are declared apart from ITEM_01bread to ITEM_05bread. Member order has no
        /// effect at run time, so a new property can go anywhere in the class.
        /// </summary>
        public static string ITEM_INTRO_5010001
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_5010001");
            }
        }
        
        public static string ITEM_BronzeClover
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BronzeClover");
            }
        }
        
        public static string ITEM_SliverClover
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_SliverClover");
            }
        }
        
        public static string ITEM_INTRO_5010002
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_5010002");
            }
        }
        
        public static string ITEM_GoldClover
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_GoldClover");
            }
        }
        
        public static string ITEM_INTRO_5010003
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_5010003");
            }
        }
        
        public static string ITEM_HeroTimeCard
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_HeroTimeCard");
            }
        }
        
        public static string ITEM_EnergyCard
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_EnergyCard");
            }
        }
        
        public static string ITEM_GoldShield
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_GoldShield");
            }
        }
        
        public static string ITEM_NoviceShield
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_NoviceShield");
            }
        }
        
        /// <summary>
        /// ITEM_HornRequest, ITEM_HornProvoke, ITEM_HornInvite and, further down, ITEM_HornWorld
        /// are separate keys. Adding another variant means a new property with its own literal.
        /// </summary>
        public static string ITEM_HornRequest
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_HornRequest");
            }
        }
        
        public static string ITEM_HornProvoke
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_HornProvoke");
            }
        }
        
        public static string ITEM_HornInvite
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_HornInvite");
            }
        }
        
        /// <summary>
        /// ITEM_INTRO_2020001 to ITEM_INTRO_2030004 are eight properties, one per key. No member
        /// here looks up an INTRO key from a number, so a caller holding only the number has to go
        /// to GetString directly with a key it builds.
        /// </summary>
        public static string ITEM_INTRO_2020001
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_2020001");
            }
        }
        
        public static string ITEM_INTRO_2020002
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_2020002");
            }
        }
        
        public static string ITEM_INTRO_2020003
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_2020003");
            }
        }
        
        public static string ITEM_INTRO_2020004
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_2020004");
            }
        }
        
        public static string ITEM_INTRO_2030001
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_2030001");
            }
        }
        
        public static string ITEM_INTRO_2030002
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_2030002");
            }
        }
        
        public static string ITEM_INTRO_2030003
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_2030003");
            }
        }
        
        public static string ITEM_INTRO_2030004
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_2030004");
            }
        }
        
        /// <summary>
        /// ITEM_Name_4020007 pairs with ITEM_INTRO_4020007 further down by their shared digits. The
        /// two are still looked up independently, and nothing here checks that both entries exist.
        /// </summary>
        public static string ITEM_Name_4020007
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_4020007");
            }
        }
        
        public static string ITEM_06bread
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_06bread");
            }
        }
        
        public static string ITEM_07bread
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_07bread");
            }
        }
        
        public static string ITEM_08bread
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_08bread");
            }
        }
        
        public static string ITEM_InvalidItem
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_InvalidItem");
            }
        }
        
        public static string ITEM_Name_4020008
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_4020008");
            }
        }
        
        public static string ITEM_Name_4020009
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_4020009");
            }
        }
        
        public static string ITEM_Name_4020010
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_4020010");
            }
        }
        
        public static string ITEM_RewardCode
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_RewardCode");
            }
        }
        
        public static string ITEM_HornWorld
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_HornWorld");
            }
        }
        
        public static string ITEM_INTRO_4020007
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_4020007");
            }
        }
        
        /// <summary>
        /// The Name keys here run from 4020007 to 4020011. The INTRO keys with the same leading
        /// digits are 4020006, 4020007 and 4020011, so the two sets of numbers do not line up one
        /// to one.
        /// </summary>
        public static string ITEM_Name_4020011
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_Name_4020011");
            }
        }
        
        public static string ITEM_INTRO_4020011
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_INTRO_4020011");
            }
        }
        
        /// <summary>
        /// Start of the upper-case ITEM_BLESS_ entries. Unlike the mixed-case ITEM_ keys above,
        /// their literals are all capitals, and they are passed to GetString exactly as written.
        /// </summary>
        public static string ITEM_BLESS_UI_ENOUGH
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BLESS_UI_ENOUGH");
            }
        }
        
        public static string ITEM_BLESS_BAG_ENOUGH
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BLESS_BAG_ENOUGH");
            }
        }
        
        public static string ITEM_BLESS_NO_RES
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BLESS_NO_RES");
            }
        }
        
        /// <summary>
        /// The four ITEM_BLESS_COMPOSE_SETTING_ properties differ only in the colour suffix (GREEN,
        /// BLUE, MAGENTA, YELLOW). A caller choosing by colour does its own branching, since no
        /// property here maps a colour to a key.
        /// </summary>
        public static string ITEM_BLESS_COMPOSE_SETTING_GREEN
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BLESS_COMPOSE_SETTING_GREEN");
            }
        }
        
        public static string ITEM_BLESS_COMPOSE_SETTING_BLUE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BLESS_COMPOSE_SETTING_BLUE");
            }
        }
        
        public static string ITEM_BLESS_COMPOSE_SETTING_MAGENTA
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BLESS_COMPOSE_SETTING_MAGENTA");
            }
        }
        
        public static string ITEM_BLESS_COMPOSE_SETTING_YELLOW
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BLESS_COMPOSE_SETTING_YELLOW");
            }
        }
        
        public static string ITEM_BLESS_NO_VIP_TIMES
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BLESS_NO_VIP_TIMES");
            }
        }
        
        /// <summary>
        /// ITEM_BLESS_SUMMON_NO_RES and ITEM_BLESS_NO_RES are different literals, so each resolves
        /// to its own entry.
        /// </summary>
        public static string ITEM_BLESS_SUMMON_NO_RES
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BLESS_SUMMON_NO_RES");
            }
        }
        
        public static string ITEM_BLESS_EQUIP_SAME_TYPE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITEM_BLESS_EQUIP_SAME_TYPE");
            }
        }
        
        /// <summary>
        /// Start of the ITT_ group. The prefix is simply part of the literal: GetString receives
        /// the full key, and nothing in these properties filters or groups by prefix.
        /// </summary>
        public static string ITT_ARMOR
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_ARMOR");
            }
        }
        
        public static string ITT_DAMAGE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_DAMAGE");
            }
        }
        
        public static string ITT_DAMAGETYPE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_DAMAGETYPE");
            }
        }
        
        public static string ITT_FAVORITETARGET
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_FAVORITETARGET");
            }
        }
        
        public static string ITT_FINISHNOW
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_FINISHNOW");
            }
        }
        
        public static string ITT_HOUSINGSPACE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_HOUSINGSPACE");
            }
        }
        
        public static string ITT_HP
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_HP");
            }
        }
        
        public static string ITT_LEVEL
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_LEVEL");
            }
        }
        
        public static string ITT_MOVEMENT
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_MOVEMENT");
            }
        }
        
        /// <summary>
        /// ITT_NOMORESPACE and ITT_MAGIC_NOMORESPACE are separate keys. So are ITT_TIP and
        /// ITT_MAGIC_TIP, ITT_TITLE and ITT_MAGIC_TITLE, and ITT_TIP_STOPPED and
        /// ITT_MAGIC_TIP_STOPPED. None of the MAGIC_ variants is derived from its plain
        /// counterpart.
        /// </summary>
        public static string ITT_NOMORESPACE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_NOMORESPACE");
            }
        }
        
        /// <summary>
        /// ITT_LEVELLIMIT, ITT_MAGIC_LEVEL_LIMIT and ITT_DARK_LEVELLIMIT write the limit part with
        /// and without an underscore. Each literal is passed as written, so the property chosen
        /// must match the spelling of the wanted entry.
        /// </summary>
        public static string ITT_LEVELLIMIT
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_LEVELLIMIT");
            }
        }
        
        public static string ITT_TARGETTYPE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_TARGETTYPE");
            }
        }
        
        public static string ITT_TIP
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_TIP");
            }
        }
        
        /// <summary>
        /// ITT_TIP_STOPPED and ITT_STOPPED further down are different keys.
        /// </summary>
        public static string ITT_TIP_STOPPED
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_TIP_STOPPED");
            }
        }
        
        public static string ITT_TITLE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_TITLE");
            }
        }
        
        public static string ITT_TOTALTIME
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_TOTALTIME");
            }
        }
        
        public static string ITT_TRAININGCOST
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_TRAININGCOST");
            }
        }
        
        /// <summary>
        /// ITT_TRAININGTIME and ITT_TRAIN_TIME, declared further down, are distinct literals.
        /// Choosing between them decides which entry is shown.
        /// </summary>
        public static string ITT_TRAININGTIME
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_TRAININGTIME");
            }
        }
        
        public static string ITT_CAPACITY
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_CAPACITY");
            }
        }
        
        public static string ITT_STOPPED
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_STOPPED");
            }
        }
        
        public static string ITT_REGTIME
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_REGTIME");
            }
        }
        
        /// <summary>
        /// ITT_RecoverRange, ITT_Accelerate and ITT_Accelerating use mixed case inside the
        /// otherwise upper-case ITT_ group. The literal's case is passed through unchanged.
        /// </summary>
        public static string ITT_RecoverRange
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_RecoverRange");
            }
        }
        
        public static string ITT_Accelerate
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_Accelerate");
            }
        }
        
        public static string ITT_Accelerating
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_Accelerating");
            }
        }
        
        public static string ITT_MAGIC_LEVEL_LIMIT
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_MAGIC_LEVEL_LIMIT");
            }
        }
        
        public static string ITT_MAGIC_TIP
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_MAGIC_TIP");
            }
        }
        
        public static string ITT_MAGIC_NOMORESPACE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_MAGIC_NOMORESPACE");
            }
        }
        
        public static string ITT_CANCEL_TIP
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_CANCEL_TIP");
            }
        }
        
        public static string ITT_CANCEL_TITLE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_CANCEL_TITLE");
            }
        }
        
        public static string ITT_MAGIC_TITLE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_MAGIC_TITLE");
            }
        }
        
        /// <summary>
        /// ITT_TRAIN_DAMAGE and ITT_TRAIN_ADD_DAMAGE are separate keys, as are ITT_DAMAGE and
        /// ITT_DAMAGETYPE earlier in the group.
        /// </summary>
        public static string ITT_TRAIN_DAMAGE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_TRAIN_DAMAGE");
            }
        }
        
        public static string ITT_TRAIN_HEAL
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_TRAIN_HEAL");
            }
        }
        
        public static string ITT_TRAIN_ADD_SPEED
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_TRAIN_ADD_SPEED");
            }
        }
        
        public static string ITT_TRAIN_TIME
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_TRAIN_TIME");
            }
        }
        
        public static string ITT_TRAIN_ADD_DAMAGE
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_TRAIN_ADD_DAMAGE");
            }
        }
        
        public static string ITT_MAGIC_TRAIN
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_MAGIC_TRAIN");
            }
        }
        
        public static string ITT_MAGIC_LOCK
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_MAGIC_LOCK");
            }
        }
        
        public static string ITT_MAGIC_TIP_STOPPED
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_MAGIC_TIP_STOPPED");
            }
        }
        
        public static string ITT_MAGIC_TIP_DIAMOND
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_MAGIC_TIP_DIAMOND");
            }
        }
        
        public static string ITT_DARK_LEVELLIMIT
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_DARK_LEVELLIMIT");
            }
        }
        
        public static string ITT_VIP_SHIP
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("ITT_VIP_SHIP");
            }
        }
        
        /// <summary>
        /// The LAB_ group is the last in the class. As with the other prefixes, the full literal is
        /// the key handed to GetString.
        /// </summary>
        public static string LAB_MAXLEVEL
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("LAB_MAXLEVEL");
            }
        }
        
        /// <summary>
        /// Like every other property, this text is fetched on each read. A caller that needs it
        /// many times in one pass can keep it in a local, but will then not see a different value
        /// GetString might return later.
        /// </summary>
        public static string LAB_REQUIREHIGHLEVEL
        {
            get
            {
                return BaseConf<LangConfManager>.Instance.GetString("LAB_REQUIREHIGHLEVEL");
            }
        }
    }
}
