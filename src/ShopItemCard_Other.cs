/*
 * Fills a shop card for treasure, shield, gift, attachment, hero-gift, new-shop and VIP items,
 * with one Init overload per item type. Every overload that shows the card calls _Init and then
 * sets the icon, name, price icon and price text, the discount badge through InitPriceOff, and
 * CheckResource for the price. Cooldown items keep the player's item record in mItemData and
 * enable the component, so Update rewrites the remaining time. ReInitResource later repeats only
 * the price check for the stored mData.
 */
using UnityEngine;
using Conf;
using NordaNor;
using CocUI;

public class ShopItemCard_Other : ShopItemCard
{
  /// <summary>
  /// Time.time of the last countdown refresh. Init sets it to -600 so the first Update passes its
  /// 60-second gap check at once.
  /// </summary>
  private float mLastUpdateTime;
  /// <summary>
  /// Player item record read on the cooldown paths. It supplies lastBuyTime and coolDownTime for
  /// the remaining-time text, and Update does nothing while it is null.
  /// </summary>
  private WOEItemConf mItemData;
  private Vector3 mCachedSize = Vector3.one;
  public UISprite m_Back;
  public UISprite m_Icon;
  public GameObject m_CooldownText;
  public UISprite m_IncomeResourceIcon;
  public UILabel m_IncomeResourceCount;
  public UILabel m_PriceOff;
  /// <summary>
  /// Its local scale is handed to SetSpritePerfectScale after MakePixelPerfect, so the icon is
  /// sized relative to this bounds sprite.
  /// </summary>
  public UISprite m_RootBounds;

  public override void Init(ShopItemDatabase.ItemTreasure data, bool isAvailable)
  {
    // Update stays off unless a cooldown item turns out to be still cooling down.
    this.enabled = false;
    // A treasure that grants nothing is hidden and never reaches _Init.
    if (data.IncomeCountValue == 0)
    {
      this.gameObject.SetActive(false);
    }
    else
    {
      // One-time treasures stay visible only when the player has a record for them and its
      // lastBuyTime is still 0.
      if (data is ShopItemDatabase.ItemTreasureOnce)
      {
        WOEItemConf itemData = PlayerManager.instance.GetItemData(data.Id);
        if (itemData == null || itemData.lastBuyTime != 0)
        {
          this.gameObject.SetActive(false);
          return;
        }
      }
      if (data is ShopItemDatabase.ItemTreasureCooldown)
      {
        int serverTime = (int) DalteRen.instance.GetServerTime();
        this.mItemData = PlayerManager.instance.GetItemData(data.Id);
        // The caller's isAvailable is replaced here. For example, lastBuyTime 1000, coolDownTime
        // 3600 and server time 4000 give 3000, which is not above 3600, so the item is
        // unavailable. A missing record also makes it unavailable.
        isAvailable = this.mItemData != null && serverTime - this.mItemData.lastBuyTime > this.mItemData.coolDownTime;
        this.m_CooldownText.SetActive(true);
        this.m_TimeLabel.gameObject.SetActive(true);
        // The label first shows the full cooldown length, and Update overwrites it with the
        // remaining time once enabled.
        this.m_TimeLabel.text = WOEUtility.ConvertToString((data as ShopItemDatabase.ItemTreasureCooldown).Cooldown);
        if (!isAvailable)
        {
          this.enabled = true;
          this.mLastUpdateTime = -600f;
        }
      }
      else
      {
        this.m_CooldownText.SetActive(false);
        this.m_TimeLabel.gameObject.SetActive(false);
      }
      this.m_OutgoResourceCount.text = data.OutgoCount;
      this._Init((ShopItemDatabase.ItemBase) data, isAvailable);
      this.m_Icon.spriteName = data.mIconName;
      this.m_Icon.MakePixelPerfect();
      WOEUtility.SetSpritePerfectScale(this.m_Icon, this.m_RootBounds.transform.localScale);
      this.m_ItemName.text = LangMappingKeys.GetString("IN_" + (object) data.Id);
      this.m_IncomeResourceIcon.gameObject.SetActive(true);
      this.m_IncomeResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(data.IncomeResource);
      this.m_IncomeResourceIcon.MakePixelPerfect();
      this.m_IncomeResourceCount.text = data.IncomeCount;
      // For IsIABTreasure items the outgo icon is hidden, and only the price text set above
      // remains.
      if (data.IsIABTreasure)
      {
        this.m_OutgoResourceIcon.gameObject.SetActive(false);
      }
      else
      {
        this.m_OutgoResourceIcon.gameObject.SetActive(true);
        this.m_OutgoResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(data.OutgoResource);
        this.m_OutgoResourceIcon.MakePixelPerfect();
      }
      this.m_BtnInfo.SetActive(false);
      this.InitPriceOff();
      this.CheckResource(data.OutgoResource, data.OutgoCountValue);
      // After a successful purchase, MultiPurchase true keeps the shop open and refreshes card
      // resources instead of closing it.
      this.mData.MultiPurchase = true;
    }
  }

