/*
 * Keeps blessing items in four tables keyed by place: the player's and the opponent's live items,
 * and the attacker's and defender's items during a replay. isReplay decides which pair a call
 * uses. The singleton is created on first access and registers for network events in init.
 * GetPlayerBagInConfig sends a SendGetEquipsEvent and stores the callback; a successful reply
 * replaces the hero, building and army lists before the callback runs. Combat code asks for
 * attack, HP and anti bonuses through ActiveDict, which picks a table from the object's IsAttacker
 * flag, and GetBlessingDatas, which keeps the items whose target_id matches the object. Bonus
 * queries and GetItemDatas return base or empty results while the feature is closed by config,
 * review mode or a low town center level.
 */
using Conf;
using SgJson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

//每个地方下的祝福列表
using IxleRia;

/// <summary>
/// 祝福道具的数据管理，包含背包，城堡，军队，英雄的数据
/// </summary>
public class BlessingItemManager
{
    /// <summary>
    /// Keys for the item tables. init creates an empty list for every value in every table, so
    /// indexing by any place finds a list.
    /// </summary>
    public enum ItemPlace
    {
        OnUI,
        InBag,
        InHero,
        InArmy,
        InBuilding,
        Other
    };
    public const string PrefabUrl = @"BlessingEffect/";
    private static BlessingItemManager _Instance;
    private Action loadOver;
    /// <summary>
    /// Local player's items outside a replay, and the side whose IsAttacker is true.
    /// </summary>
    Dictionary<ItemPlace, List<BlessingItemData>> dicBlessingItems;
    /// <summary>
    /// Opponent's items outside a replay, and the side whose IsAttacker is false.
    /// </summary>
    Dictionary<ItemPlace, List<BlessingItemData>> dicOpponentBlessingItems;

    /// <summary>
    /// Attacker's items, used only while a replay is running.
    /// </summary>
    Dictionary<ItemPlace, List<BlessingItemData>> dicAttBlessingItems;
    /// <summary>
    /// Defender's items, used only while a replay is running.
    /// </summary>
    Dictionary<ItemPlace, List<BlessingItemData>> dicDefBlessingItems;

