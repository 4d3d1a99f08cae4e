/*
 * Collects stateless helpers for the NGUI-based interface: instantiating prefabs under a parent,
 * picking atlases, graying widgets, and mapping game enums and server strings to language keys or
 * sprite names. Equipment text is built from enhancement configs, comparing one item's per-level
 * benefits with a second item's. A KMP search underlies the masking Replace overloads; GetNextVal
 * must fill the failure table before the search runs. Other helpers parse XML into objects by
 * reflection, split pipe-separated server strings, hash bytes with MD5, switch scene cameras off
 * and back on through a pair of calls, and fill ladder icons and child labels or sprites. Shared
 * state is limited to public static fields such as display flags and the separator array.
 */
using UnityEngine;
using Inv;
using System.Collections.Generic;
using Conf;
using System.Reflection;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;
using System.Security;
using System.Security.Policy;
using System.Runtime.CompilerServices;

public static class CocUIUtility
{
    #region
    public const string PPLanguage = "language";
    public const string PPSeVolume = "seVolume";
    public const string PPMusicVolume = "musicVolume";
    public const string cBannerPrefix = "ES";
    private static Dictionary<string, int> DicChapt;
    private static Dictionary<string, int> DicWar;
    private static Dictionary<string, int> DicNew;

    #endregion

    #region
    public static bool sShowHpAndAtk = false;
    public static bool ShowEnemyBarColor = false;
    public static bool sUseYijieSdkForE333 = false;
    public static bool sUseYijieSdkForZALVETO = false;

    /// <summary>
    /// Instantiates the prefab, reparents it, and only then applies position and scale, so both
    /// values are local to the new parent rather than to world space.
    /// </summary>
    public static T CreateInstance<T>(T prefab, Transform parent, Vector3 initPosition, Vector3 initScale) where T : MonoBehaviour
    {
        T t = (T)UnityEngine.Object.Instantiate(prefab);
        Transform transform = t.transform;
        transform.parent = parent;
        transform.localPosition = initPosition;
        transform.localScale = initScale;
        return t;
    }

    /// <summary>
    /// Places the copy at the parent's origin with unit scale.
    /// </summary>
    public static T CreateInstance<T>(T prefab, Transform parent) where T : MonoBehaviour
    {
        return CreateInstance<T>(prefab, parent, Vector3.zero, Vector3.one);
    }

