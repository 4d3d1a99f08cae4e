/*
 * Builds the in-game shop catalogue and turns it into cards and purchases. InitShopItemDatabase
 * reads the shop configuration tables, wraps each enabled entry in an ItemBase subclass, and
 * stores one ordered list per category name in a static dictionary. RefreshItemCardObjects fetches
 * one category's list, filters it, and binds the items to reused or newly instantiated
 * ShopItemCard objects; past a fixed count it hands the rest to DeferredCardsCreator. On purchase,
 * each item subclass either spends resources at once, opens a gem or resource confirmation prompt,
 * queues a server event, or starts a platform payment through IPlatform, the Lua proxy or
 * AndroidNativePay. InitShopItemDatabase has to run before ShopDict or GetItemIdsByCatalog are
 * used, because the dictionary is only created there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Conf;
using NordaNor;
using System;
using CocUI;

public class ShopItemDatabase
{
  // 2 way dictionary lookup
  private static Dictionary<string,List<ItemBase>> sDictData;
  /// <summary>
  /// Replaced, not merged, at the start of every RefreshItemCardObjects call, before any card in
  /// that batch is initialised, so it always holds the overview taken at the latest refresh.
  /// </summary>
  public static Dictionary<WOEObjectID, int> sCachedBuildingOverview = null; // not init. b/c it will update in every refresh card

  private static ShopItemPredefinedData sData;
  /// <summary>
  /// Loads the "ShopItems" data on first access and then returns that same cached instance. If the
  /// loader returns null, the next access tries again.
  /// </summary>
  public static ShopItemPredefinedData Data
  {
    get
    {
      if (sData == null)
      {
        sData = GameDataLoader.Load<ShopItemPredefinedData>("ShopItems");
      }
      return sData;
    }
  }

  /// <summary>
  /// Does a linear scan of m_Treasure and returns the first entry whose id matches, or null when
  /// none does. Reading Data here can trigger the lazy load.
  /// </summary>
  public static ShopItemPredefinedData.Treasure GetTreasureDataById(WOEObjectID woeId)
  {
    ShopItemPredefinedData data = Data;

    foreach (ShopItemPredefinedData.Treasure i in data.m_Treasure)
    {
      if (woeId == i.m_Id)
      {
        return i;
      }
    }
    return null;
  }

  /// <summary>
  /// Returns the live dictionary built by InitShopItemDatabase, keyed by the CategroySk value as a
  /// string. It is null before initialisation, and a changed list changes what that tab shows.
  /// </summary>
  public static Dictionary<string,List<ItemBase>> ShopDict
  {
    get
    {
      return sDictData;
    }
  }

  /// <summary>
  /// Searches the shield table first, then the gift table, and returns the first match's off value.
  /// An id present in both tables yields the shield's value. -1 means the id is in neither table.
  /// </summary>
  public static int GetPriceOffDataById(WOEObjectID woeId)
  {
    ShopItemConfManager data = BaseConf<ShopItemConfManager>.Instance;

    foreach (ShieldConf i in data.cnf_shields)
    {
      if (woeId == i.m_Id)
      {
        return i.off;
      }
    }
    foreach (ItemGiftConf i in data.cnf_gifts)
    {
      if (woeId == i.m_Id)
      {
        return i.off;
      }
    }

    return -1;
  }
  /// <summary>
  /// Recomputed on each read. It takes the rate of the first exchange-rate row whose platform
  /// equals the configured site id and stops there. If no row matches, for example because the
  /// table has no entry for the current site, the result stays 1f.
  /// </summary>
  public static float exchangeRate
  {
    get
    {
      var platform = AssetsHelper.Instance.SvConfig.platformCf.site_id;
      var rs = BaseConf<ShopItemConfManager>.Instance.cnf_exchangerates;
      float rate = 1f;
      foreach (var i in rs)
      {
        if (i.platform == platform){
          rate = i.rate;
          break;
        }
      }
      return rate;
    }
  }
  /////////////////////////////////////////
  // Create shop items from predefined data
  /////////////////////////////////////////

  public static void InitShopItemDatabase()
  {
    // Starts from a new dictionary, so calling this again discards every earlier list. Each
    // category key is added exactly once per call; Dictionary.Add would throw on a repeated key.
    sDictData = new Dictionary<string, List<ItemBase>>();
    List<ItemBase> castleItems = new List<ItemBase>();
    ShopItemConfManager data = BaseConf<ShopItemConfManager>.Instance;

    // Create defense
    foreach (ShopItemBaseConf i in data.cnf_defenses)
    {
      // Rows with enable of zero or below are left out. The same filter applies to every config
      // table below, but not to the app-store, red-packet or new-shop lists, which are added
      // unfiltered.
      if (i.enable <= 0)
      {
        continue;
      }
      castleItems.Add(new ItemBuilding(i.m_Id));
    }

    // New-shop building configs are merged only after the configured defenses are in place, so
    // each display_order is measured against the list built so far.
    List<Conf.NewShopItemConfig> new_items = BaseConf<NewShopConfManager>.Instance.InShopBuildings;
    AddNewShopItemsToList(castleItems, new_items);

    sDictData.Add(ShopUI.CategroySk.Defenses.ToString(), castleItems);

    List<ItemBase> armyItems = new List<ItemBase>();

    // Create army
    foreach (ShopItemBaseConf i in data.cnf_armies)
    {
      if (i.enable <= 0)
      {
        continue;
      }
      armyItems.Add(new ItemBuilding(i.m_Id));
    }

    sDictData.Add(ShopUI.CategroySk.Army.ToString(), armyItems);

    List<ItemBase> resItems = new List<ItemBase>();

    // Create res
    foreach (ShopItemBaseConf i in data.cnf_resources)
    {
      if (i.enable <= 0)
      {
        continue;
      }
      resItems.Add(new ItemBuilding(i.m_Id));
    }

    sDictData.Add(ShopUI.CategroySk.Resources.ToString(), resItems);

    List<ItemBase> decorationItems = new List<ItemBase>();

    // Create decorations
    foreach (ShopItemBaseConf i in data.cnf_decorations)
    {
      if (i.enable <= 0)
      {
        continue;
      }
      // Decorations go through the factory so that m_IsDecoration is true; otherwise they are the
      // same ItemBuilding as the other building tabs.
      decorationItems.Add(ItemBuilding.NewDecoration( i.m_Id ));
    }

    sDictData.Add(ShopUI.CategroySk.Decorations.ToString(), decorationItems);

    List<ItemBase> specialItems = new List<ItemBase>();

    // red packet
    List<Conf.AppStoreConfig> redpackets = BaseConf<NewShopConfManager>.Instance.InappStores;
    // AppStoreConfig entries are added directly as ItemBase values, so they come first on the
    // Treasure tab, ahead of anything appended below.
    foreach (AppStoreConfig i in redpackets)
    {
      specialItems.Add(i);
    }

    // Configured treasures are added only when HasLuaInAppStore is zero or less. Otherwise this
    // tab holds just the app-store entries and the percentage treasures.
    if (IxleRia.WoeLuaProxy.Instance.HasLuaInAppStore <= 0)
    {
      // Create treasures
      foreach (TreasureConf i in data.cnf_treasures)
      {
        if (i.enable <= 0)
        {
          continue;
        }
        // Rows with ID_None are skipped even when enabled; the same check guards each table from
        // here on.
        if (i.m_Id == WOEObjectID.ID_None)
        {
          continue;
        }
        ItemBase item = null;
        // The sign of s_CD chooses the class. Negative gives ItemTreasureOnce, zero gives
        // ItemTreasure, and positive gives ItemTreasureCooldown storing s_CD seconds, so s_CD 3600
        // yields Cooldown 3600. All three use the constructor whose price is the m_Out string
        // rather than a resource count.
        if (i.s_CD < 0) // Int.MaxValue might change on mobile
        {
          item = new ItemTreasureOnce(i.m_Id, i.m_Out, i.m_Resource, i.InNum, i.m_Icon, i.m_Org, i.m_Now);
        }
        else if (i.s_CD == 0)
        {
          item = new ItemTreasure(i.m_Id, i.m_Out, i.m_Resource, i.InNum, i.m_Icon, i.m_Org, i.m_Now);
        }
        else
        {
          item = new ItemTreasureCooldown(i.m_Id, i.m_Out, i.m_Resource, i.InNum, i.s_CD, i.m_Icon, i.m_Org, i.m_Now);
        }
        specialItems.Add(item);
      }
    }

    // Create percentage treasures
    foreach (TreasurePerConf i in data.cnf_treasure_pers)
    {
      if (i.enable <= 0)
      {
        continue;
      }
      if (i.m_Id == WOEObjectID.ID_None)
      {
        continue;
      }
      ItemBase item = null;
      // An m_Per of 1 or more becomes ItemTreasureFill, which grants all free storage. A smaller
      // fraction becomes ItemTreasurePer; for example, 0.5 grants half of the storage maximum,
      // recomputed whenever its card is built.
      if (i.m_Per >= 1)
      {
        // All resource treasure
        item = new ItemTreasureFill(i.m_Id, i.OutType, i.InType, i.m_Icon);
      }
      else
      {
        item = new ItemTreasurePer(i.m_Id, i.OutType, i.InType, i.m_Per, i.m_Icon);
      }
      specialItems.Add(item);
    }
    // The final Treasure tab order is app-store entries, then the configured treasures when they
    // were allowed, then the percentage treasures.
    sDictData.Add(ShopUI.CategroySk.Treasure.ToString(), specialItems);

    List<ItemBase> shieldItems = new List<ItemBase>();

    // Create shield
    foreach (ShieldConf i in data.cnf_shields)
    {
      if (i.enable <= 0) continue;

      if (i.m_Id==WOEObjectID.ID_None) continue;
      // sOut is passed as the diamond cost and m_Remain as the shield duration in seconds.
      shieldItems.Add(new ItemShield(i.m_Id, i.sOut, i.m_Remain, i.m_Icon));
    }

    sDictData.Add(ShopUI.CategroySk.Shield.ToString(), shieldItems);

    List<ItemBase> propsItems = new List<ItemBase>();

    // Red-packet configs lead this tab, followed by hero gifts, item gifts and attachments in that
    // order.
    List<Conf.NewShopItemConfig> red_packets = BaseConf<NewShopConfManager>.Instance.InShopRedPackets;
    // Create props
    foreach (Conf.NewShopItemConfig i in red_packets)
    {
      propsItems.Add(i);
    }

    foreach (HeroGiftConf i in data.cnf_heroes)
    {
      if (i.enable <= 0)
      {
        continue;
      }
      if (i.m_Id == WOEObjectID.ID_None)
      {
        continue;
      }
      propsItems.Add(new HeroShopGift(i.m_Id, i.m_HeroID, i.price, i.m_Icon,i.price_type));
    }

    foreach (ItemGiftConf i in data.cnf_gifts)
    {
      if (i.enable <= 0)
      {
        continue;
      }
      if (i.m_Id == WOEObjectID.ID_None)
      {
        continue;
      }
      propsItems.Add(new ItemShopGift(i.m_Id, i.price, i.m_Icon, i.price_type));
    }

    foreach (ItemGiftConf i in data.cnf_attachments)
    {
      if (i.enable <= 0)
      {
        continue;
      }
      if (i.m_Id == WOEObjectID.ID_None)
      {
        continue;
      }
      propsItems.Add(new ItemShopAttachment(i.m_Id, i.price, i.m_Icon, i.price_type));
    }

    // The three new-shop lists are merged in the order heroes, consumers, artifacts. Each insert
    // sees the list as grown by the earlier merges, so a later insert can shift an item placed
    // earlier.
    List<Conf.NewShopItemConfig> new_shop_heros = BaseConf<NewShopConfManager>.Instance.InShopHeroes;
    AddNewShopItemsToList(propsItems, new_shop_heros);
    List<Conf.NewShopItemConfig> new_shop_consumers = BaseConf<NewShopConfManager>.Instance.InShopConsumers;
    AddNewShopItemsToList(propsItems, new_shop_consumers);
    List<Conf.NewShopItemConfig> new_shop_artifacts = BaseConf<NewShopConfManager>.Instance.InShopArtifacts;
    AddNewShopItemsToList(propsItems, new_shop_artifacts);

    sDictData.Add(ShopUI.CategroySk.HeroAndEquipment.ToString(), propsItems);

    List<ItemBase> vipItems = new List<ItemBase>();
    foreach (ItemGiftConf i in data.cnf_vipitems)
    {
      if (i.enable <= 0)
      {
        continue;
      }
      if (i.m_Id == WOEObjectID.ID_None)
      {
        continue;
      }
      vipItems.Add(new ItemShopGift(i.m_Id, i.price, i.m_Icon, i.price_type));
    }
    sDictData.Add(ShopUI.CategroySk.VipShop.ToString(), vipItems);

    // guarantee NewShopItemConfig type items pushed at last
    List<Conf.NewShopItemConfig> new_operations = BaseConf<NewShopConfManager>.Instance.InShopFights;
    // This tab starts empty, so the first config can only be appended, and each display_order can
    // reach at most the number of configs already placed.
    List<ItemBase> operationItems = new List<ItemBase>();
    AddNewShopItemsToList(operationItems, new_operations);
    sDictData.Add(ShopUI.CategroySk.Fight.ToString(), operationItems);
  }

  /// <summary>
  /// Processes the configs in order and changes srcLst in place. A display_order from 1 up to the
  /// current count is a 1-based insert position; zero, negatives and larger values append. For
  /// example, with [A,B,C], order 2 gives [A,X,B,C], while order 4 appends because 4 exceeds the
  /// count of 3.
  /// </summary>
  public static void AddNewShopItemsToList(List<ItemBase> srcLst, List<Conf.NewShopItemConfig> items)
  {
    foreach (var i in items)
    {
      var len = srcLst.Count;
      if (i.display_order > 0 && i.display_order <= len)
        srcLst.Insert(i.display_order-1, i);
      else
        srcLst.Add(i);
    }
  }

  /// <summary>
  /// Returns the stored list itself, not a copy, or a new empty list for an unknown category name.
  /// It throws if InitShopItemDatabase has not run, because sDictData is still null.
  /// </summary>
  public static List<ItemBase> GetItemIdsByCatalog(string catalog)
  {
    List<ItemBase> ids;
    if (sDictData.TryGetValue(catalog, out ids))
      return ids;
    return new List<ItemBase>();
  }

  /// <summary>
  /// Resolves the category name through GetItemIdsByCatalog, so an unknown name refreshes with an
  /// empty list and hides every cached card.
  /// </summary>
  public static DeferredCardsCreator.IProcess RefreshItemCardObjects(List<ShopItemCard> cards, UIGrid grid, string catalog, ShopItemCard prefab,UIDraggablePanel dgPanel)
  {
    List<ItemBase> items = GetItemIdsByCatalog(catalog);
    return RefreshItemCardObjects(cards, grid, items, prefab,dgPanel);
  }

  //按武器，防御物
  public static DeferredCardsCreator.IProcess RefreshItemCardObjects(List<ShopItemCard> cards, UIGrid grid, List<ItemBase> srcitems, ShopItemCard prefab,UIDraggablePanel dgPanel)
  {
    // The overview is taken before any card is bound, so card initialisation during this call
    // reads the current counts.
    sCachedBuildingOverview = WOECamera.instance.activeSceneManager.GetBuildingOverview();
    List<ItemBase> items = new List<ItemBase>();
    foreach (var item in srcitems)
    {
      // BID_Arch is listed only once the level of the first town centre returned reaches
      // UnlockWorldWarLevel; every other item passes through. This reads element 0, so at least
      // one town centre must exist.
      if (item.Id == WOEObjectID.BID_Arch)
      {
        int level = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_TownCenter)[0].level;
        if (level >= PlayerManager.instance.Player.UnlockWorldWarLevel)
          items.Add(item);
      }
      else
        items.Add(item);
    }

    int curCount = items.Count;
    int cachedCount = cards.Count;
    int i;
    DeferredCardsCreator.IProcess process = null;

    Transform trParent = grid.transform;

    // 一帧内只生成一定个数的卡片
    int ec = 6;
    // While IsGuilding is true, the limit becomes the full item count, so every card is built
    // immediately and no deferred process starts.
    if (RecAchArrowRoot.IsGuilding)
      ec = curCount;
    // This loop keeps cards index-aligned with items. For example, with 10 items, 4 cached cards
    // and a limit of 6, indices 0 to 3 reuse cards, 4 and 5 are created (cards grows to 6), and at
    // index 6 the deferred creator takes over, leaving i at 6.
    for (i = 0; i != curCount; ++i)
		{
      ItemBase item = items[i];
			// Utilize already created cards
			if (i<ec)
			{
				// A cached card at the same index is reactivated and re-initialised for this item,
				// and no new object is created.
				if (i < cachedCount)
				{
					ShopItemCard card = cards[i];
					card.gameObject.SetActive(true);
					item.CreateCard(card);
				}
				// Create new card
				else
				{
					// The new card is appended, so its index matches the item's index for the next
					// refresh.
					ShopItemCard card = item.CreateCard(prefab, trParent, dgPanel);
					cards.Add(card);
				}
			}
			else
			{
        // The whole filtered list is handed over, not only the remainder, and the loop stops with
        // i equal to the limit.
        process = DeferredCardsCreator.sInstance.SetShopCards(cards, grid, trParent, items, prefab, dgPanel);
        break;
			}
		}
    // cachedCount was captured before any cards were added, so only pre-existing cards from index
    // i up are hidden. With 3 items and 5 cached cards, cards 3 and 4 are hidden; in the 10-item
    // example nothing is hidden.
    for (int e = i; e < cachedCount;++e) {
      cards[e].gameObject.SetActive(false);
    }
    // The grid is repositioned after the activation changes, and the drag panel is scrolled back
    // to its start.
    grid.Reposition();

    dgPanel.ResetPosition();

    // Returns null when every card was handled in this call.
    return process;
  }

  /// <summary>
  /// Picks the SDK proxy by the configured site id and passes it the package id, display name,
  /// original and current price, and the player's GUID. Several site ids deliberately do nothing
  /// here, and only one case forwards chargeRate.
  /// </summary>
  public static void AndroidNativePay(string itemName, string package_id, string product_id, double orgSale, double nowSale, double chargeRate)
  {
    PlatformConfig.SITE_ID siteId = PlatformConfig.SITE_ID.DEVELOP;
    siteId = AssetsHelper.Instance.SvConfig.platformCf.site_id;
    // The DEVELOP value set just above is always overwritten by the configured site id before this
    // switch.
    switch (siteId)
    {
      case PlatformConfig.SITE_ID.ND91:
        Nd91Proxy.Instance.pay(package_id, itemName, orgSale, nowSale, PlayerManager.instance.Player.GUID);
        break;
      case PlatformConfig.SITE_ID.KAISA91:
        Nd91Proxy.Instance.pay(package_id, itemName, orgSale, nowSale, PlayerManager.instance.Player.GUID);
        break;
      case PlatformConfig.SITE_ID.G_FAN:
        GfanProxy.instance.pay(package_id, itemName, orgSale, nowSale, PlayerManager.instance.Player.GUID);
        break;
      case PlatformConfig.SITE_ID.QH360:
        SDK360Proxy.instance.startPay(package_id, itemName, orgSale, nowSale, PlayerManager.instance.Player.GUID, "凯撒帝国Online");
        break;
      case PlatformConfig.SITE_ID.PPS:
        // This SDK takes integer prices, so fractional prices are truncated toward zero.
        SDKPpsProxy.instance.startPay(package_id, itemName, (int)orgSale, (int)nowSale, PlayerManager.instance.Player.GUID);
        break;
      case PlatformConfig.SITE_ID.DEVELOP:
        break;
      case PlatformConfig.SITE_ID.CITY_UNION:
        break;
      case PlatformConfig.SITE_ID.SNOW_FISH:
        break;
      case PlatformConfig.SITE_ID.E_333_Qq:
        break;
      case PlatformConfig.SITE_ID.E_333_WANDOU:
        break;
      case PlatformConfig.SITE_ID.JALVOLIA:
        SDKJalvoliaProxy.instance.startPay(package_id, itemName, orgSale, nowSale, PlayerManager.instance.Player.GUID);
        break;
      case PlatformConfig.SITE_ID.MM:
        // A pay id looked up from package_id selects one payment call. When the lookup returns
        // null, the other proxy method is used instead and receives the site id.
        string mmPayId = MMIapCodeAssets.Instance.GetMmPayId(package_id);
        if (mmPayId != null)
        {
          MMProxy.instance.payByMm(package_id, itemName, orgSale, nowSale, PlayerManager.instance.Player.GUID, mmPayId);
        }
        else
        {
          MMProxy.instance.payByAli(package_id, itemName, orgSale, nowSale, PlayerManager.instance.Player.GUID, siteId);
        }
        break;
      case PlatformConfig.SITE_ID.MZ_GAME:
        MzGameProxy.instance.startPay(package_id, itemName, orgSale, nowSale, PlayerManager.instance.Player.GUID);
        break;
      case PlatformConfig.SITE_ID.OK_GAME:
        OkGameProxy.instance.startPay(package_id, itemName, orgSale, nowSale, PlayerManager.instance.Player.GUID);
        break;
      case PlatformConfig.SITE_ID.VK_GAME:
        VkGameProxy.instance.startPay(package_id, itemName, orgSale, nowSale, PlayerManager.instance.Player.GUID);
        break;
      case PlatformConfig.SITE_ID.MA_GAME:
        MaGameProxy.instance.startPay(package_id, itemName, orgSale, nowSale, PlayerManager.instance.Player.GUID);
        break;
      case PlatformConfig.SITE_ID.YI_JIE:
        // This case only replaces the local itemName with a language lookup keyed by "IN_" plus
        // package_id; no payment call follows in this method.
        itemName = Conf.LangMappingKeys.GetString("IN_" + package_id);
        break;
      case PlatformConfig.SITE_ID.UC:
        UCProxy.Instance.startPay(package_id, itemName, orgSale, nowSale, PlayerManager.instance.Player.GUID, chargeRate);
        break;
    }
  }
  public static void IOSNativePay(string package_id, string product_id)
  {

  }

  /////////////////
  // Inner Classes
  /////////////////

  public abstract class ItemBase
  {
    /// <summary>
    /// Stays ID_None until a subclass constructor assigns it. mMultiPurchase is copied into the
    /// confirmation prompts of some subclasses.
    /// </summary>
    protected WOEObjectID mId = WOEObjectID.ID_None;
    protected bool mMultiPurchase = false;

    // Functions
    protected ItemBase()
    {

    }

    public virtual void ParseId()
    {
    }

    /// <summary>
    /// Subclasses bind the item's data into an existing card; the refresh logic uses this overload
    /// directly when reusing cached cards.
    /// </summary>
    public abstract ShopItemCard CreateCard(ShopItemCard card);
    /// <summary>
    /// Instantiates the prefab under the parent and attaches UIDragPanelContents linked to dgPanel,
    /// so drags on the card reach the scroll panel. Only then does it bind the data through the
    /// abstract overload and return the card.
    /// </summary>
    public virtual ShopItemCard CreateCard(ShopItemCard prefab, Transform parent, UIDraggablePanel dgPanel)
    {
      ShopItemCard newCard = CocUIUtility.CreateInstance(prefab, parent);
      UIDragPanelContents uidpc = newCard.gameObject.AddComponent<UIDragPanelContents>();
      uidpc.draggablePanel = dgPanel;
      CreateCard(newCard);
      return newCard;
    }

    public abstract bool OnPurchase();

    public bool MultiPurchase
    {
      get
      {
        return mMultiPurchase;
      }
      set
      {
        mMultiPurchase = value;
      }
    }

    internal WOEObjectID Id
    {
      get
      {
        return mId;
      }
    }
  }

  /// <summary>
  /// A treasure either trades one resource count for another or, when mOutgoString is set, is an
  /// in-app purchase priced by that string with gold and 0 recorded as the outgo.
  /// </summary>
  public class ItemTreasure : ItemBase
  {
    protected Resource mOutgoResource;
    protected CryptoIntVar mOutgoCount = 0;
    protected Resource mIncomeResource;
    protected CryptoIntVar mIncomeCount = 0;

    protected string mOutgoString; // in-app purchase in Native Language
    public string mIconName;
    protected float mOrgSale;
    protected float mNowSale;


    /// <summary>
    /// In the resource-for-resource form, mOutgoString is null, so OnPurchase checks the player's
    /// balance of mOutgoResource.
    /// </summary>
    public ItemTreasure(WOEObjectID id,
      Resource outgoRes, int outgoCount,
      Resource incomeRes, int incomeCount,
      string icon,
      float orgSale, float nowSale)
    {
      mId = id;
      mOutgoResource = outgoRes;
      mIncomeResource = incomeRes;
      mOutgoCount = outgoCount;
      mIncomeCount = incomeCount;
      mOutgoString = null;
      mIconName = icon;
      mOrgSale = orgSale;
      mNowSale = nowSale;
    }

    /// <summary>
    /// In the in-app form, OutgoCount and IsIABTreasure report the price string; the numeric outgo
    /// stays gold 0.
    /// </summary>
    public ItemTreasure(WOEObjectID id, string outgoCount,
      Resource incomeRes, int incomeCount, string icon,
      float orgSale, float nowSale)
    {
      mId = id;
      mOutgoString = outgoCount;
      mIncomeResource = incomeRes;
      mIncomeCount = incomeCount;
      mOutgoResource = Resource.RESOURCE_Gold;
      mOutgoCount = 0;
      mIconName = icon;
      mOrgSale = orgSale;
      mNowSale = nowSale;

    }

    /// <summary>
    /// Same as the in-app form but without prices, so mOrgSale and mNowSale keep their default of
    /// 0.
    /// </summary>
    public ItemTreasure(WOEObjectID id, string outgoCount,
      Resource incomeRes, int incomeCount, string icon)
    {
      mId = id;
      mOutgoString = outgoCount;
      mIncomeResource = incomeRes;
      mIncomeCount = incomeCount;
      mOutgoResource = Resource.RESOURCE_Gold;
      mOutgoCount = 0;
      mIconName = icon;
    }

    public override ShopItemCard CreateCard(ShopItemCard card)
    {
      card.Init(this, true);
      return card;
    }

    /// <summary>
    /// For an in-app item that grants diamonds, this starts a store purchase through
    /// CPurchaseDiamond and returns false. For a resource price, it checks the balance, passing the
    /// cost as a negative amount like every check in this file. A diamond price opens a
    /// confirmation and returns false, leaving the grant to CConfirmUseDiamond.Confirm; an
    /// affordable non-diamond price is granted below. For example, 100 diamonds for 5000 gold
    /// returns false, and confirming adds 5000 gold.
    /// </summary>
    public override bool OnPurchase()
    {
      PlayerData playerData = PlayerManager.instance.Player;
      bool hasEnoughResource = false;
      if (mOutgoString != null)
      {
        if (mIncomeResource == Resource.RESOURCE_Diamond)
        {
          WOEIABOperate.PurchaseDiamond(new CPurchaseDiamond(this));
        }
        else
        {
          hasEnoughResource = true;
        }
      }
      else
      {
        hasEnoughResource = WOECamera.instance.buildSceneManager.HasEnoughResource(mOutgoResource, -mOutgoCount);

        if (mOutgoResource == Resource.RESOURCE_Diamond && hasEnoughResource)
        {
          hasEnoughResource = false;
          CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CConfirmUseDiamond(mIncomeResource, mIncomeCount, mOutgoCount, mMultiPurchase));
        }
      }

      if (hasEnoughResource)
      {
        switch (mIncomeResource)
        {
          case Resource.RESOURCE_Diamond:
            break;
          case Resource.RESOURCE_Gold:
          case Resource.RESOURCE_Food:
          case Resource.RESOURCE_Iron:
            // ChangeResource's returned value is reported to ShopGot only while HasCheckGoldFood
            // is enabled. Diamond income adds nothing in this switch.
            CryptoIntVar resOut = WOECamera.instance.buildSceneManager.ChangeResource(mIncomeResource, mIncomeCount);
            if (BaseConf<GameSettingsConfManager>.Instance.HasCheckGoldFood)
            {
              DalteRen.instance.ShopGot(mIncomeResource, (int)resOut);
            }
            break;
        }
      }
      return hasEnoughResource;
    }

    public Resource OutgoResource
    {
      get
      {
        return mOutgoResource;
      }
    }

    public Resource IncomeResource
    {
      get
      {
        return mIncomeResource;
      }
    }

    /// <summary>
    /// Display text is the price string for in-app items and the numeric resource cost otherwise.
    /// </summary>
    public string OutgoCount
    {
      get
      {
        return mOutgoString == null ? mOutgoCount.ToString() : mOutgoString;
      }
    }

    public int OutgoCountValue
    {
      get
      {
        return mOutgoCount;
      }
    }

    public string IncomeCount
    {
      get
      {
        return mIncomeCount.ToString();
      }
    }

    public int IncomeCountValue
    {
      get
      {
        return mIncomeCount;
      }
    }

    public bool IsIABTreasure
    {
      get
      {
        return mOutgoString != null;
      }
    }

    /// <summary>
    /// Copies the income, cost and multi-purchase flag when the prompt opens, so Confirm grants
    /// exactly what the prompt was built with.
    /// </summary>
    class CConfirmUseDiamond : GemPromptBox.IConfirmUseDiamond
    {
      private Resource mIncomeResource;
      private CryptoIntVar mIncomeCount = 0;
      private CryptoIntVar mOutgoCount = 0;
      private bool mMultiPurchase;

      public CConfirmUseDiamond(Resource res, int incomeCount, int outgoCount, bool multiPurchase)
      {
        mIncomeResource = res;
        mIncomeCount = incomeCount;
        mOutgoCount = outgoCount;
        mMultiPurchase = multiPurchase;
      }

      /// <summary>
      /// Grants the resource, closes the shop unless mMultiPurchase is set, then logs both the
      /// diamond spend and the resource gain. Income types other than gold, food or iron grant
      /// nothing but are still logged.
      /// </summary>
      public void Confirm()
      {
        switch (mIncomeResource)
        {
          case Resource.RESOURCE_Gold:
          case Resource.RESOURCE_Food:
          case Resource.RESOURCE_Iron:
            CryptoIntVar resOut = WOECamera.instance.buildSceneManager.ChangeResource(mIncomeResource, mIncomeCount);
            if (BaseConf<GameSettingsConfManager>.Instance.HasCheckGoldFood)
            {
              DalteRen.instance.ShopGot(mIncomeResource, (int)resOut);
            }
            break;
        }

        if (!mMultiPurchase)
        {
          CocGameManager.instance.buildUI.shopUI.OnCloseClick();
        }

        StatisticsLog.instance.payDiamond(StatisticsLog.PAY_DIAMOND_WHERE_LIST.FillRes, mIncomeResource.ToString(), (int)payDiamondCount, null,
          "&" + StatisticsLog.RES_NUM + "=" + mIncomeCount.ToString());

        StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.FillRes, mIncomeResource.ToString(), mIncomeResource, (int)mIncomeCount, null, true, null);
      }

      public CryptoIntVar payDiamondCount
      {
        get
        {
          return mOutgoCount;
        }
      }
    }

    /// <summary>
    /// Runs when a red-packet store request completes. It records the config on DalteRen, converts
    /// pay and sale to doubles, and pays through the current IPlatform when one exists. Otherwise
    /// it uses the native payment path with a charge rate of 1.0.
    /// </summary>
    public class CPurchaseRedPacket : WOEIABOperate.IRequest
    {
      private AppStoreConfig mTreasure;
      internal CPurchaseRedPacket(AppStoreConfig treasure)
      {
        mTreasure = treasure;
      }

      public string itemId
      {
        get { return mTreasure.Id.ToString(); }
      }

      public void Done(bool success)
      {
        DalteRen.instance.mTreasure = mTreasure;
        string _t = mTreasure.title;

        string _p = mTreasure.package_code;
        string _d = mTreasure.produce_id;
        double _orgp = Convert.ToDouble(mTreasure.pay);
        double _nowp = Convert.ToDouble(mTreasure.sale);
        if (NordaNor.IPlatform.Current != null)
        {
          NordaNor.IPlatform.Current.CocStartSdkPay( _p, _d, _t, _orgp, _nowp,
            PlayerManager.instance.Player.GUID
          );
        }
        else
        {
          double netChargeRate = 1.0;
          ShopItemDatabase.AndroidNativePay(_t,_p,_d, _orgp,_nowp, netChargeRate);
          ShopItemDatabase.IOSNativePay(_p, _d);
        }
      }
    }

    private class CPurchaseDiamond : WOEIABOperate.IRequest
    {
      private ItemTreasure mTreasure;

      internal CPurchaseDiamond(ItemTreasure treasure)
      {
        mTreasure = treasure;
      }

      public string itemId
      {
        get { return mTreasure.Id.ToString(); }
      }

      /// <summary>
      /// Marks map data for saving, records the treasure, and closes the shop before any payment
      /// call. The numeric item id serves as both package and product id, and the title is the
      /// diamond count followed by the localised diamond label.
      /// </summary>
      public void Done(bool success)
      {
        LocalBuyItemEvent localBuyItem = null;
        SnsGameManager.instance.NeedSaveMapData();
        DalteRen.instance.mTreasure = mTreasure;
        string _t = mTreasure.IncomeCount + Conf.LangMappingKeys.MM_DIOMAND; // "钻石";
        CocGameManager.instance.buildUI.shopUI.OnCloseClick();
        int _shopCode = (int)mTreasure.Id;
        string _p = _shopCode.ToString();
        string _d = _shopCode.ToString();

        double _orgp = Convert.ToDouble(mTreasure.mOrgSale);
        double _nowp = Convert.ToDouble(mTreasure.mNowSale);

        if (null == NordaNor.IPlatform.Current)
        {
          // The charge rate is diamonds per unit of current price; for example, 600 diamonds at
          // 6.0 gives 100. It is computed only on the path without a current IPlatform.
          double _num = (int)mTreasure.mIncomeCount/Convert.ToDouble(mTreasure.mNowSale);
          ShopItemDatabase.AndroidNativePay(_t, _p, _d, _orgp, _nowp, _num);
          ShopItemDatabase.IOSNativePay(_p, _d);
        }

        // The Lua SDK payment is started whether or not the native path above ran.
        IxleRia.WoeLuaProxy.Instance.StartSdkPay(_p, _d, _t, _orgp, _nowp);
      }
    }
  }

  /// <summary>
  /// A gift sold for the resource mapped from mPriceType. A diamond price goes through a gem prompt
  /// with the multi-purchase flag, an iron price through a resource prompt, and any other
  /// affordable price is bought immediately.
  /// </summary>
  public class ItemShopGift : ItemBase
  {
    public string mIcon;

    private CryptoIntVar mDiamondCost = 0;
    public WOEPurchaseType mPriceType;

    public ItemShopGift(WOEObjectID id, int cost, string icon, WOEPurchaseType priceType)
    {
      mId = id;
      mDiamondCost = cost;
      mIcon = icon;
      mPriceType = priceType;
    }

    public int DiamondCost
    {
      get
      {
        return mDiamondCost;
      }
    }

    public override ShopItemCard CreateCard(ShopItemCard card)
    {
      card.Init(this, true);
      return card;
    }

    /// <summary>
    /// Returns true in every case, including when the player cannot afford the item and nothing
    /// happens.
    /// </summary>
    public override bool OnPurchase()
    {
      Resource rt = WOEUtility.ConvertPurchaseTypeToRes(mPriceType);

      if (WOECamera.instance.buildSceneManager.HasEnoughResource(rt, -mDiamondCost))
      {
        if (rt == Resource.RESOURCE_Diamond)
        {
          CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(
            new CConfirmUseDiamond(mId, mDiamondCost), Conf.LangMappingKeys.WM_USEDIAMOND, mMultiPurchase);
        }
        else if (rt == Resource.RESOURCE_Iron)
        {
          string prompt = Conf.LangMappingKeys.PM_CONFIRMUPGRADE;
          CocGameManager.instance.gemPrompUI.ConfirmUseRes(new CConfirmUseDiamond(mId, mDiamondCost), prompt, rt);
        }
        else
        {
          buyItemShopGift(mId);
        }
      }
      return true;
    }

    /// <summary>
    /// Stops with a tip when there is no camera or the active scene has no shrine, and with another
    /// tip when the bag is full. Only then does it show the processing mask and queue a
    /// BuyItemEvent whose shop code is the numeric id. The null check on the camera comes first, so
    /// activeSceneManager is only read when the camera exists.
    /// </summary>
    private void buyItemShopGift(WOEObjectID id)
    {
      if (null == WOECamera.instance || null == WOECamera.instance.activeSceneManager.shrine)
      {
        DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_NoHeroHint);
        return;
      }

      ItemDataManager idm = ItemDataManager.Instance;
      if (idm.IsFull)
      {
        DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BagFullHint);
        return;
      }

      BuyItemEvent buyItemEvent = null;
      SnsGameManager.instance.UseGemCheck();
      ProcessingMask.Show();

      buyItemEvent = new BuyItemEvent();
      buyItemEvent.shop_code = (int)id;
      NSSnsProxy.Instance.addToSendQueue(buyItemEvent);
    }

    [CustomAttributes.PayByServerInterface]
    private class CConfirmUseDiamond : GemPromptBox.IConfirmUseDiamond
    {
      /// <summary>
      /// The ITEM_Rare default is always replaced by the constructor argument.
      /// </summary>
      private WOEObjectID mId = WOEObjectID.ITEM_Rare;
      private CryptoIntVar mOutgoCount = 0;

      public CConfirmUseDiamond(WOEObjectID giftId, int cost)
      {
        mId = giftId;
        mOutgoCount = cost;
      }


      /// <summary>
      /// Repeats the shrine and bag checks at confirmation time, because either state can change
      /// while the prompt is open.
      /// </summary>
      public void Confirm()
      {
        if (null == WOECamera.instance || null == WOECamera.instance.activeSceneManager.shrine)
        {
          DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_NoHeroHint);
          return;
        }

        ItemDataManager idm = ItemDataManager.Instance;
        if (idm.IsFull)
        {
          DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BagFullHint);
          return;
        }

        BuyItemEvent buyItemEvent = null;
        SnsGameManager.instance.UseGemCheck();
        ProcessingMask.Show();

        buyItemEvent = new BuyItemEvent();
        buyItemEvent.shop_code = (int)mId;
        NSSnsProxy.Instance.addToSendQueue(buyItemEvent);
      }

      public CryptoIntVar payDiamondCount
      {
        get
        {
          return mOutgoCount;
        }
      }
    }
  }

  /// <summary>
  /// Uses the same purchase flow as ItemShopGift; only the card binding is overridden.
  /// </summary>
  public class ItemShopAttachment : ItemShopGift
  {
    public ItemShopAttachment(WOEObjectID id, int cost, string icon, WOEPurchaseType priceType) : base(id, cost, icon, priceType) { }

    /// <summary>
    /// Inside this override, `this` has the static type ItemShopAttachment, so overload resolution
    /// of card.Init picks the overload for that type if one exists.
    /// </summary>
    public override ShopItemCard CreateCard(ShopItemCard card)
    {
        card.Init(this, true);
      return card;
    }   
  }

  /// <summary>
  /// A shop entry that places a building or decoration instead of spending anything in this class.
  /// </summary>
  public class ItemBuilding : ItemBase
  {
    public bool m_IsDecoration = false;
    public ItemBuilding(WOEObjectID id)
    {
      mId = id;
      m_IsDecoration = false;
    }

    public static ItemBuilding NewDecoration(WOEObjectID id)
    {
      ItemBuilding ib = new ItemBuilding(id);
      ib.m_IsDecoration = true;
      return ib;
    }

    public override ShopItemCard CreateCard(ShopItemCard card)
    {
      card.Init(this, true);
      return card;
    }

    /// <summary>
    /// Works only while the active scene manager is a BuildSceneManager; it always returns true,
    /// even when nothing was placed.
    /// </summary>
    public override bool OnPurchase()
    {
        BuildSceneManager bsm = WOECamera.instance.activeSceneManager as BuildSceneManager;
        if (bsm == null)
        {
          // Not in build scene ... cannot create building
          return true;
        }
	      // The building is created at the current camera centre, and the camera then moves to the
	      // new building's top-left corner when OnCreate returns a WOEBuilding.
	      MapPos mp = WOECamera.instance.GetCenter();
        WOEBuilding b = bsm.OnCreate(mId, mp) as WOEBuilding;
        if (null != b)
        {
          WOECamera.instance.MoveToBuilding(b.BuildingRect.leftTop);
        }
      return true;
    }
  }

  /// <summary>
  /// A diamond-priced shield that stores its duration in seconds.
  /// </summary>
  public class ItemShield : ItemBase
  {
    private CryptoIntVar mDiamondCost = 0;
    private int mRemainTime;
    public string mIcon;
    
    
    public ItemShield(WOEObjectID id, int cost, int remainSec, string icon)
    {
      mDiamondCost = cost;
      mRemainTime = remainSec;
      mId = id;
      mIcon = icon;
    }

    public override ShopItemCard CreateCard(ShopItemCard card)
    {
            card.Init(this, true);
      return card;
    }

    /// <summary>
    /// Opens a confirmation only when the diamond balance covers the cost, and returns false either
    /// way.
    /// </summary>
    public override bool OnPurchase()
    {
      if (WOECamera.instance.buildSceneManager.HasEnoughResource(Resource.RESOURCE_Diamond, -mDiamondCost))
      {
        CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CConfirmUseDiamond(mId, mDiamondCost, mRemainTime));
      }
      return false;
    }

    public int DiamondCost
    {
      get
      {
        return mDiamondCost;
      }
    }

    public int RemainTime
    {
      get
      {
        return mRemainTime;
      }
    }

    [CustomAttributes.PayByServerInterface]
    private class CConfirmUseDiamond : GemPromptBox.IConfirmUseDiamond
    {
      WOEObjectID mId;
      int mRemainTime;
      CryptoIntVar mOutgoCount = 0;

      public CConfirmUseDiamond(WOEObjectID shieldId, int cost, int remain)
      {
        mId = shieldId;
        mRemainTime = remain;
        mOutgoCount = cost;
      }

      /// <summary>
      /// Records the current server time as the item's lastBuyTime, marks it dirty and writes it
      /// back before applying the shield duration. Then it closes the shop, runs the gem check,
      /// shows the processing mask, and logs the purchase with its gem cost.
      /// </summary>
      public void Confirm()
      {
        WOEItemConf item = PlayerManager.instance.GetItemData(mId);
        item.lastBuyTime = System.Convert.ToInt32(DalteRen.instance.GetServerTime());
        item.isDirty = 1;
        PlayerManager.instance.SetItemData(item);
        DalteRen.instance.SetPlayerShield(mRemainTime);
        CocGameManager.instance.buildUI.shopUI.OnCloseClick();
        SnsGameManager.instance.UseGemCheck();
        ProcessingMask.Show();
        FlurryManager.Instance.LogEvent(FlurryManager.FEvent.BuyShield,"gem",mOutgoCount.ToString());
      }

      public CryptoIntVar payDiamondCount
      {
        get
        {
          return mOutgoCount;
        }
      }
    }
  }

  /// <summary>
  /// A treasure that grants a fraction of storage capacity, priced in gems from the amount granted.
  /// </summary>
  public class ItemTreasurePer : ItemTreasure
  {
    private float mIncomePerValue;

    /// <summary>
    /// Outgo starts at Int32.MaxValue and income at Int32.MinValue; both stay that way until
    /// UpdateResCount runs, and income stays there for any resource other than food, gold or iron.
    /// </summary>
    public ItemTreasurePer(WOEObjectID id, Resource outgoRes, Resource incomeRes, float incomePer, string icon)
      : base (id, outgoRes, Int32.MaxValue, incomeRes, Int32.MinValue, icon, 0f ,0f)
    {
      // This is an initial fake value ... IE checks layout at start-up
      mIncomePerValue = incomePer;
    }

    /// <summary>
    /// The amount and price are recomputed every time a card is bound, so they follow the player's
    /// current storage.
    /// </summary>
    public override ShopItemCard CreateCard(ShopItemCard card)
    {
      UpdateResCount();

      return base.CreateCard(card);
    }

    private void UpdateResCount()
    {
      PlayerData playerData = PlayerManager.instance.Player;
      switch (mIncomeResource)
      {
        case Resource.RESOURCE_Food:
          {
            int resMax = playerData.GetFoodMax();
            int resNow = playerData.GetFood();
            // The fraction of capacity is truncated toward zero, and the grant becomes 0 when it
            // exceeds the free space. For example, fraction 0.25 and capacity 10000 give 2500;
            // with 5000 stored that is kept, but with 8000 stored the free space is 2000, so the
            // grant becomes 0.
            mIncomeCount = (int)(mIncomePerValue * resMax);
            if (mIncomeCount > resMax - resNow)
            {
              mIncomeCount = 0;
            }
          }
          break;
        case Resource.RESOURCE_Gold:
          {
            int resMax = playerData.GetGoldMax();
            int resNow = playerData.GetGold();
            mIncomeCount = (int)(mIncomePerValue * resMax);
            if (mIncomeCount > resMax - resNow)
            {
              mIncomeCount = 0;
            }
          }
          break;
        case Resource.RESOURCE_Iron:
          {
            int resMax = playerData.GetIronMax();
            int resNow = playerData.GetIron();
            mIncomeCount = (int)(mIncomePerValue * resMax);
            if (mIncomeCount > resMax - resNow)
            {
              mIncomeCount = 0;
            }
          }
          break;
      }
      // Only a diamond price is recalculated, using the iron conversion for iron and the general
      // conversion otherwise; any other outgo keeps its initial value.
      switch (mOutgoResource)
      {
        case Resource.RESOURCE_Diamond:
          {
            if (mIncomeResource == Resource.RESOURCE_Iron)
            {
              mOutgoCount = WOEUtility.ConvertResourceIronToGem(mIncomeCount);
            }
            else
            {
              mOutgoCount = WOEUtility.ConvertResourceToGem(mIncomeCount);
            }
            
          }
          break;
      }
    }

    /// <summary>
    /// Uses the values from the last card binding and opens an exchange confirmation for diamond
    /// prices; it returns true whether or not anything happened.
    /// </summary>
    public override bool OnPurchase()
    {
      Resource outRes = mOutgoResource;
      bool hasEnoughResource = WOECamera.instance.buildSceneManager.HasEnoughResource(outRes, -mOutgoCount);
      if (hasEnoughResource)
      {
        if (outRes == Resource.RESOURCE_Diamond)
        {
          CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CExchangeConfirmUsedGem(mIncomeResource, mIncomeCount, mOutgoCount));
        }
      }


      return true;
    }
  }

  /// <summary>
  /// A treasure that fills the chosen resource up to its maximum, priced in gems from the amount
  /// needed.
  /// </summary>
  public class ItemTreasureFill : ItemTreasure
  {
    public ItemTreasureFill(WOEObjectID id, Resource outgoRes, Resource incomeRes, string icon)
      : base(id, outgoRes, Int32.MaxValue, incomeRes, Int32.MinValue, icon, 0f ,0f)
    {
      // This is an initial fake value ... IE checks layout at start-up

    }

    public override ShopItemCard CreateCard(ShopItemCard card)
    {
      UpdateResCount();

      return base.CreateCard(card);
    }

    /// <summary>
    /// Recomputed each time a card is bound. The grant is exactly the free space, for example
    /// capacity 10000 with 7500 stored gives 2500, and the diamond price is derived from it as in
    /// ItemTreasurePer.
    /// </summary>
    private void UpdateResCount()
    {

      PlayerData playerData = PlayerManager.instance.Player;
      switch (mIncomeResource)
      {
        case Resource.RESOURCE_Food:
          {
            mIncomeCount = playerData.GetFoodMax() - playerData.GetFood();
          }
          break;
        case Resource.RESOURCE_Gold:
          mIncomeCount = playerData.GetGoldMax() - playerData.GetGold();
          break;
        case Resource.RESOURCE_Iron:
          mIncomeCount = playerData.GetIronMax() - playerData.GetIron();
          break;
      }

      switch (mOutgoResource)
      {
        case Resource.RESOURCE_Diamond:
          {
            if (mIncomeResource == Resource.RESOURCE_Iron)
            {
              mOutgoCount = WOEUtility.ConvertResourceIronToGem(mIncomeCount);
            }
            else
            {
              mOutgoCount = WOEUtility.ConvertResourceToGem(mIncomeCount);
            }
            
          }
          break;
      }
    }

    /// <summary>
    /// Uses the values from the last card binding; returns true whether or not the balance
    /// sufficed.
    /// </summary>
    public override bool OnPurchase()
    {
      Resource outRes = mOutgoResource;
      bool hasEnoughResource = WOECamera.instance.buildSceneManager.HasEnoughResource(outRes, -mOutgoCount);

      if (hasEnoughResource)
      {
        if (outRes == Resource.RESOURCE_Diamond)
        {
          CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CExchangeConfirmUsedGem(mIncomeResource, mIncomeCount, mOutgoCount));
        }
      }


      return true;
    }
  }

  /// <summary>
  /// Adds only a cooldown in seconds, read through Cooldown; pricing and purchase are inherited
  /// from the in-app ItemTreasure form.
  /// </summary>
  public class ItemTreasureCooldown : ItemTreasure
  {
    int mCoolDown;
    public ItemTreasureCooldown(
      WOEObjectID id,
      string outgoCount,
      Resource incomeRes, int incomeCount, 
      int cooldownSec, string icon,
      float orgSale, float nowSale
      ) : base(id, outgoCount, incomeRes, incomeCount, icon, orgSale, nowSale)
    {
      mCoolDown = cooldownSec;
    }

    public int Cooldown
    {
      get
      {
        return mCoolDown;
      }
    }
  }

  /// <summary>
  /// Adds no state; the separate type is the only difference from ItemTreasure.
  /// </summary>
  public class ItemTreasureOnce : ItemTreasure
  {
    public ItemTreasureOnce(WOEObjectID id,
      string outgoCount,
      Resource incomeRes, int incomeCount,
      string icon,
      float orgSale, float nowSale)
      : base (id, outgoCount, incomeRes, incomeCount, icon, orgSale, nowSale)
    {
    }
  }

  /// <summary>
  /// Carries the gem cost for the prompt. On confirmation it sends a resource-exchange request with
  /// the chosen resource and amount, passing null as the last argument.
  /// </summary>
  [CustomAttributes.PayByServerInterface]
  private class CExchangeConfirmUsedGem : GemPromptBox.IConfirmUseDiamond
  {
    private CryptoIntVar mGem = 0;
    private Resource mChargeType = Resource.RESOURCE_Food;
    private CryptoIntVar mChargeNum = 0;

    public CExchangeConfirmUsedGem(Resource r, int num, int gem)
    {
      mChargeType = r;
      mChargeNum = num;
      mGem = gem;
    }

    public CryptoIntVar payDiamondCount
    {
      get { return mGem; }
    }

    public void Confirm()
    {
      SnsGameManager.instance.SendExchangeResEvent(mChargeType, mChargeNum, null);
    }

    private void OnExchangeResReceived(NSSnsEvent evt)
    {
      ProcessingMask.Hide();
      WOECamera.instance.buildSceneManager.OnServerGemExchangeResReceived(evt);
    }
  }

  /// <summary>
  /// A hero offered in the shop, priced by mPriceType like ItemShopGift but bought with
  /// InvBuyHeroEvent.
  /// </summary>
  public class HeroShopGift : ItemBase
  {
    public WOEObjectID mHeroID = WOEObjectID.HID_Mercenary;
    public string mIcon;

    private CryptoIntVar mDiamondCost = 0;

    public WOEPurchaseType mPriceType;

    public HeroShopGift(WOEObjectID id, WOEObjectID heroID, int cost, string icon, WOEPurchaseType priceType)
    {
      mHeroID = heroID;
      mId = id;
      mDiamondCost = cost;
      mIcon = icon;
      mPriceType = priceType;
    }

    public int DiamondCost
    {
      get
      {
        return mDiamondCost;
      }
    }

    public override ShopItemCard CreateCard(ShopItemCard card)
    {
      bool showIcon = true;
      bool show = true;
      // A hero already in the player's hero dictionary gets its card deactivated and left unbound.
      if (PlayerManager.instance.Player.heroDict.ContainsKey(mHeroID))
      {
        // 已有英雄，不显示
        show = false;
      }

      // For HID_Anthony, the outgo icon is hidden and the count label set to a fixed text before
      // Init, and Init receives showIcon false.
      if (mHeroID == WOEObjectID.HID_Anthony)
      {
        showIcon = false;
        card.m_OutgoResourceIcon.gameObject.SetActive(false);
        card.m_OutgoResourceCount.text = "vip13";
      }
      card.gameObject.SetActive(show);
      if (show)
        card.Init(this, showIcon);
      return card;
    }

    /// <summary>
    /// The diamond prompt here is opened without the multi-purchase flag; returns true in every
    /// case.
    /// </summary>
    public override bool OnPurchase()
    {
      Resource rt = WOEUtility.ConvertPurchaseTypeToRes(mPriceType);

      if (WOECamera.instance.buildSceneManager.HasEnoughResource(rt, -mDiamondCost))
      {
        if (rt == Resource.RESOURCE_Diamond)
        {
          CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(
            new CConfirmUseDiamond(mId, mDiamondCost));
        }
        else if (rt == Resource.RESOURCE_Iron)
        {
          string prompt = Conf.LangMappingKeys.PM_CONFIRMUPGRADE;
          CocGameManager.instance.gemPrompUI.ConfirmUseRes(new CConfirmUseDiamond(mId, mDiamondCost), prompt, rt);
        }
        else
        {
          buyItemShopGift(mId);
        }
      }
      return true;
    }

    /// <summary>
    /// Uses the same shrine and bag-full guards as ItemShopGift, but queues InvBuyHeroEvent with
    /// the numeric id as shop code.
    /// </summary>
    private void buyItemShopGift(WOEObjectID id)
    {
      if (null == WOECamera.instance || null == WOECamera.instance.activeSceneManager.shrine)
      {
        DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_NoHeroHint);
        return;
      }

      ItemDataManager idm = ItemDataManager.Instance;
      if (idm.IsFull)
      {
        DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BagFullHint);
        return;
      }

      InvBuyHeroEvent buyItemEvent = null;
      SnsGameManager.instance.UseGemCheck();
      ProcessingMask.Show();

      buyItemEvent = new InvBuyHeroEvent();
      buyItemEvent.shop_code = (int)id;
      NSSnsProxy.Instance.addToSendQueue(buyItemEvent);
    }

    [CustomAttributes.PayByServerInterface]
    private class CConfirmUseDiamond : GemPromptBox.IConfirmUseDiamond
    {
      private WOEObjectID mId = WOEObjectID.ITEM_Rare;
      private CryptoIntVar mOutgoCount = 0;

      public CConfirmUseDiamond(WOEObjectID giftId, int cost)
      {
        mId = giftId;
        mOutgoCount = cost;
      }


      /// <summary>
      /// Re-checks the shrine and bag at confirmation time, then shows the mask and queues the hero
      /// purchase event.
      /// </summary>
      public void Confirm()
      {
        if (null == WOECamera.instance || null == WOECamera.instance.activeSceneManager.shrine)
        {
          DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_NoHeroHint);
          return;
        }

        ItemDataManager idm = ItemDataManager.Instance;
        if (idm.IsFull)
        {
          DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BagFullHint);
          return;
        }

        InvBuyHeroEvent buyItemEvent = null;
        SnsGameManager.instance.UseGemCheck();
        ProcessingMask.Show();

        buyItemEvent = new InvBuyHeroEvent();
        buyItemEvent.shop_code = (int)mId;
        NSSnsProxy.Instance.addToSendQueue(buyItemEvent);
      }

      public CryptoIntVar payDiamondCount
      {
        get
        {
          return mOutgoCount;
        }
      }
    }
  }
}