    //背包
    string[] listToBagQuailty;
    int maxBag;
    /// <summary>
    /// Config switch, forced to false in review mode. IsOpen adds the town center level check on
    /// top of it.
    /// </summary>
    bool isOpen;
    bool isLoadBag;
    BlessingSettingConf mBsCnf;
    /// <summary>
    /// Creates the manager on first access and runs init at once, so the listener and all four
    /// tables exist before any other call.
    /// </summary>
    public static BlessingItemManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new BlessingItemManager();
                _Instance.init();
            }
            return _Instance;
        }
    }
    private BlessingItemManager()
    {

    }

    /// <summary>
    /// Registers snsReceived with NSSnsProxy, builds the tables, then reads the on/off switch and
    /// the auto-to-bag qualities from gameplay config.
    /// </summary>
    public void init()
    {
        NSSnsProxy.SnsReceived snsRec = new NSSnsProxy.SnsReceived(this.snsReceived);
        NSSnsProxy.Instance.addListener(snsRec, false);

        dicBlessingItems = new Dictionary<ItemPlace, List<BlessingItemData>>();
        dicOpponentBlessingItems = new Dictionary<ItemPlace, List<BlessingItemData>>();
        dicAttBlessingItems = new Dictionary<ItemPlace, List<BlessingItemData>>();
        dicDefBlessingItems = new Dictionary<ItemPlace, List<BlessingItemData>>();
        foreach (ItemPlace place in Enum.GetValues(typeof(ItemPlace)))
        {
            dicBlessingItems.Add(place, new List<BlessingItemData>());
            dicOpponentBlessingItems.Add(place, new List<BlessingItemData>());
            dicAttBlessingItems.Add(place, new List<BlessingItemData>());
            dicDefBlessingItems.Add(place, new List<BlessingItemData>());
        }

        //根据配置判断是否开启
        BlessingSwith swith = BaseConf<GameplayConfManager>.Instance.GetConfig<BlessingSwith>();
        // Only the value 1 opens the feature; the config default of -1 and any other value keep it
        // closed.
        this.isOpen = swith.blessing_isopen == 1 ? true : false;
        // Review mode overrides the config switch.
        if (WoeLuaProxy.Instance.InReview)
        {
            this.isOpen = false;
        }
        BlessToBag bag = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfig<BlessToBag>();
        // A config value of "3,4,5" becomes the entries "3", "4" and "5".
        this.listToBagQuailty = bag.bless_auto_to_bag_quality.Split(',');
        isLoadBag = false;
    }

    #region 背包
    /// <summary>
    /// Parses each configured entry and returns true at the first one equal to the quality. With
    /// "3,4,5", quality 4 returns true and quality 6 returns false.
    /// </summary>
    public bool CanToBag(int quailty)
    {
        foreach (string str in listToBagQuailty)
        {
            if ((int.Parse(str) == quailty))
                return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Inserts the items one at a time through the sorted insert, so the place list stays ordered
    /// by position.
    /// </summary>
    public void SaveItem(List<BlessingItemData> listItems, ItemPlace type, bool isPlayer = true)
    {
        foreach (BlessingItemData data in listItems)
        {
            SaveItem(data, type, isPlayer);
        }
    }
    /// <summary>
    /// Chooses the target list the same way GetAppointItems does. The list created on the next line
    /// is always replaced by a stored one.
    /// </summary>
    public void SaveItem(BlessingItemData data, ItemPlace type, bool isPlayer = true)
    {
        List<BlessingItemData> list = new List<BlessingItemData>();
        if (isReplay())
        {
            //战报
            if (isPlayer)
                list = dicAttBlessingItems[type];
            else
                list = dicDefBlessingItems[type];
        }
        else
        {
            if (isPlayer)
                list = dicBlessingItems[type];
            else
                list = dicOpponentBlessingItems[type];
        }
        // The sorted insert does not check guids, so saving the same item twice keeps two copies.
        SaveItem(list, data);
    }

    /// <summary>
    /// Passes no side, so it always removes from the player or attacker side.
    /// </summary>
    public void RemoveItem(List<BlessingItemData> listItems, ItemPlace type)
    {
        foreach (BlessingItemData data in listItems)
        {
            RemoveItem(data, type);
        }
    }
    /// <summary>
    /// Removes only the first item with the same guid from the chosen place list.
    /// </summary>
    public void RemoveItem(BlessingItemData data, ItemPlace type, bool isPlayer = true)
    {
        List<BlessingItemData> list = GetAppointItems(type, isPlayer);
        if (list != null)
        {
            foreach (BlessingItemData item in list)
            {
                if (String.Equals(item.item_guid, data.item_guid))
                {
                    list.Remove(item);
                    // Leaving the loop right after Remove is needed, because continuing a foreach
                    // over a list that was just changed throws.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Replaces a whole place list. It clears the stored list and inserts the new items sorted by
    /// position, so positions 5, 1 and 3 end up in the order 1, 3, 5.
    /// </summary>
    public void UpdateItem(List<BlessingItemData> listItems, ItemPlace type, bool isPlayer = true)
    {
        List<BlessingItemData> list = GetAppointItems(type, isPlayer);
        if (list != null)
        {
            list.Clear();
            SaveItem(listItems, type, isPlayer);
        }
    }
    /// <summary>
    /// Swaps in the new data for each item with a matching guid. The list keeps its old order even
    /// if the position changed, and an item with no match is not added.
    /// </summary>
    public void UpdateItem(BlessingItemData itemData, ItemPlace type, bool isPlayer = true)
    {
        List<BlessingItemData> list = GetAppointItems(type, isPlayer);
        UpdateItem(list, itemData);
    }

    /// <summary>
    /// Returns a new list of the items on one target. It is empty when the feature is closed.
    /// </summary>
    public List<BlessingItemData> GetItemDatas(string id, ItemPlace type, bool isPlayer = true)
    {
        List<BlessingItemData> datas = new List<BlessingItemData>();

        if (this.IsOpen)
        {
            if (isReplay())
            {
                //战报
                if (isPlayer)
                    datas = GetItemDatas(dicAttBlessingItems, id, type);
                else
                    datas = GetItemDatas(dicDefBlessingItems, id, type);
            }
            else
            {
                if (isPlayer)
                    datas = GetItemDatas(dicBlessingItems, id, type);
                else
                    datas = GetItemDatas(dicOpponentBlessingItems, id, type);
            }
        }
        return datas;//返回null在lua里有问题
    }

    /// <summary>
    /// Takes the first item on the target whose config type equals type. It then reads, by
    /// reflection, the config field named lv_ followed by the item's level, and returns that field
    /// as a string. It returns an empty string when nothing matches.
    /// </summary>
    public string GetItemInfo(string id, ItemPlace place, int type)
    {
        string value = string.Empty;
        List<BlessingItemData> datas = GetItemDatas(id, place);
        foreach (BlessingItemData data in datas)
        {
            Conf.BlessingData hdata = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(data.item_code);
            if (type == (int)hdata.type)
            {
                Type t = hdata.GetType();
                FieldInfo fi = t.GetField("lv_" + data.level);

                value = fi.GetValue(hdata).ToString();
                break;
            }
        }
        return value;
    }
    /// <summary>
    /// Returns the config per flag of the first item on the target whose type matches, as a string.
    /// Callers parse it and treat 1 as a percentage and 0 as a flat value.
    /// </summary>
    public string GetItemPre(string id, ItemPlace place, int type)
    {
        string value = string.Empty;
        List<BlessingItemData> datas = GetItemDatas(id, place);
        foreach (BlessingItemData data in datas)
        {
            Conf.BlessingData hdata = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(data.item_code);
            if (type == (int)hdata.type)
            {
                value = hdata.per.ToString();
                break;
            }
        }
        return value;
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so callers that change it change the table.
    /// Unlike GetItemDatas it does not check IsOpen.
    /// </summary>
    public List<BlessingItemData> GetAppointItems(ItemPlace type, bool isPlayer = true)
    {
        List<BlessingItemData> list = new List<BlessingItemData>();
        if (isReplay())
        {
            //战报
            if (isPlayer)
                list = dicAttBlessingItems[type];
            else
                list = dicDefBlessingItems[type];
        }
        else
        {
            if (isPlayer)
                list = dicBlessingItems[type];
            else
                list = dicOpponentBlessingItems[type];
        }
        return list;
    }

    /// <summary>
    /// True only when a ReplayManager exists and reports that a replay is running.
    /// </summary>
    private bool isReplay()
    {
        bool replay = false;
        if(ReplayManager.instance != null && ReplayManager.instance.isReplay)
        {
            replay= true;
        }
        return replay;
    }

    #region 加成的数值接口
    /// <summary>
    /// Returns the attack plus the type 1 bonus of the object's items, or the unchanged attack when
    /// the feature is closed.
    /// </summary>
    public CryptoIntVar AddBlessingAttack(WOEObject obj,int atk)
    {
        CryptoIntVar addVal=atk;
        if (this.IsOpen)
        {            
            Dictionary<ItemPlace, List<BlessingItemData>> dict = ActiveDict(obj);
            addVal += GetBlessingVal(dict, obj, atk, 1);
        }
            return addVal;
    }
    /// <summary>
    /// Returns the highest level among the object's items whose config gives a positive anti-HP
    /// value at that level, or 0 when none qualifies.
    /// </summary>
    public int GetHpLv(WOEObject obj)
    {
        int hpLv = 0;
        if (this.IsOpen)
        {
            //找到最高血的
            List<BlessingItemData> blessLst = GetBlessingDatasByInst(obj);
            foreach (BlessingItemData data in blessLst)
            {
                Conf.BlessingData itemCnf = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(data.item_code);
                if (itemCnf == null)
                    continue;
                int valHpLv = itemCnf.GetAntiHpVal((int)data.level);
                if (valHpLv <= 0)
                    continue;
                // If items at levels 2 and 5 both qualify, the result is 5.
                if (data.level > hpLv) hpLv = data.level;
            }
        }
        return hpLv;
    }
    /// <summary>
    /// Takes the largest anti-attack value that any of the object's items gives at hpLv, rather
    /// than summing them. Because it starts at 0, negative values never count.
    /// </summary>
    public int GetAtkValByHpLv(WOEObject obj, int hpLv)
    {
        int atkVal = 0;
        if (this.IsOpen)
        {
            //找到血量等级
            List<BlessingItemData> blessLst = GetBlessingDatasByInst(obj);
            foreach (BlessingItemData data in blessLst)
            {
                Conf.BlessingData itemCnf = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(data.item_code);
                if (itemCnf == null)
                    continue;
                int valAtk = itemCnf.GetAntiAtkVal(hpLv);
                if (valAtk > atkVal)
                    atkVal = valAtk;
            }
        }
        return atkVal;
    }
    /// <summary>
    /// Returns the HP plus the type 2 bonus of the object's items.
    /// </summary>
    public CryptoIntVar AddBlessingHP(WOEObject obj,int hp)
    {
        CryptoIntVar addVal=hp;
        if (this.IsOpen)
        {
            
            Dictionary<ItemPlace, List<BlessingItemData>> dict = ActiveDict(obj);
            addVal += GetBlessingVal(dict, obj, hp, 2);
        }
        return addVal;
    }

    /// <summary>
    /// Starts from 0 and passes 0 as the old value. Types 3 and 4 give the sums from GetAntiVal. A
    /// percentage bonus of type 1 or 2 would multiply 0 and so add nothing.
    /// </summary>
    public CryptoIntVar AddBlessingAnti(WOEObject obj, int type, WOEObjectID tgtId = WOEObjectID.ID_None)
    {
        CryptoIntVar addVal = 0;
        if (this.IsOpen)
        {
            Dictionary<ItemPlace, List<BlessingItemData>> dict = ActiveDict(obj);
            addVal += GetBlessingVal(dict, obj, addVal, type, tgtId);
        }
        return addVal;
    }
    #endregion

    /// <summary>
    /// Detaches the network listener only if the proxy exists, then empties the four tables.
    /// </summary>
    public void Clear()
    {
        if (NSSnsProxy.IsCreated)
        {
            NSSnsProxy.Instance.removeListener(this);
        }

        if (dicBlessingItems != null)
            dicBlessingItems.Clear();
        if (dicOpponentBlessingItems != null)
            dicOpponentBlessingItems.Clear();
        if (dicAttBlessingItems != null)
            dicAttBlessingItems.Clear();
        if (dicDefBlessingItems != null)
            dicDefBlessingItems.Clear();
    }

    void OnDestroy()
    {
        Clear();
    }

    /// <summary>
    /// Handles only SendGetEquipsEvent replies and returns true for every event.
    /// </summary>
    public bool snsReceived(object evt)
    {
        SendGetEquipsEvent data = null;
        if (evt is SendGetEquipsEvent)
        {
            data = evt as SendGetEquipsEvent;
            OnBlessingItemReceived(data.Data);
        }

        return true;
    }

    /// <summary>
    /// When the config keeps the feature closed, it runs the callback at once and sends no request.
    /// Otherwise the callback waits in loadOver until a reply with code 0 arrives. A second call
    /// before that reply replaces the waiting callback, and any later successful reply runs the
    /// stored callback again.
    /// </summary>
    public void GetPlayerBagInConfig(Action callBack)
    {
        if (!IsOpenOfConfig())
        {
            callBack();
            return;
        }
        //Awake这时playerinfo还未取完，loadOver放到info的回调里执行
        loadOver = callBack;

        SendGetEquipsEvent msg = new SendGetEquipsEvent();
        msg.SetRequestData();
        NSSnsProxy.Instance.addToSendQueue(msg);
    }


    /// <summary>
    /// Reports only the config and review switch, without the town center level check.
    /// </summary>
    public bool IsOpenOfConfig()
    {
        return isOpen;
    }

    /// <summary>
    /// Reads BlessingSettingConf on first use and caches it. If the required town center level is
    /// 5, a level 4 player gets false whatever the switch says.
    /// </summary>
    public bool IsOpen
    {
        get 
        {
            if (mBsCnf == null)
            {
                mBsCnf = BaseConf<GameSettingsConfManager>.Instance.GetConfig<BlessingSettingConf>();
            }
            if (PlayerManager.instance == null ||
                PlayerManager.instance.Player.GetTownCenterLevel() < mBsCnf.blessing_required_town_lv)
            {
                return false;
            }
            return isOpen;
        }
    }

    /// <summary>
    /// Only stored and returned here; init starts it at false.
    /// </summary>
    public bool IsLoadBag
    {
        set { isLoadBag = value; }
        get { return isLoadBag; }
    }

    //最大背包数
    public int MaxBag
    {
        set { maxBag = value; }
        get { return maxBag; }
    }

    /// <summary>
    /// Picks the item table for the object's side and for the replay state. When closed, it returns
    /// a new dictionary with no place keys. Its callers check IsOpen first, so that empty
    /// dictionary is not indexed.
    /// </summary>
    Dictionary<ItemPlace, List<BlessingItemData>> ActiveDict(WOEObject obj)
    {
        Dictionary<ItemPlace, List<BlessingItemData>> dict = new Dictionary<ItemPlace, List<BlessingItemData>>();
        if (this.IsOpen)
        {
            
            if (isReplay())
            {
                //战报
                if (obj.IsAttacker)
                    dict = dicAttBlessingItems;
                else
                    dict = dicDefBlessingItems;
            }
            else
            {
                if (obj.IsAttacker)
                    dict = dicBlessingItems;
                else
                    dict = dicOpponentBlessingItems;
            }
        }
        return dict;
    }

    /// <summary>
    /// Chains ActiveDict and GetBlessingDatas to get the items attached to one object.
    /// </summary>
    List<BlessingItemData> GetBlessingDatasByInst(WOEObject obj)
    {
        Dictionary<ItemPlace, List<BlessingItemData>> dict = ActiveDict(obj);
        return GetBlessingDatas(dict, obj);
    }

    /// <summary>
    /// Buildings are matched by uID, and armies and heroes by their numeric objectID. A Hero is
    /// checked only inside the Army branch, so it is placed as InHero only when it is also an Army.
    /// Any other object searches the Other list with an empty id.
    /// </summary>
    static List<BlessingItemData> GetBlessingDatas(Dictionary<ItemPlace, List<BlessingItemData>> dict, WOEObject obj)
    {
        string id = string.Empty;
        ItemPlace place = ItemPlace.Other;
        if (obj is WOEBuilding)
        {
            id = obj.uID.ToString();
            place = ItemPlace.InBuilding;
        }
        else if (obj is Army)
        {
            id = (((int)obj.objectID)).ToString();
            if (obj is Hero)
                place = ItemPlace.InHero;
            else
                place = ItemPlace.InArmy;
        }

        List<BlessingItemData> blessLst = GetItemDatas(dict, id, place);
        return blessLst;
    }

    /// <summary>
    /// Types 1 (attack) and 2 (HP) use the level value of the first matching item; every other type
    /// goes to GetAntiVal.
    /// </summary>
    static int GetBlessingVal(Dictionary<ItemPlace, List<BlessingItemData>> dict,
        WOEObject obj, int oldVal, int type, WOEObjectID tgtId = WOEObjectID.ID_None)
    {
        List<BlessingItemData> blessLst = GetBlessingDatas(dict, obj);
        int valueAtk = 0;
        if (type == 2 || type == 1)
        {
            valueAtk = GetLevelVal(blessLst, type, oldVal);
        }
        else
        {
            valueAtk = GetAntiVal(blessLst, type, tgtId);
        }
        return valueAtk;
    }
    /// <summary>
    /// Type 3 sums the values of items whose config accepts the target id. Type 4 sums every item's
    /// value. Any other type returns 0.
    /// </summary>
    static int GetAntiVal(List<BlessingItemData> lst,int type, WOEObjectID id)
    {
        int value = 0;
        foreach (BlessingItemData data in lst)
        {
            Conf.BlessingData hdata = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(data.item_code);
            if (type == 3)
            {
                if (hdata.AntiTypeIsOk(id))
                {
                    value += hdata.GetTypeVal(type, data.level);
                }   
            }
            else if (type == 4)
            {
                value += hdata.GetTypeVal(type, data.level);
            }
        }
        return value;
    }
    /// <summary>
    /// Only the first item whose config type matches counts. When per is 1 the value is a
    /// percentage of oldVal, truncated to an int; when nothing matches, per stays -1 and the result
    /// is 0.
    /// </summary>
    static int GetLevelVal(List<BlessingItemData> lst, int type, int oldVal)
    {
        int value = 0;
        int per = -1;
        foreach (BlessingItemData data in lst)
        {
            Conf.BlessingData hdata = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(data.item_code);
            if (type == (int)hdata.type)
            {
                value = hdata.GetLevelVal(data.level);
                per = (int)hdata.per;
                break;
            }
        }
        // For example, value 15 with per 1 and an oldVal of 1000 gives 150, while per 0 leaves the
        // flat 15.
        if (per == 1)
        {
            float temp = value;
            temp = value / 100f;
            value = (int)(temp * oldVal);
        }
        return value;
    }

    /// <summary>
    /// Keeps the items whose target_id equals id by plain string equality, in stored order, which
    /// is sorted by position.
    /// </summary>
    static List<BlessingItemData> GetItemDatas(Dictionary<ItemPlace, List<BlessingItemData>> dict, string id, ItemPlace type)
    {
        List<BlessingItemData> validList = new List<BlessingItemData>();
        List<BlessingItemData> list = dict[type];
        foreach (BlessingItemData item in list)
        {
            if (String.Equals(id, item.target_id))
                validList.Add(item);
        }
        return validList;
    }

    /// <summary>
    /// Inserts before the first item whose position is greater than or equal to the new one, so an
    /// equal position places the new item first. Into positions 1, 3, 5, a new 3 goes before the
    /// old 3, and a new 7 is appended.
    /// </summary>
    static void SaveItem(List<BlessingItemData> list, BlessingItemData data)
    {
        //放到合适的位置,从小到大排序
        bool isnew = true;
        for (int i = 0; i < list.Count; i++)
        {
            if (data.position <= list[i].position)
            {
                isnew = false;
                list.Insert(i, data);
                break;
            }
        }
        if (isnew)
            list.Add(data);
    }

    /// <summary>
    /// There is no break, so every item with the matching guid is replaced.
    /// </summary>
    static void UpdateItem(List<BlessingItemData> list, BlessingItemData itemData)
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (String.Equals(itemData.item_guid, list[i].item_guid))
                {
                    list[i] = itemData;
                }
            }
        }
    }
    /// <summary>
    /// Cached on the first HasBlessing call.
    /// </summary>
    BuildingIgnoreConf mBldIgnoreCnfs;
    /// <summary>
    /// Returns whether the building type is listed in the configured blessing_build_types.
    /// </summary>
    public bool HasBlessing(WOEObjectID bid)
    {
        if (mBldIgnoreCnfs == null)
        {
            mBldIgnoreCnfs = BaseConf<GameSettingsConfManager>.Instance.GetConfig<BuildingIgnoreConf>();
        }
        return mBldIgnoreCnfs.IsIgnoreType(bid);
    }

    /// <summary>
    /// Applies only replies with code 0. It replaces the hero list from equip, the building list
    /// from build and the army list from army, all on the player side, and then runs the waiting
    /// callback.
    /// </summary>
    public void OnBlessingItemReceived(SendGetEquipsEvent.EquipsData dt)
    {
        if (dt.code == 0)
        {
            this.UpdateItem(dt.equip, BlessingItemManager.ItemPlace.InHero);
            this.UpdateItem(dt.build, BlessingItemManager.ItemPlace.InBuilding);
            this.UpdateItem(dt.army, BlessingItemManager.ItemPlace.InArmy);
            if (loadOver != null)
            {
                loadOver();
            }
        }
    }

    /// <summary>
    /// Read from GameSettingsConfManager; IsOpen compares the town center level against this value.
    /// </summary>
    public class BlessingSettingConf
    {
        //开启祝福需要的大本等级
        public int blessing_required_town_lv;
    }

    /// <summary>
    /// Parses blessing_build_types on the first query into object ids. It splits on
    /// CocUIUtility.ServerArraySplit, drops empty entries and converts each name with Enum.Parse,
    /// which throws on a name the enum lacks.
    /// </summary>
    public class BuildingIgnoreConf 
    {
        private List<WOEObjectID> mBuildingIds;
        public string blessing_build_types = string.Empty;
        public bool IsIgnoreType(WOEObjectID id)
        {
            if (mBuildingIds == null)
            {
                InitTypes();
            }
            if (mBuildingIds.Contains(id))
                return true;
            return false;
        }
        private void InitTypes()
        {
            mBuildingIds = new List<WOEObjectID>();
            string[] blds = blessing_build_types.Split(CocUIUtility.ServerArraySplit, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < blds.Length; i++)
            {
                WOEObjectID objId = (WOEObjectID)Enum.Parse(typeof(WOEObjectID), blds[i]);
                mBuildingIds.Add(objId);
            }
        }
    }
}