  /// <summary>
  /// Shields are always gated by the player's cooldown record, whatever isAvailable the caller
  /// passed, and they are always priced in diamonds from DiamondCost.
  /// </summary>
  public override void Init(ShopItemDatabase.ItemShield data, bool isAvailable)
  {
    this.enabled = false;
    int serverTime = (int) DalteRen.instance.GetServerTime();
    this.mItemData = PlayerManager.instance.GetItemData(data.Id);
    isAvailable = this.mItemData != null && serverTime - this.mItemData.lastBuyTime > this.mItemData.coolDownTime;
    this._Init((ShopItemDatabase.ItemBase) data, isAvailable);
    this.m_Icon.spriteName = data.mIcon;
    this.m_Icon.MakePixelPerfect();
    WOEUtility.SetSpritePerfectScale(this.m_Icon, this.m_RootBounds.transform.localScale);
    // Without a record the cooldown row is hidden and enabled stays false, so Update never runs.
    if (this.mItemData != null)
    {
      this.m_CooldownText.SetActive(true);
      this.m_TimeLabel.gameObject.SetActive(true);
      this.m_TimeLabel.text = WOEUtility.ConvertToString(this.mItemData.coolDownTime);
      if (!isAvailable)
      {
        this.enabled = true;
        this.mLastUpdateTime = -600f;
      }
    }
    else
    {
      this.m_CooldownText.SetActive(false);
      this.m_TimeLabel.gameObject.SetActive(false);
    }
    this.m_IncomeResourceIcon.gameObject.SetActive(false);
    this.m_IncomeResourceCount.text = string.Empty;
    this.m_OutgoResourceIcon.gameObject.SetActive(true);
    this.m_OutgoResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(Resource.RESOURCE_Diamond);
    this.m_OutgoResourceIcon.MakePixelPerfect();
    this.m_OutgoResourceCount.text = data.DiamondCost.ToString();
    this.m_BtnInfo.SetActive(true);
    this.m_ItemName.text = LangMappingKeys.GetString("IN_" + (object) data.Id);
    this.m_Intro.text = LangMappingKeys.GetString("INTRO_" + (object) data.Id);
    this.InitPriceOff();
    this.CheckResource(Resource.RESOURCE_Diamond, data.DiamondCost);
  }

