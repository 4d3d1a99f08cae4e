/*
 * Defines integer map cells and rectangles and the saved records for placed objects. MapPos and
 * MapRect compare by value and use half-open bounds. The ObjectData family maps its fields to
 * server names through SgJson.ServerName; BuildingData, AvatarData and HeroData add state, the
 * friend flag and hero stats, and RallyPointData and ResourceCollectorData extend buildings.
 * HeroData also reads hero configuration for hit points and experience, notifies the Hero
 * observers registered with it, and reads its skill level from equipped artifacts.
 */
using UnityEngine;
using System.Collections.Generic;
using Inv;

[SerializeField]
public class MapPos
{
    public int x;
    public int y;

    public MapPos()
    {
        x = 0;
        y = 0;
    }
    public MapPos(int xPos , int yPos)
    {
        x = xPos;
        y = yPos;
    }
    public MapPos(MapPos pos)
    {
        x = pos.x;
        y = pos.y;
    }

    /// <summary>
    /// Returns a new (-1,-1) on each call, so test it with ==, which compares coordinates, not
    /// identity.
    /// </summary>
    public static MapPos Null
    {
        get
        {
            return new MapPos(-1 , -1);
        }
    }

    /// <summary>
    /// Builds a temporary position and compares coordinates.
    /// </summary>
    public bool Equals(int xPos, int yPos)
    {
        return this == new MapPos(xPos, yPos);
    }

    public bool Equals(MapPos pos)
    {
        return this == pos;
    }

    /// <summary>
    /// Both arithmetic operators return a new MapPos and leave the operands unchanged.
    /// </summary>
    public static MapPos operator -(MapPos op1 , MapPos op2)
    {
        MapPos ret = new MapPos();
        ret.x = op1.x - op2.x;
        ret.y = op1.y - op2.y;
        return ret;
    }

    public static MapPos operator +(MapPos op1, MapPos op2)
    {
        MapPos ret = new MapPos();
        ret.x = op1.x + op2.x;
        ret.y = op1.y + op2.y;
        return ret;
    }

    public static bool operator ==(MapPos op1 , MapPos op2 )
    {
        return (op1.x == op2.x) && (op1.y == op2.y);
    }
    public static bool operator !=(MapPos op1, MapPos op2 )
    {
        return (op1.x != op2.x) || (op1.y != op2.y);
    }
}

/// <summary>
/// Covers cells from leftTop inclusive to leftTop plus size exclusive on each axis.
/// </summary>
public class MapRect
{
    public MapPos leftTop;
    public int width;
    public int height;

    public MapRect()
    {
        leftTop = new MapPos();
        width = 0;
        height = 0;
    }

    public MapRect(MapPos pos, int w , int h)
    {
        leftTop = pos;
        width = w;
        height = h;
    }

    /// <summary>
    /// leftTop is copied as a reference, so the new rect shares its MapPos with the source.
    /// </summary>
    public MapRect(MapRect rect)
    {
        leftTop = rect.leftTop;
        width = rect.width;
        height = rect.height;
    }

