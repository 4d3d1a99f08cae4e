/*
 * Fills shop cards for treasure items and app store offers, and handles clicks on them.
 * Init(ItemTreasure) hides empty or already-bought one-time treasures, works out cooldown
 * availability and enables Update to refresh the remaining time. Init(AppStoreConfig) shows the
 * red packet panel instead of resource icons. OnClick either explains why an unavailable cooldown
 * item can't be bought, or buys through the platform payment path or directly through
 * mData.OnPurchase, then closes the shop or refreshes the treasure cards.
 */
using UnityEngine;
using Conf;
using NordaNor;

public class ShopItemCard_Treasure : ShopItemCard
{
  private float mLastUpdateTime;
  private WOEItemConf mItemData;
  protected AppStoreConfig mShopData;
  public UISprite m_Icon;
  public GameObject m_CooldownText;
  public UISprite m_IncomeResourceIcon;
  public UILabel m_IncomeResourceCount;
  public UILabel m_IncomInfo;
  /// <summary>
  /// Panel shown only for AppStoreConfig cards. It is expected to have children named lbl_Title and
  /// lbl_Info.
  /// </summary>
  public GameObject gpRedPacket;

  public override void Init(ShopItemDatabase.ItemTreasure data, bool isAvailable)
  {
    this.enabled = false;
    // Hidden here because only Init(AppStoreConfig) turns it on.
    this.gpRedPacket.SetActive(false);
    if (data.IncomeCountValue == 0)
    {
      this.gameObject.SetActive(false);
    }
    else
    {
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
        isAvailable = this.mItemData != null && serverTime - this.mItemData.lastBuyTime > this.mItemData.coolDownTime;
        // The cooldown text is optional on this card, so the labels are touched only when it is
        // assigned.
        if (null != (Object) this.m_CooldownText)
        {
          this.m_CooldownText.SetActive(true);
          this.m_TimeLabel.gameObject.SetActive(true);
          this.m_TimeLabel.text = WOEUtility.ConvertToString((data as ShopItemDatabase.ItemTreasureCooldown).Cooldown);
        }
        if (!isAvailable)
        {
          this.enabled = true;
          this.mLastUpdateTime = -600f;
        }
      }
      else if ((Object) null != (Object) this.m_CooldownText)
      {
        this.m_CooldownText.SetActive(false);
        this.m_TimeLabel.gameObject.SetActive(false);
      }
      this.m_OutgoResourceCount.text = data.OutgoCount;
      this._Init((ShopItemDatabase.ItemBase) data, isAvailable);
      this.m_Icon.spriteName = data.mIconName;
      this.m_Icon.MakePixelPerfect();
      // Every treasure kind gets the same "IN_" + Id name text.
      if (data is ShopItemDatabase.ItemTreasureFill || data is ShopItemDatabase.ItemTreasurePer)
        this.m_IncomInfo.text = LangMappingKeys.GetString("IN_" + (object) data.Id);
      else if (data is ShopItemDatabase.ItemTreasure)
        this.m_IncomInfo.text = LangMappingKeys.GetString("IN_" + (object) data.Id);
      this.m_IncomeResourceIcon.gameObject.SetActive(true);
      this.m_IncomeResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(data.IncomeResource);
      this.m_IncomeResourceIcon.MakePixelPerfect();
      this.m_IncomeResourceCount.text = data.IncomeCount;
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
      this.CheckResource(data.OutgoResource, data.OutgoCountValue);
    }
  }

  protected override void OnClick()
  {
    // When the card is disabled, only cooldown treasures give feedback: an error tip if no record
    // exists, or a tip with the remaining wait, coolDownTime - serverTime + lastBuyTime.
    if (!this.mEnabled)
    {
      if (this.mData is ShopItemDatabase.ItemTreasureCooldown)
      {
        int serverTime = (int) DalteRen.instance.GetServerTime();
        WOEItemConf itemData = PlayerManager.instance.GetItemData(mData.Id);
        if (itemData == null)
          DalteRen.instance.popupTips.PushTipDefault(LangMappingKeys.IRT_DATA_STATUS_ERROR);
        else if (serverTime - itemData.lastBuyTime <= itemData.coolDownTime)
          DalteRen.instance.popupTips.PushTipDefault(string.Format(LangMappingKeys.IST_SHIELDCOOLDOWN, (object) WOEUtility.ConvertToString(itemData.coolDownTime - serverTime + itemData.lastBuyTime)));
      }
    }
    else
    {
      // The flag sends AppStoreConfig offers, and diamond-granting treasures, to the platform
      // payment path when IPlatform.Current exists.
      bool flag = false;
      if (this.mData is AppStoreConfig)
        flag = true;
      else if (this.mData is ShopItemDatabase.ItemTreasure)
      {
        ShopItemDatabase.ItemTreasure mData = this.mData as ShopItemDatabase.ItemTreasure;
        if (mData.IncomeResource == Resource.RESOURCE_Diamond && (Object) IPlatform.Current != (Object) null)
          flag = true;
      }
      if (flag && (Object) null != (Object) IPlatform.Current)
      {
        this.OnPayModeClick((PayData) null);
      }
      else
      {
        // Direct purchase. On success, single-purchase items close the shop, while multi-purchase
        // items rerun the resource checks on the treasure cards.
        if (this.mData.OnPurchase())
        {
          if (!this.mData.MultiPurchase)
          {
            CocGameManager.instance.buildUI.shopUI.OnCloseClick();
          }
          else
          {
            ShopUI component = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
            component.ReInitTreasureCardsResource();
          }
        }
      }
    }
  }

  /// <summary>
  /// A non-null PayData becomes the platform's PayMode before buying. OnClick passes null, which
  /// leaves PayMode as it was.
  /// </summary>
  private void OnPayModeClick(PayData data)
  {
    if (data != null)
    {
      IPlatform.Current.PayMode = data;
      Debug.Log((object) ("!!!!!!!!!" + data.alias));
    }
    if (!this.mData.OnPurchase())
      return;
    if (!this.mData.MultiPurchase)
    {
      CocGameManager.instance.buildUI.shopUI.OnCloseClick();
    }
    else
    {
      ShopUI component = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
      component.ReInitTreasureCardsResource();
    }
  }

  /// <summary>
  /// Same countdown text as the other card type, skipped when no time label is assigned.
  /// </summary>
  private void Update()
  {
    int serverTime = 0;
    if ((double) Time.time - (double) this.mLastUpdateTime < 60.0 || this.mItemData == null)
      return;
    this.mLastUpdateTime = 0.0f;
    if (!((Object) null != (Object) this.m_TimeLabel))
      return;
    serverTime = (int) DalteRen.instance.GetServerTime();
    this.m_TimeLabel.text = WOEUtility.ConvertToString(this.mItemData.coolDownTime - serverTime + this.mItemData.lastBuyTime);
  }

  public override void Init(AppStoreConfig data)
  {
    // mData is assigned directly before _Init here, and the card is always treated as available.
    this.mData = (ShopItemDatabase.ItemBase) data;
    this.m_OutgoResourceCount.text = data.sale_str;
    bool isAvailable = true;
    this._Init((ShopItemDatabase.ItemBase) data, isAvailable);
    this.m_Icon.spriteName = data.icon;
    this.m_Icon.MakePixelPerfect();
    this.m_IncomInfo.text = string.Empty;
    this.gpRedPacket.SetActive(true);
    this.gpRedPacket.transform.Find("lbl_Title").GetComponent<UILabel>().text = data.title;
    this.gpRedPacket.transform.Find("lbl_Info").GetComponent<UILabel>().text = data.desc;
    this.m_OutgoResourceIcon.gameObject.SetActive(false);
    this.m_IncomeResourceIcon.gameObject.SetActive(false);
    this.m_IncomeResourceCount.gameObject.SetActive(false);
    this.m_BtnInfo.SetActive(false);
  }
}