  /// <summary>
  /// Gifts are always shown as available. The price resource comes from mPriceType through
  /// ConvertPurchaseTypeToRes, and the same conversion feeds CheckResource here and in
  /// ReInitResource.
  /// </summary>
  public override void Init(ShopItemDatabase.ItemShopGift data, bool isAvailable)
  {
    this.enabled = false;
    isAvailable = true;
    this._Init((ShopItemDatabase.ItemBase) data, isAvailable);
    this.m_Icon.spriteName = data.mIcon;
    this.m_Icon.MakePixelPerfect();
    WOEUtility.SetSpritePerfectScale(this.m_Icon, this.m_RootBounds.transform.localScale);
    this.m_CooldownText.gameObject.SetActive(false);
    this.m_TimeLabel.gameObject.SetActive(false);
    this.m_IncomeResourceIcon.gameObject.SetActive(false);
    this.m_IncomeResourceCount.text = string.Empty;
    this.m_OutgoResourceIcon.gameObject.SetActive(true);
    string fileName = CocUIUtility.ConvertResourceType2Constant(WOEUtility.ConvertPurchaseTypeToRes(data.mPriceType));
    this.m_OutgoResourceIcon.spriteName = fileName;
    this.m_OutgoResourceIcon.MakePixelPerfect();
    this.m_OutgoResourceCount.text = data.DiamondCost.ToString();
    this.m_BtnInfo.SetActive(true);
    this.m_ItemName.text = LangMappingKeys.GetString("IN_" + (object) data.Id);
    this.m_Intro.text = LangMappingKeys.GetString("INTRO_" + (object) data.Id);
    this.InitPriceOff();
    this.CheckResource(WOEUtility.ConvertPurchaseTypeToRes(data.mPriceType), data.DiamondCost);
    this.mData.MultiPurchase = true;
  }

  /// <summary>
  /// Works like the gift card, but the icon uses a fixed atlas and ends up one unit lower in local
  /// z than it was on entry.
  /// </summary>
  public override void Init(ShopItemDatabase.ItemShopAttachment data, bool isAvailable)
  {
    // The position is read before _Init and the rescale, and the z shift is applied to this
    // captured value.
    Vector3 localPosition = this.m_Icon.cachedTransform.localPosition;
    this.enabled = false;
    isAvailable = true;
    this._Init((ShopItemDatabase.ItemBase) data, isAvailable);
    this.m_Icon.atlas = PrefabAssets.Instance.atlasCocUISAtlasV2;
    this.m_Icon.spriteName = data.mIcon;
    this.m_Icon.MakePixelPerfect();
    WOEUtility.SetSpritePerfectScale(this.m_Icon, this.m_RootBounds.transform.localScale);
    --localPosition.z;
    this.m_Icon.cachedTransform.localPosition = localPosition;
    this.m_CooldownText.gameObject.SetActive(false);
    this.m_TimeLabel.gameObject.SetActive(false);
    this.m_IncomeResourceIcon.gameObject.SetActive(false);
    this.m_IncomeResourceCount.text = string.Empty;
    this.m_OutgoResourceIcon.gameObject.SetActive(true);
    this.m_OutgoResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(WOEUtility.ConvertPurchaseTypeToRes(data.mPriceType));
    this.m_OutgoResourceIcon.MakePixelPerfect();
    this.m_OutgoResourceCount.text = data.DiamondCost.ToString();
    this.m_BtnInfo.SetActive(true);
    this.m_ItemName.text = LangMappingKeys.GetString("IN_" + (object) data.Id);
    this.m_Intro.text = LangMappingKeys.GetString("INTRO_" + (object) data.Id);
    this.InitPriceOff();
    this.CheckResource(WOEUtility.ConvertPurchaseTypeToRes(data.mPriceType), data.DiamondCost);
    this.mData.MultiPurchase = true;
  }

  /// <summary>
  /// Unlike the other gift overloads, the caller's isAvailable is passed through unchanged.
  /// </summary>
  public override void Init(ShopItemDatabase.HeroShopGift data, bool isAvailable)
  {
    this.enabled = false;
    this._Init((ShopItemDatabase.ItemBase) data, isAvailable);
    this.m_Icon.spriteName = data.mIcon;
    this.m_Icon.MakePixelPerfect();
    WOEUtility.SetSpritePerfectScale(this.m_Icon, this.m_RootBounds.transform.localScale);
    this.m_CooldownText.gameObject.SetActive(false);
    this.m_TimeLabel.gameObject.SetActive(false);
    this.m_IncomeResourceIcon.gameObject.SetActive(false);
    this.m_IncomeResourceCount.text = string.Empty;
    this.m_OutgoResourceIcon.gameObject.SetActive(true);
    string fileName = CocUIUtility.ConvertResourceType2Constant(WOEUtility.ConvertPurchaseTypeToRes(data.mPriceType));
    this.m_OutgoResourceIcon.spriteName = fileName;
    this.m_OutgoResourceIcon.MakePixelPerfect();
    this.m_OutgoResourceCount.text = data.DiamondCost.ToString();
    this.m_BtnInfo.SetActive(true);
    this.m_ItemName.text = LangMappingKeys.GetString("IN_" + (object) data.Id);
    this.m_Intro.text = LangMappingKeys.GetString("INTRO_" + (object) data.Id);
    this.InitPriceOff();
    this.CheckResource(WOEUtility.ConvertPurchaseTypeToRes(data.mPriceType), data.DiamondCost);
    this.mData.MultiPurchase = true;
  }