    /// <summary>
    /// Example: leftTop (2,3), width 4 and height 2 cover x 2..5 and y 3..4, so (6,3) is outside.
    /// </summary>
    public bool Contain(MapPos pos)
    {
        if (pos.x >= leftTop.x && pos.x < leftTop.x + width
            && pos.y >= leftTop.y && pos.y < leftTop.y + height)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Uses strict comparisons, so rects that only share an edge do not overlap; e.g. x 0..1 (width
    /// 2) and a rect starting at x 2.
    /// </summary>
    public bool Overlap(MapRect rc)
    {
        if (rc.leftTop.x + rc.width > leftTop.x && rc.leftTop.x < leftTop.x + width
            && rc.leftTop.y + rc.height > leftTop.y && rc.leftTop.y < leftTop.y + height)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    
}

/// <summary>
/// Fields common to every placed object: objectID holds a WOEObjectID value, uniqueID identifies
/// the instance, and leftTopPos is one int made from the cell by WOEUtility.TwoDimenToOneDimen.
/// </summary>
public class ObjectData
{
    [SgJson.ServerName("build_type")]
    public int objectID;
    [SgJson.ServerName("level")]
    public CryptoIntVar level = 0;
    [SgJson.ServerName("build_id")]
    public int uniqueID;
    [SgJson.ServerName("position")]
    public int leftTopPos;

    public ObjectData()
    {
    }

    public ObjectData( ObjectData data)
    {
        uniqueID = data.uniqueID;
        objectID = data.objectID;
        level = data.level;
        leftTopPos = data.leftTopPos;
    }

    /// <summary>
    /// uniqueID is left at 0.
    /// </summary>
    public ObjectData( int id , int l , int ltp )
    {
        objectID = id;
        level = l;
        leftTopPos = ltp;
    }

    /// <summary>
    /// Position and uniqueID stay 0; derived constructors fill in leftTopPos.
    /// </summary>
    public ObjectData( WOEObjectID id , int l )
    {
        objectID = (int)id;
        level = l;
    }
}

public class BuildingData : ObjectData
{
    /// <summary>
    /// Holds a WOEStateID value as an int.
    /// </summary>
    [SgJson.ServerName("status")]
    public int buildingState;
    [SgJson.ServerName("update_end_time")]
    public CryptoIntVar updateEndTime = 0;

    public BuildingData()
    {
    }

    public BuildingData(BuildingData data)
        : base( data )
    {
        buildingState = data.buildingState;
        updateEndTime = data.updateEndTime;
    }

    public BuildingData( int id , int l , int ltp , WOEStateID state ) 
        : base (id, l , ltp )
    {
        buildingState = (int)state;
    }

    public BuildingData(WOEObjectID id, int l, MapPos ltp, WOEStateID state)
        : base(id, l)
    {
        // Converts the cell with the building layout.
        leftTopPos = WOEUtility.TwoDimenToOneDimen(ltp, ObjectType.OT_Building);
        buildingState = (int)state;
    }
}

public class AvatarData : ObjectData
{
    [SgJson.ServerName("friend")]
    public bool friend;

    /// <summary>
    /// isSuccor and trainRes have no server name and are not carried by the copy constructor.
    /// </summary>
    public bool isSuccor = false;

    public Resource trainRes = Resource.RESOURCE_Food;

    public AvatarData()
    {
    }

    public AvatarData(AvatarData data)
        : base( data )
    {
        friend = data.friend;
    }

    public AvatarData(int id, int l, int ltp, bool f)
        : base(id, l, ltp)
    {
        friend = f;
    }

    public AvatarData(WOEObjectID id, int l, MapPos ltp, bool f)
        : base(id, l)
    {
        // Converts the cell with the avatar layout, unlike BuildingData.
        leftTopPos = WOEUtility.TwoDimenToOneDimen(ltp, ObjectType.OT_Avatar);
        friend = f;
    }
}

public class HeroData : AvatarData
{
    [SgJson.ServerName("hp")]
    public CryptoIntVar hp = 0;
    [SgJson.ServerName("exp")]
    public CryptoIntVar exp = 0;
    [SgJson.ServerName("slot_index")]
    public int slotIndex;
    [SgJson.ServerName("recover_start_time")]
    public CryptoIntVar recoverEndTime = 0;
    [SgJson.ServerName("defence")]
    public int defencePos;

    private bool isDirty = false;

    public int extra_slot;

    public List<Item> equipment_list;

    private CryptoIntVar mBasicHp = 0;

    private bool mInDungeon = false;
    public bool InHeroDungeon { get { return mInDungeon; } set { mInDungeon = value; } }

    /// <summary>
    /// Created on the first AddObserver.
    /// </summary>
    private List<Hero> mObservers;

    public int BasicHp
    {
        get { return mBasicHp; }
        set { mBasicHp = value; }
    }

    public HeroData()
    {
        equipment_list = new List<Item>();
    }

    /// <summary>
    /// Copies the saved stats and the dirty flag, then marks each equipment as valid for this hero.
    /// The equipment list is shared with the source, not duplicated; BasicHp, extra_slot, the
    /// dungeon flag and observers start at their defaults.
    /// </summary>
    public HeroData(HeroData data)
        : base(data)
    {
        slotIndex = data.slotIndex;

        hp = data.hp;
        exp = data.exp;
        recoverEndTime = data.recoverEndTime;
        defencePos = data.defencePos;
        isDirty = data.isDirty;

        equipment_list = data.equipment_list;
        CheckEquipmentValid();
    }

    /// <summary>
    /// Every item in equipment_list must be an Inv.Equipment, since the loop casts each one.
    /// </summary>
    public void CheckEquipmentValid()
    {
        foreach (Inv.Equipment eq in equipment_list)
        {
            eq.SetValid(this);
        }
    }
    /// <summary>
    /// Reads the upgrade entry for the current level (level 1 is entry 0), rescales hp from BasicHp
    /// (the previous maximum; that entry's hit points while it is unset) to that entry's hit points
    /// with rounding, and sets BasicHp to that entry's hit points.
    /// </summary>
    public void ReInitProperties()
    {
        var heroId = (WOEObjectID)objectID;
        var heroConfig = Conf.BaseConf<Conf.HeroConfManager>.Instance.GetData(heroId);
        var upgradeConf = heroConfig.upgradeData[(int)level - 1];
        var p = (float)hp / (BasicHp > 0 ? BasicHp : upgradeConf.hitPoints);
        hp = Mathf.RoundToInt(upgradeConf.hitPoints * p);
        BasicHp = Mathf.RoundToInt(upgradeConf.hitPoints);
    }

    /// <summary>
    /// Maximum hit points at the current level; level must be between 1 and the number of upgrade
    /// entries.
    /// </summary>
    public int TotalHp
    {
        get
        {
            var heroId = (WOEObjectID)objectID;
            var heroConfig = Conf.BaseConf<Conf.HeroConfManager>.Instance.GetData(heroId);
            var upgradeConf = heroConfig.upgradeData[(int)level - 1];
            return upgradeConf.hitPoints;
        }
    }

    public int UpgradeExp
    {
        get
        {
            var heroId = (WOEObjectID)objectID;
            var heroConfig = Conf.BaseConf<Conf.HeroConfManager>.Instance.GetData(heroId);

            // Clamps the index: level 0 uses entry 0, and a level past the table uses the last
            // entry.
            int index = level - 1;

            if ( index < 0 )
            {
                index = 0;
            }
            else
            {
                index = index >= heroConfig.upgradeData.Count ? (heroConfig.upgradeData.Count - 1) : index;
            }

            var upgradeConf = heroConfig.upgradeData[index];
            return upgradeConf.upgradeExp;
        }
    }

    public bool IsDirty
    {
        get
        {
            return isDirty;
        }
        set
        {
            isDirty = value;
        }
    }

    /// <summary>
    /// Ignores a hero that is already registered.
    /// </summary>
    public void AddObserver(Hero h)
    {
        if( null == mObservers )
        {
            mObservers = new List<Hero>();
        }

        if( !mObservers.Contains(h) )
        {
            mObservers.Add( h );
        }
    }

    public void RemoveObserver(Hero h)
    {
        if( null == mObservers )
            return;

        mObservers.Remove(h);
    }

    public void ClearObservers()
    {
        if( null == mObservers )
            return;

        mObservers.Clear();
    }

    public void OnDataChanged()
    {
        if( null == mObservers )
            return;

        // Walks backwards so an observer that removes itself during its callback does not cause
        // another to be skipped.
        for( int i = mObservers.Count - 1 ; i >=0 ; --i )
        {
            mObservers[i].OnDataChanged();
        }
    }

    #region skill effect

    /// <summary>
    /// Returns the skill level of the first artifact whose equipment-skill config, looked up by
    /// item code and item level, has skill_affected above zero; returns 0 when there is no list or
    /// no such artifact.
    /// </summary>
    public int SkillLevel
    {
        get
        {
            var list = equipment_list;

            if (null == list)
                return 0;

            for (int i = 0; i <list.Count; ++i)
            {
                if (!(list[i].ItCf is Conf.ArtifactConf))
                {
                    continue;
                }
                Conf.EquipmentSkillConf conf = Conf.BaseConf<Conf.ItemConfManager>.Instance.GetEquipmentSkillConf(
                    (list[i].item_code), (int)list[i].level);

                if ( null == conf )
                    continue;

                if (conf.skill_affected > 0)
                {
                    return (int)conf.skill_level;
                }
            }

            return 0;
        }
    }
    #endregion
}

/// <summary>
/// Building record that also stores heroID.
/// </summary>
public class RallyPointData : BuildingData
{
    [SgJson.ServerName("hero_id")]
    public int heroID;

    public RallyPointData()
    {
    }

    public RallyPointData(int id, int l, int ltp, WOEStateID state)
        : base(id, l, ltp, state)
    {
    }
}

/// <summary>
/// Building record with two extra server fields, last_clear_time and plundered_num.
/// </summary>
public class ResourceCollectorData : BuildingData
{
    [SgJson.ServerName("last_clear_time")]
    public CryptoIntVar lastClearTime = 0;
    [SgJson.ServerName("plundered_num")]
    public CryptoIntVar plunderedResourceNum = 0;

    public ResourceCollectorData()
    {
    }
}