    /// <summary>
    /// Convert resource type to constant.
    /// </summary>
    /// <param name="resourceType"></param>
    /// <returns></returns>
    public static string ConvertResourceType2Constant(Resource resourceType)
    {
        // Returns sprite names. Cash maps to "vip" here, although ConvertResourceType has no Cash
        // case, and any other value yields an empty string.
        switch (resourceType)
        {
            case Resource.RESOURCE_Diamond:
                return "IconDiamond";
            case Resource.RESOURCE_Gold:
                return "IconGold";
            case Resource.RESOURCE_Food:
                return "IconFood";
            case Resource.RESOURCE_WarPoints:
                return "IconWarPoints";
            case Resource.RESOURCE_Iron:
                return "IconIron";
            case Resource.RESOURCE_Cash:
                return "vip";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Keeps the sprite's current atlas when it already contains the name. Otherwise the first
    /// builtin atlas that holds the name is assigned, together with the name. If no atlas has it,
    /// nothing changes.
    /// </summary>
    public static void AutoSetAtlasBySprite(UISprite sprite, string spriteName)
    {
        UIAtlas atlasOld = sprite.atlas;
        if (null != atlasOld && atlasOld.GetSprite(spriteName) != null)
        {
            return;
        }
        foreach (UIAtlas atlas in PrefabAssets.Instance.builtinAtlases)
        {
            // The current atlas was already checked above, so it is skipped here.
            if (atlas == atlasOld)
            {
                continue;
            }
            if (atlas.GetSprite(spriteName) != null)
            {
                
                sprite.atlas = atlas;
                sprite.spriteName = spriteName;
                break;
            }
        }
    }

    /// <summary>
    /// Applies the gray value to the UIWidget on each child of tsf, but not on tsf itself. With
    /// isRecursive, deeper levels are processed before the child they hang under.
    /// </summary>
    public static void SetGray(Transform tsf, float gray, bool isRecursive)
    {
        foreach (Transform item in tsf)
        {
            if (isRecursive && item.childCount > 0)
            {
                SetGray(item, gray, isRecursive);
            }
            UIWidget widget = item.GetComponent<UIWidget>();
            if (null != widget)
            {
                widget.grayScale = gray;
            }
        }
    }

    /// <summary>
    /// Same walk as SetGray, but only UISprite components are affected, so labels and other widgets
    /// keep their color.
    /// </summary>
    public static void SetSpriteGray(Transform tsf, float gray, bool isRecursive)
    {
        foreach (Transform item in tsf)
        {
            if (isRecursive && item.childCount > 0)
            {
                SetSpriteGray(item, gray, isRecursive);
            }
            UISprite widget = item.GetComponent<UISprite>();
            if (null != widget)
            {
                widget.grayScale = gray;
            }
        }
    }

    /// <summary>
    /// Maps to language keys; types without a case, such as Cash, return an empty string.
    /// </summary>
    public static string ConvertResourceType(Resource resourceType)
    {
        switch (resourceType)
        {
            case Resource.RESOURCE_Diamond:
                return Conf.LangMappingKeys.RT_DIAMOND;
            case Resource.RESOURCE_Gold:
                return Conf.LangMappingKeys.RT_GOLD;
            case Resource.RESOURCE_Food:
                return Conf.LangMappingKeys.RT_FOOD;
            case Resource.RESOURCE_WarPoints:
                return Conf.LangMappingKeys.RT_WARPOINTS;
            case Resource.RESOURCE_Iron:
                return Conf.LangMappingKeys.RT_IRON;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Matches exactly and case-sensitively: "gem" gives Diamond, "iron" gives Iron and "gold"
    /// gives Gold. "oil" and any unrecognised name fall back to Food, so an unknown name yields the
    /// food key.
    /// </summary>
    public static string ConvertResourceName(string srcName)
    {
        Resource type = Resource.RESOURCE_Food;
        if ("gem".Equals(srcName))
        {
            type = Resource.RESOURCE_Diamond;
        }
        else if ("oil".Equals(srcName))
        {
            type = Resource.RESOURCE_Food;
        }
        else if ("iron".Equals(srcName))
        {
            type = Resource.RESOURCE_Iron;
        }
        else if ("gold".Equals(srcName))
        {
            type = Resource.RESOURCE_Gold;
        }
        return ConvertResourceType(type);
    }

    public static string ConvertDamageType(DamageType damageType)
    {
        switch (damageType)
        {
            case DamageType.DAMAGE_Area:
                return Conf.LangMappingKeys.DT_AREA;
            case DamageType.DAMAGE_Single:
                return Conf.LangMappingKeys.DT_SINGLE;
            default:
                return string.Empty;
        }
    }

    public static string ConvertTargetType(Targets targetType)
    {
        switch (targetType)
        {
            case Targets.TARGETS_Air:
                return Conf.LangMappingKeys.TT_AIR;
            case Targets.TARGETS_Ground:
                return Conf.LangMappingKeys.TT_GROUND;
            case Targets.TARGETS_GroundAndAir:
                return Conf.LangMappingKeys.TT_BOTH;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Flamen, Archer and Titan reuse the soldier-name keys instead of FT_ keys; unlisted values
    /// give an empty string.
    /// </summary>
    public static string ConvertFavoriteTarget(FavoriteTarget favoriteTarget)
    {
        switch (favoriteTarget)
        {
            case FavoriteTarget.FTT_Any:
                return Conf.LangMappingKeys.FT_ANY;
            case FavoriteTarget.FTT_Defense:
                return Conf.LangMappingKeys.FT_DEFENSE;
            case FavoriteTarget.FTT_Resource:
                return Conf.LangMappingKeys.FT_RESOURCE;
            case FavoriteTarget.FTT_Wall:
                return Conf.LangMappingKeys.FT_WALL;
            case FavoriteTarget.FTT_Flamen:
                return Conf.LangMappingKeys.SN_FLAMEN;
            case FavoriteTarget.FTT_Archer:
                return Conf.LangMappingKeys.SN_ARCHER;
            case FavoriteTarget.FTT_Titan:
                return Conf.LangMappingKeys.SN_TITAN;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Exact, case-sensitive match on the unit's name; any other name returns an empty string.
    /// </summary>
    public static string ConvertSoldierName(string soldierName)
    {
        string retName = string.Empty;
        switch (soldierName)
        {
            case "Footman":
                retName = Conf.LangMappingKeys.SN_FOOTMAN;
                break;
            case "Archer":
                retName = Conf.LangMappingKeys.SN_ARCHER;
                break;
            case "Thief":
                retName = Conf.LangMappingKeys.SN_THIEF;
                break;
            case "Bomb Trojans":
                retName = Conf.LangMappingKeys.SN_TROJAN;
                break;
            case "Griffin":
                retName = Conf.LangMappingKeys.SN_GRIFFIN;
                break;
            case "Cavalry":
                retName = Conf.LangMappingKeys.SN_CAVALRY;
                break;
            case "Imperian":
                retName = Conf.LangMappingKeys.SN_IMPERIAN;
                break;
            case "Flamen":
                retName = Conf.LangMappingKeys.SN_FLAMEN;
                break;
            case "Jakiro":
                retName = Conf.LangMappingKeys.SN_JAKIRO;
                break;
            case "Titan":
                retName = Conf.LangMappingKeys.SN_TITAN;
                break;
            case "Dragon":
                retName = Conf.LangMappingKeys.SN_DRAGON;
                break;
            case "MagicLighting":
                retName = Conf.LangMappingKeys.SN_MAGIC_LIGHT;
                break;
            case "MagicHeal":
                retName = Conf.LangMappingKeys.SN_MAGIC_HEAL;
                break;
            case "MagicRage":
                retName = Conf.LangMappingKeys.SN_MAGIC_RAGE;
                break;
            case "MagicJump":
                retName = Conf.LangMappingKeys.SN_MAGIC_JUMP;
                break;
            case "MagicFroze":
                retName = Conf.LangMappingKeys.SN_MAGIC_FROZE;
                break;
            case "MagicEarthquake":
                retName = Conf.LangMappingKeys.SN_MagicEarthquake;
                break;
            case "Tauren":
                retName = Conf.LangMappingKeys.SN_TAUREN;
                break;
            case "Centaur":
                retName = Conf.LangMappingKeys.SN_CENTAUR;
                break;
        }
        return retName;
    }

    /// <summary>
    /// Same exact-match scheme as ConvertSoldierName, applied to building names.
    /// </summary>
    public static string ConvertBuildingName(string buildingName)
    {
        switch (buildingName)
        {
            case "Town Center":
                return Conf.LangMappingKeys.BN_TOWNCENTER;
            case "Gold Mine":
                return Conf.LangMappingKeys.BN_GOLDMINE;
            case "Gold Storage":
                return Conf.LangMappingKeys.BN_GOLDSTORAGE;
            case "Farm":
                return Conf.LangMappingKeys.BN_FARM;
            case "Barn":
                return Conf.LangMappingKeys.BN_BARN;
            case "Barrack":
                return Conf.LangMappingKeys.BN_BARRACK;
            case "Military Camp":
                return Conf.LangMappingKeys.BN_MILLITARYCAMP;
            case "Archer Tower":
                return Conf.LangMappingKeys.BN_ARCHERTOWER;
            case "Wall":
                return Conf.LangMappingKeys.BN_WALL;
            case "Laboratory":
                return Conf.LangMappingKeys.BN_LABORATORY;
            case "Alchemy":
                return Conf.LangMappingKeys.BN_Alchemy;
            case "Dark Oil":
                return Conf.LangMappingKeys.BN_DarkOil;
            case "Iron Storage":
                return Conf.LangMappingKeys.BN_IronStorage;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// The mercenary shows the player's own nickname. Every other hero looks up a key built from
    /// its enum name, e.g. HID_Foo becomes HM_Foo.
    /// </summary>
    public static string GetHeroName(WOEObjectID hid)
    {
        string name = string.Empty;
        if (hid == WOEObjectID.HID_Mercenary)
        {
            name = PlayerManager.instance.Player.GetNickName();
        }
        else
        {
            name = Conf.LangMappingKeys.GetString(hid.ToString().Replace("HID_", "HM_"));
        }

        return name;
    }

    //For Inv.Item
    public static string GetEquipmentsDesc(Inv.Item one, Inv.Item two, Color clr)
    {
        // An item that is not equipment becomes null through the as cast; a null second item means
        // no comparison is shown.
        Inv.Equipment one_E = one as Inv.Equipment;
        Inv.Equipment two_E = two as Inv.Equipment;
        return GetEquipmentsDesc(one_E, two_E, clr);
    }

    //For Inv.Equipment
    public static string GetEquipmentsDesc(Inv.Equipment one, Inv.Equipment two, Color clr)
    {
        // Indexed by the benefit's attribute value, so attribute 0 uses the HP pattern, 1 Attack,
        // and so on up to 5 Exp. Each pattern is a format string filled with a color, a sign and
        // the value.
        string[] type = new string[] { Conf.LangMappingKeys.ITEM_HP, Conf.LangMappingKeys.ITEM_Attack, Conf.LangMappingKeys.ITEM_Defense, Conf.LangMappingKeys.ITEM_Speed, Conf.LangMappingKeys.ITEM_Skill,Conf.LangMappingKeys.ITEM_Exp };
        string colorMain = NGUITools.EncodeColor(Color.yellow);
        string colorWhite = NGUITools.EncodeColor(Color.white);
        string colorRed = NGUITools.EncodeColor(Color.red);
        string colorGreen = NGUITools.EncodeColor(Color.green);
        StringBuilder descStr = new StringBuilder();
        // The caller's color replaces the yellow default and is opened again after every line.
        colorMain = NGUITools.EncodeColor(clr);

        // Benefits are computed for the items' current levels rather than read from the items.
        List<Inv.Item.Benefit> oneBenefits = EquipmentBenefits(one.ItCf, (int)one.level);
        List<Inv.Item.Benefit> twoBenefits = null;
        if (two != null)
        {
            twoBenefits = EquipmentBenefits(two.ItCf, (int)two.level);
        }
        for (int i = 0; i < oneBenefits.Count; ++i)
        {
            float val = 0;
            Inv.Item.Benefit benefitOne = oneBenefits[i];
            descStr.Append(string.Format(type[(int)benefitOne.att], colorWhite, "+", benefitOne.val));
            if (twoBenefits != null)
            {
                // Difference against the same attribute on the second item, which counts as 0 if
                // that item lacks it. For example, 120 against 100 appends a green (+20), 80
                // against 100 appends a red difference of 20, and equal values append nothing.
                val = (float)benefitOne.val - GetBenefitVal(benefitOne.att, twoBenefits);
                if (val > 0)
                {
                    descStr.Append("[-][" + colorGreen + "](" + Conf.LangMappingKeys.ITEM_SignalAdd + val + ")[-]");
                }
                else if (val < 0)
                {
                    val = Mathf.Abs(val);
                    descStr.Append("[-][" + colorRed + "](" + Conf.LangMappingKeys.ITEM_SignalSubtract + val + ")[-]");
                }
            }
            // Every benefit line, the last included, ends with a newline and reopens the main
            // color.
            descStr.Append("\n[" + colorMain + "]");
        }

        // Artifacts also list their skill level. The second item contributes its level only when
        // its skill config has skill_affected above 0; otherwise its level counts as 0.
        if (one.ItCf is Conf.ArtifactConf)
        {
            int level = 0;
            if (two != null)
            {
                EquipmentSkillConf eqSkillDCf = ItemConfManager.Instance.GetEquipmentSkillConf(two.item_code, (int)two.level);
                if (eqSkillDCf != null && eqSkillDCf.skill_affected > 0)
                {
                    level = (int)eqSkillDCf.skill_level;
                }
            }

            EquipmentSkillConf eqSkillACf = ItemConfManager.Instance.GetEquipmentSkillConf(one.item_code, (int)one.level);
            if (eqSkillACf != null && eqSkillACf.skill_affected > 0)
            {
                int skillCurLv = (int)eqSkillACf.skill_level;
                int skillDiffLv = skillCurLv - level;

                descStr.Append(Conf.LangMappingKeys.HM_SUB_SKILL + ":[" + NGUITools.EncodeColor(Color.white) + "]+" + eqSkillACf.skill_level + "[-]");
                // The difference is printed only when comparing, using fixed green and red codes.
                if (two != null)
                {
                    if (skillDiffLv > 0)
                    {
                        descStr.Append("[-][00ff00](" + Conf.LangMappingKeys.ITEM_SignalAdd + skillDiffLv + ")[-]");
                    }
                     else if (skillDiffLv < 0)
                    {
                        descStr.Append("[-][ff0000](" + Conf.LangMappingKeys.ITEM_SignalSubtract + Mathf.Abs((skillDiffLv)) + ")[-]");
                    }
                }
            }
        }

        return descStr.ToString();
    }

    /// <summary>
    /// Each enhancement entry becomes one benefit worth val + upgradeVal × lv; e.g. val 50,
    /// upgradeVal 5 and level 3 give 65. A config that is not an EquipmentConf yields an empty
    /// list.
    /// </summary>
    private static List<Inv.Item.Benefit> EquipmentBenefits(ItemConfig itCf, int lv)
    {
        List<Inv.Item.Benefit> oneBfs = new List<Inv.Item.Benefit>();
        Conf.EquipmentConf self = itCf as Conf.EquipmentConf;
        if (self == null)
        {
            return oneBfs;
        }
        foreach (var item in self.Enhance_cfgs)
        {
            Inv.Item.Benefit oneCfg = new Inv.Item.Benefit();
            float val = (float)(item.val);
            float upgradeVal = (float)(item.upgradeVal);
            oneCfg.att = item.att;
            oneCfg.val = (CryptoFloatVar)(val + upgradeVal * lv);
            oneBfs.Add(oneCfg);
        }

        return oneBfs;
    }

    /// <summary>
    /// Returns the value of the first benefit with the attribute, or 0 when none matches.
    /// </summary>
    private static float GetBenefitVal(EConfig.Attrs att, List<Inv.Item.Benefit> srcArr)
    {
        float val = 0;
        foreach (var item in srcArr)
        {
            if (item.att == att)
            {
                val = (float)item.val;
                break;
            }
        }
        return val;
    }

    /// <summary>
    /// Unknown catalogs return an empty string; "VipShop" uses an ITT_ key rather than an IST_ key.
    /// </summary>
    public static string ConvertShopCatalog(string catalog)
    {
        switch (catalog)
        {
            case "Shop":
                return Conf.LangMappingKeys.IST_SHOP;
            case "Treasure":
                return Conf.LangMappingKeys.IST_TREASURE;
            case "Resources":
                return Conf.LangMappingKeys.IST_RESOURCES;
            case "Shield":
                return Conf.LangMappingKeys.IST_SHIELD;
            case "Army":
                return Conf.LangMappingKeys.IST_ARMY;
            case "Defenses":
                return Conf.LangMappingKeys.IST_DEFENSES;
            case "Decorations":
                return Conf.LangMappingKeys.IST_DECORATIONS;
            case "HeroAndEquipment":
                return Conf.LangMappingKeys.IST_HEROANDEQUIPMENT;
            case "VipShop":
                return Conf.LangMappingKeys.ITT_VIP_SHIP;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Ranks 1–3 get distinct backgrounds; all others, including 0 and negatives, share the gray
    /// one.
    /// </summary>
    public static string ConvertRank2RankBackground(int rank)
    {
        switch (rank)
        {
            case 1:
                return "BgRankGolden";
            case 2:
                return "BgRankSilver";
            case 3:
                return "BgRankCopper";
            default:
                return "BgRankGray";
        }
    }


    /// <summary>
    /// Job codes 1–4 and 100 have titles; other codes give an empty string.
    /// </summary>
    public static string ConvertJob(int job)
    {
        switch (job)
        {
            case 1:
                return Conf.LangMappingKeys.IET_JOB_MEMBER;
            case 2:
                return Conf.LangMappingKeys.IET_JOB_ELDER;
            case 3:
                return Conf.LangMappingKeys.IET_JOB_PRAETOR;
            case 4:
                return Conf.LangMappingKeys.IET_JOB_CAESAR;
            case 100:
                return Conf.LangMappingKeys.IET_JOB_GODDESS;
            default:
                return string.Empty;
        }
    }



    /// <summary>
    /// Sort positions put job 100 between jobs 2 and 3. Unknown jobs get -1 and come first in an
    /// ascending sort.
    /// </summary>
    public static int ConvertJobSortOrder(int job)
    {
        switch (job)
        {
            case 1:
                return 0;
            case 2:
                return 1;
            case 100:
                return 2;
            case 3:
                return 3;
            case 4:
                return 4;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Turns a selection index 1–6 into the stored join-requirement value;
    /// ConvertJoinEmpireRequirementInv reverses it, e.g. index 3 → 15 → 3. Unknown indexes give -1.
    /// </summary>
    public static int ConvertJoinEmpireRequirement(int selectedId)
    {
        switch (selectedId)
        {
            case 1:
                return -2;
            case 2:
                return 10;
            case 3:
                return 15;
            case 4:
                return 20;
            case 5:
                return 30;
            case 6:
                return 0;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Maps a stored requirement to a threshold, so 15 gives 500. Both -2 and 0 give int.MaxValue,
    /// -1 stays -1, and unlisted values give 0.
    /// </summary>
    public static int CalculateJoinEmpireRequirement(int joinReq)
    {
        switch (joinReq)
        {
            case -1:
                return -1;
            case 10:
                return 100;
            case 15:
                return 500;
            case 20:
                return 1000;
            case 30:
                return 1500;
            case -2:
                return int.MaxValue;
            case 0:
                return int.MaxValue;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Inverse of ConvertJoinEmpireRequirement; -1 and any unlisted value both map to index 0.
    /// </summary>
    public static int ConvertJoinEmpireRequirementInv(int joinReq)
    {
        switch (joinReq)
        {
            case -1:
                return 0;
            case -2:
                return 1;
            case 10:
                return 2;
            case 15:
                return 3;
            case 20:
                return 4;
            case 30:
                return 5;
            case 0:
                return 6;
            default:
                return 0;
        }
    }

    public static void PrintObject(object obj)
    {
    }

    public static void PrintObject(object obj, BindingFlags flag)
    {
    }

    /// <summary>
    /// True only for a player in a guild whose job code is at least 2 and whose guild RequirementId
    /// is not 0.
    /// </summary>
    public static bool HasPermissionOfInvited
    {
        get
        {
            GuildInfoData gInfo = PlayerManager.instance.Player.GuildInfo;
            if (gInfo.HasGuild && gInfo.Job >= 2 && gInfo.RequirementId != 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Integer division truncates: 7199 seconds is 1 hour, and negative inputs round toward zero.
    /// </summary>
    public static int SecondToHour(int sec)
    {
        int hour = 0;
        hour = sec / (60 * 60);
        return hour;
    }


    /// <summary>
    /// Builds T with its parameterless constructor, then walks the root element's direct children
    /// and matches each tag to a public field of T by name; tags with no matching field are
    /// skipped. String fields take the element text and int fields int.Parse it. Generic fields
    /// such as List&lt;X&gt; get one item added per matching element, so repeated tags accumulate.
    /// Fields of other types are left untouched.
    /// </summary>
    public static T MonoXmlToObject<T>(string xmlStr) where T : class
    {
        T retObj = null;
        Type fieldArgType = null;
        MethodInfo method = null;
        Type srcType = typeof(T);
        Mono.Xml.SecurityParser parser = null;
        SecurityElement selment = null;
        parser = new Mono.Xml.SecurityParser();
        parser.LoadXml(xmlStr);
        selment = parser.ToXml();

        FieldInfo info = null;
        retObj = System.Activator.CreateInstance<T>();
        foreach (SecurityElement childSElement in selment.Children)
        {
            info = srcType.GetField(childSElement.Tag);
            if (null == info)
            {
                continue;
            }
            if (info.FieldType == typeof(string))
            {
                info.SetValue(retObj, childSElement.Text);
            }
            else if (info.FieldType == typeof(int))
            {
                // int.Parse throws on empty or non-numeric text, which aborts the whole
                // conversion.
                info.SetValue(retObj, int.Parse(childSElement.Text));
            }
            else if (info.FieldType.IsGenericType)
            {
                // Only the first type argument is used, so the field must be a collection whose
                // Add takes one argument of that type.
                fieldArgType = info.FieldType.GetGenericArguments()[0];
                if (info.FieldType.IsGenericTypeDefinition)
                {
                    Type genericType = info.FieldType.MakeGenericType(new Type[] { fieldArgType });
                }
                method = info.FieldType.GetMethod("Add");
                // A null collection is created and stored before adding, so the first matching
                // element allocates it and later ones append to it.
                object fieldObj = info.GetValue(retObj);
                if (null == fieldObj)
                {
                    fieldObj = Activator.CreateInstance(info.FieldType);
                    info.SetValue(retObj, fieldObj);
                }
                object paramObj = null;
                if (fieldArgType == typeof(string))
                {
                    paramObj = childSElement.Text;
                }
                else if (fieldArgType.IsClass)
                {

                    // Class items are filled from the element's own children. Each public field of
                    // the item takes the child with the same tag, converted with Convert.ToInt32
                    // for int fields and assigned as raw text otherwise. Missing children leave
                    // those fields at their defaults.
                    paramObj = Activator.CreateInstance(fieldArgType);
                    FieldInfo[] fieldArgInfos = fieldArgType.GetFields();

                    foreach (FieldInfo fieldArgInfo in fieldArgInfos)
                    {
                        SecurityElement tempInfo = childSElement.SearchForChildByTag(fieldArgInfo.Name);
                        if (null == tempInfo)
                        {
                            continue;
                        }
                        if (fieldArgInfo.FieldType == typeof(int))
                        {
                            fieldArgInfo.SetValue(paramObj, Convert.ToInt32(tempInfo.Text));
                        }
                        else
                        {
                            fieldArgInfo.SetValue(paramObj, tempInfo.Text);
                        }
                    }
                }
                // Element types that are neither string nor a class, such as int in List<int>,
                // produce no item.
                if (null != paramObj)
                {
                    method.Invoke(fieldObj, new object[] { paramObj });
                }
            }
        }
        return retObj;
    }

    /// <summary>
    /// Splits on the entries of ServerArraySplit and drops empty pieces; returns null for null,
    /// empty or separator-only input. Pieces that fail to parse stay -1 and are logged, e.g.
    /// "3||x|7" gives [3, -1, 7].
    /// </summary>
    public static int[] ConvertServerStringToIntArray(string srcStr)
    {
        if (string.IsNullOrEmpty(srcStr))
        {
            return null;
        }

        string[] resArray = srcStr.Split(ServerArraySplit, System.StringSplitOptions.RemoveEmptyEntries);
        if (resArray.Length <= 0)
        {
            return null;
        }

        int[] ret = new int[resArray.Length];
        for (int i = 0; i < resArray.Length; i++)
        {
            int tmpVal = -1;
            ret[i] = tmpVal;
            if (int.TryParse(resArray[i], out tmpVal))
            {
                ret[i] = tmpVal;
            }
            else
            {
                Debug.LogError("Error int format, string = " + resArray[i]);
            }
        }
        return ret;
    }

    /// <summary>
    /// Separator set used by ConvertServerStringToIntArray. It is public and writable, so changing
    /// it affects every later split.
    /// </summary>
    public static string[] ServerArraySplit = new string[] { "|" };
    #endregion

    #region KMP算法:
    /// <summary>
    /// KMP 返回第一次匹配到的序列在srcStr中的起始坐标
    /// </summary>
    /// <param name="srcStr"></param>
    /// <param name="matchStr"></param>
    /// <returns></returns>
    public static int KMP(string srcStr, string matchStr, int startIndex)
    {
        // Builds the failure table for this pattern on every call; repeated searches can build it
        // once with GetNextVal and use the overload that takes it. The pattern needs at least one
        // character, because the table's first slot is always written.
        int[] nextVals = new int[matchStr.Length];
        GetNextVal(matchStr, nextVals);
        return KMP(srcStr, matchStr, nextVals, startIndex);
    }

    /// <summary>
    /// Fills next so that next[i] is the length of the longest proper prefix of matchStr[0..i-1]
    /// that is also its suffix, with next[0] = -1 as the restart marker; e.g. "abab" gives [-1, 0,
    /// 0, 1]. The array must be at least as long as matchStr.
    /// </summary>
    public static void GetNextVal(string matchStr, int[] next)
    {
        int i = 0;
        int j = -1;

        next[0] = -1;
        while (i < matchStr.Length - 1)
        {
            if (j == -1 || matchStr[i] == matchStr[j])
            {
                i++;
                j++;
                next[i] = j;
            }
            else
            {
                // On a mismatch, falls back to the next shorter prefix that still matches instead
                // of restarting from 0.
                j = next[j];
            }
        }
    }

    /// <summary>
    /// Scans srcStr from startIndex and returns the index of the first full match at or after it,
    /// or -1 if there is none. Comparison is exact, so case-insensitive callers pass lowercased
    /// text; e.g. "xabab" searched for "abab" from 0 returns 1.
    /// </summary>
    public static int KMP(string srcStr, string matchStr, int[] nextVals, int startIndex)
    {
        int j = 0;
        while (startIndex < srcStr.Length && j < matchStr.Length)
        {
            // A j of -1 means no prefix matches, so both indexes advance and matching restarts at
            // pattern position 0.
            if (j == -1 || srcStr[startIndex] == matchStr[j])
            {
                startIndex++;
                j++;
            }
            else
            {
                j = nextVals[j];
            }
        }

        if (j == matchStr.Length)
        {
            // startIndex has moved past the match's last character, so subtracting the pattern
            // length gives the match's start.
            return startIndex - matchStr.Length;
        }
        return -1;
    }
    #endregion

    #region KMP用法:
    /// <summary>
    /// 将文本中指定的字符转化为 ***的符号
    /// </summary>
    /// <param name="srcStr">原字符串</param>
    /// <param name="matchStr">要匹配的字符串</param>
    /// <param name="isRecursion">是否需要循环替换(避免遗漏)</param>
    /// <returns></returns>
    public static string Replace(string srcStr, string matchStr, bool isRecursion)
    {

        // Only the copy used for searching is lowercased, so matchStr must itself be lowercase to
        // match, while the result keeps the original casing outside masked spans.
        string srcLowStr = srcStr.ToLower();
        return Replace(srcStr, srcLowStr, matchStr, isRecursion);
    }

    /// <summary>
    /// 将文本中指定的字符转化为 ***的符号
    /// </summary>
    /// <param name="srcStr">原字符串</param>
    /// <param name="srcLowStr">原字符串(全小写)</param>
    /// <param name="matchStr">要匹配的字符串</param>
    /// <param name="isRecursion">是否需要循环替换(避免遗漏)</param>
    /// <returns></returns>
    public static string Replace(string srcStr, string srcLowStr, string matchStr, bool isRecursion)
    {
        // The default mask is one asterisk per pattern character, which keeps the text length
        // unchanged.
        string replaceStr = new string('*', matchStr.Length);
        return Replace(srcStr, srcLowStr, matchStr, replaceStr, isRecursion);
    }

    public static string Replace(string srcStr, string srcLowStr, string matchStr, string rpStr, bool isRecursion)
    {
        int[] next = new int[matchStr.Length];
        GetNextVal(matchStr, next);
        return Replace(srcStr, srcLowStr, matchStr, rpStr, next, isRecursion);
    }

    /// <summary>
    /// Finds each match in srcLowStr, takes the same span from srcStr, and replaces every
    /// occurrence of that exact text with rpStr. Positions found in srcLowStr line up with srcStr
    /// only while rpStr has the pattern's length. With isRecursion false, only the first match's
    /// casing is masked; with true the search continues, so "Bad bad" with "bad" becomes "*** ***"
    /// after two passes.
    /// </summary>
    public static string Replace(string srcStr, string srcLowStr, string matchStr, string rpStr, int[] nextVals, bool isRecursion)
    {
        int startIndex = 0;

        do
        {
            startIndex = KMP(srcLowStr, matchStr, nextVals, startIndex);
            if (startIndex == -1)
            {
                break;
            }

            //匹配到的文本长度
            var rpSrcStr = srcStr.Substring(startIndex, matchStr.Length);
            srcStr = srcStr.Replace(rpSrcStr, rpStr);

            //更新查找位置: 
            startIndex = startIndex + matchStr.Length;
            if (isRecursion == false)
            {
                break;
            }

        } while (isRecursion == true);

        return srcStr;
    }

    #endregion

    #region 

    /// <summary>
    /// Reads the whole file into memory before hashing it.
    /// </summary>
    public static string CalculateFileMd5(string filename)
    {
        byte[] buffer = File.ReadAllBytes(filename);
        return CalculateMd5(buffer);
    }

    /// <summary>
    /// Returns the MD5 digest as 32 lowercase hex characters, two per byte through "x2"; null input
    /// returns an empty string.
    /// </summary>
    public static string CalculateMd5(byte[] bts)
    {

        if (null == bts)
        {
            return string.Empty;
        }

        using (MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider())
        {
            byte[] hasResultBytes = md5CSP.ComputeHash(bts);
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < hasResultBytes.Length; i++)
            {
                stringBuilder.Append(hasResultBytes[i].ToString("x2"));
            }
            return stringBuilder.ToString();
        }

    }
    #endregion


    #region UI Scene

    /// <summary>
    /// Disables each enabled camera whose culling mask includes neither layer 11 nor layer 12. It
    /// returns every camera from Camera.allCameras that lacks both layers, so ResetSceneCameras can
    /// later switch the same set back on.
    /// </summary>
    public static List<Camera> SetSceneCameras()
    {
        int bttlLayer = (1 << 11) | (1 << 12);
        Camera[] cams = Camera.allCameras;
        List<Camera> retCams = new List<Camera>();
        for (int i = 0; i != cams.Length; ++i)
        {
            Camera cam = cams[i];

            if (cam.enabled)
            {
                if ((cam.cullingMask & bttlLayer) == 0)
                {
                    cam.enabled = false;
                }
            }

            if ((cam.cullingMask & bttlLayer) == 0)
            {
                retCams.Add(cam);
            }
        }
        return retCams;
    }

    /// <summary>
    /// Sets each camera's enabled flag to bActive, writing only when the flag differs; passing the
    /// list from SetSceneCameras with true undoes that call.
    /// </summary>
    public static void ResetSceneCameras(List<Camera> cams, bool bActive)
    {
        foreach (Camera cam in cams)
        {
            if (cam.enabled != bActive)
            {
                cam.enabled = bActive;
            }
        }
    }
    #endregion

    #region NGUI Utility

    /// <summary>
    /// Returns the local x of the widget's right edge. The width is relativeSize scaled by the x
    /// scale (also applied to y) and then shifted by the pivot offset; e.g. x 10, relativeSize.x 1,
    /// scale.x 100 and pivotOffset.x -0.5 give 10 + 100 × 0.5 = 60.
    /// </summary>
    public static float GetWidgetRightPos(UIWidget ui)
    {
        Vector2 scale = ui.transform.localScale;
        var relativeSize = (Vector3)ui.relativeSize;
        var realSize = relativeSize * scale.x;
        float tlocalRightPosX = ui.transform.localPosition.x;
        tlocalRightPosX += ((realSize.x) * (1 + ui.pivotOffset.x));
        return tlocalRightPosX;
    }
    #endregion

    #region nguiutility2
    /// <summary>
    /// 天梯图标设置
    /// </summary>
    /// <param name="sprBg">UISprite BG</param>
    /// <param name="sprLv">UISprite Label</param>
    /// <param name="upwardsLv">Level ID</param>
    public static void SetLadderIcons(UISprite sprBg, UISprite sprLv, int upwardsLv)
    {
        // With the ladder setting off, both sprites are left as they are.
        if (!GameSettingsConfManager.Instance.Ladder)
        {
            return;
        }

        LadderConfgData ladderCf = PlayerManager.instance.mLadderCfg;
        // When no config exists for the level, the level sprite is hidden but the background keeps
        // its previous sprite.
        LadderConfig lc = ladderCf.GetConfig(upwardsLv);
        if (lc != null)
        {
            sprBg.spriteName = lc.icon_bg;
            sprBg.MakePixelPerfect();

            if (string.IsNullOrEmpty(lc.icon_lv))
            {//如果Icon路径为空 隐藏自身
                sprLv.gameObject.SetActive(false);
            }
            else
            {
                sprLv.gameObject.SetActive(true);
                sprLv.spriteName = lc.icon_lv;
                sprLv.MakePixelPerfect();
            }
        }
        else
        {
            sprLv.gameObject.SetActive(false);
        }
    }

    //Text set
    public static void SetLadderIcons(UISprite sprBg, UILabel txtLv, int upwardsLv)
    {
        if (!GameSettingsConfManager.Instance.Ladder)
        {
            return;
        }

        LadderConfgData ladderCf = PlayerManager.instance.mLadderCfg;
        LadderConfig lc = ladderCf.GetConfig(upwardsLv);
        if (lc != null)
        {
            // This text variant uses icon_pic for the background instead of icon_bg.
            sprBg.spriteName = lc.icon_pic;
            sprBg.MakePixelPerfect();

            if (lc.level <= 0)
            {
                //0为占位Lv
                txtLv.text = string.Empty;
                return;
            }
            else if (lc.sub_level > 0)
            {
                // The sub-level is appended directly after the name, e.g. name X with sub-level 2
                // gives Upwards_MatchLevel:X2.
                txtLv.text = Conf.LangMappingKeys.Upwards_MatchLevel + ":" + lc.Name + lc.sub_level;
            }
            else
            {
                txtLv.text = Conf.LangMappingKeys.Upwards_MatchLevel + ":" + lc.Name;
            }
        }
        else
        {
            // An unknown level hides the label and leaves the background unchanged.
            txtLv.gameObject.SetActive(false);
        }
    }

    #endregion



    #region nguiutility4
    public static void AutoSetLabel(GameObject go, string cldName, string txt)
    {
        AutoSetLabel(go.transform, cldName, txt);
    }

    /// <summary>
    /// Looks up a direct child, or a slash path, by name and sets its UILabel text; a missing child
    /// or label is ignored silently.
    /// </summary>
    public static void AutoSetLabel(Transform tsf, string cldName, string txt)
    {
        var chTsf = tsf.FindChild(cldName);

        if (null == chTsf)
        {
            return;
        }

        UILabel label = chTsf.GetComponent<UILabel>();
        if (null == label)
        {
            return;
        }

        label.text = txt;
    }

    // sprite set
    public static void AutoSetSprite(GameObject go, string cldName, string sprName)
    {
        AutoSetSprite(go.transform, cldName, sprName);
    }

    /// <summary>
    /// Switches the child's atlas first when needed, then always sets the sprite name, even when no
    /// atlas holds it.
    /// </summary>
    public static void AutoSetSprite(Transform tsf, string cldName, string sprName)
    {

        var chTsf = tsf.FindChild(cldName);
        if (null == chTsf)
        {
            return;
        }

        UISprite sprite = chTsf.GetComponent<UISprite>();
        if (null == sprite)
        {
            return;
        }

        AutoSetAtlasBySprite(sprite, sprName);
        sprite.spriteName = sprName;


    }

    #endregion
}