  /// <summary>
  /// Runs only while enabled, which Init sets for unavailable cooldown items. It shows coolDownTime
  /// - serverTime + lastBuyTime: with 3600, 4000 and 1000 that gives 600.
  /// </summary>
  private void Update()
  {
    if ((double) Time.time - (double) this.mLastUpdateTime < 60.0 || this.mItemData == null)
      return;
    this.mLastUpdateTime = 0.0f;
    int serverTime = (int) DalteRen.instance.GetServerTime();
    this.m_TimeLabel.text = WOEUtility.ConvertToString(this.mItemData.coolDownTime - serverTime + this.mItemData.lastBuyTime);
  }

  /// <summary>
  /// Shows the discount for mData.Id only when it lies in 0..99, so 30 becomes "30%"; negative
  /// values and 100 or more hide the badge. Because it reads mData, every Init calls it after
  /// _Init.
  /// </summary>
  private void InitPriceOff()
  {
    int priceOffDataById = ShopItemDatabase.GetPriceOffDataById(this.mData.Id);
    if (priceOffDataById < 0 || priceOffDataById >= 100)
    {
      this.m_PriceOff.gameObject.SetActive(false);
    }
    else
    {
      this.m_PriceOff.gameObject.SetActive(true);
      this.m_PriceOff.text = string.Empty + priceOffDataById + "%";
    }
  }

  /// <summary>
  /// Always available. The atlas is chosen from the sprite name, title and desc are localization
  /// keys, and price_type with price drive both the price display and CheckResource.
  /// </summary>
  public override void Init(NewShopItemConfig data)
  {
    this.enabled = false;
    this._Init((ShopItemDatabase.ItemBase) data, true);
    CocUIUtility.AutoSetAtlasBySprite(this.m_Icon, data.icon);
    this.m_Icon.spriteName = data.icon;
    this.m_Icon.MakePixelPerfect();
    // The background is shown only when a name is given; otherwise m_Back is left as it was.
    if (!string.IsNullOrEmpty(data.background))
    {
      this.m_Back.gameObject.SetActive(true);
      CocUIUtility.AutoSetAtlasBySprite(this.m_Back, data.background);
      this.m_Back.MakePixelPerfect();
    }
    WOEUtility.SetSpritePerfectScale(this.m_Icon, this.m_RootBounds.transform.localScale);
    this.m_CooldownText.gameObject.SetActive(false);
    this.m_TimeLabel.gameObject.SetActive(false);
    this.m_IncomeResourceIcon.gameObject.SetActive(false);
    this.m_IncomeResourceCount.text = string.Empty;
    this.m_OutgoResourceIcon.gameObject.SetActive(true);
    string fileName = CocUIUtility.ConvertResourceType2Constant(data.price_type);
    this.m_OutgoResourceIcon.spriteName = fileName;
    this.m_OutgoResourceIcon.MakePixelPerfect();
    this.m_OutgoResourceCount.text = data.price.ToString();
    this.m_BtnInfo.SetActive(true);
    this.m_ItemName.text = LangMappingKeys.GetString(data.title);
    this.m_Intro.text = LangMappingKeys.GetString(data.desc);
    this.InitPriceOff();
    this.CheckResource(data.price_type, data.price);
    this.mData.MultiPurchase = true;
  }

  /// <summary>
  /// Available while available_stack is above 0. The time label counts toward data.RefreshTime
  /// through an AutoRefreshCoolDown attached to it, not through Update, which stays disabled.
  /// </summary>
  public override void Init(VipShopItemConf data)
  {
    this.enabled = false;
    bool isAvailable = data.available_stack > 0;
    this._Init((ShopItemDatabase.ItemBase) data, isAvailable);
    CocUIUtility.AutoSetAtlasBySprite(this.m_Icon, data.icon);
    this.m_Icon.spriteName = data.icon;
    this.m_Icon.MakePixelPerfect();
    if (!string.IsNullOrEmpty(data.background))
    {
      this.m_Back.gameObject.SetActive(true);
      CocUIUtility.AutoSetAtlasBySprite(this.m_Back, data.background);
      this.m_Back.MakePixelPerfect();
    }
    WOEUtility.SetSpritePerfectScale(this.m_Icon, this.m_RootBounds.transform.localScale);
    this.m_CooldownText.SetActive(true);
    this.m_TimeLabel.gameObject.SetActive(true);
    AutoRefreshCoolDown refreshCoolDown = AutoRefreshCoolDown.AddCoolDown(this.m_TimeLabel);
    refreshCoolDown.SetPreText(string.Empty, (UILabel) null);
    refreshCoolDown.SetEndTime(data.RefreshTime);
    this.m_IncomeResourceIcon.gameObject.SetActive(false);
    this.m_IncomeResourceCount.text = string.Empty;
    this.m_OutgoResourceIcon.gameObject.SetActive(true);
    string fileName = CocUIUtility.ConvertResourceType2Constant(data.price_type);
    this.m_OutgoResourceIcon.spriteName = fileName;
    this.m_OutgoResourceIcon.MakePixelPerfect();
    this.m_OutgoResourceCount.text = data.price.ToString();
    this.m_BtnInfo.SetActive(true);
    this.m_ItemName.text = LangMappingKeys.GetString(data.title);
    this.m_Intro.text = LangMappingKeys.GetString(data.desc);
    this.InitPriceOff();
    this.CheckResource(data.price_type, data.price);
    this.mData.MultiPurchase = true;
  }

  /// <summary>
  /// Repeats the CheckResource call that the matching Init made, using the same resource and
  /// amount. A null mData, or any type not listed, returns without change.
  /// </summary>
  public override void ReInitResource()
  {
    if (this.mData is ShopItemDatabase.ItemTreasure)
    {
      ShopItemDatabase.ItemTreasure mData = this.mData as ShopItemDatabase.ItemTreasure;
      this.CheckResource(mData.OutgoResource, mData.OutgoCountValue);
    }
    else if (this.mData is ShopItemDatabase.ItemShopGift)
    {
      ShopItemDatabase.ItemShopGift mData = this.mData as ShopItemDatabase.ItemShopGift;
      this.CheckResource(WOEUtility.ConvertPurchaseTypeToRes(mData.mPriceType), mData.DiamondCost);
    }
    else if (this.mData is ShopItemDatabase.ItemShopAttachment)
    {
      ShopItemDatabase.ItemShopAttachment mData = this.mData as ShopItemDatabase.ItemShopAttachment;
      this.CheckResource(WOEUtility.ConvertPurchaseTypeToRes(mData.mPriceType), mData.DiamondCost);
    }
    else if (this.mData is ShopItemDatabase.HeroShopGift)
    {
      ShopItemDatabase.HeroShopGift mData = this.mData as ShopItemDatabase.HeroShopGift;
      this.CheckResource(WOEUtility.ConvertPurchaseTypeToRes(mData.mPriceType), mData.DiamondCost);
    }
    else
    {
      if (!(this.mData is NewShopItemConfig))
        return;
      NewShopItemConfig mData = this.mData as NewShopItemConfig;
      this.CheckResource(mData.price_type, mData.price);
    }
  }
}
