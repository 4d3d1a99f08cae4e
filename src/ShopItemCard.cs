/*
 * Cards in the in-game shop share this base class for price display, enabled/disabled state and
 * click handling. Each card type overrides one Init overload, fills its labels, and then calls
 * _Init to store the item and apply availability. CheckResource colours the price red when the
 * player cannot afford it. OnClick either flips the card back from its info side, explains why a
 * disabled item cannot be bought, or runs the item's purchase. A ShopItemCardAnimation component
 * must sit on the same GameObject, because _Init, OnClick and OnInfoClick all fetch it with
 * GetComponent.
 */
using Conf;
using UnityEngine;

public abstract class ShopItemCard : MonoBehaviour
{
    public UILabel m_ItemName;
    public UILabel m_TimeLabel;
    public UILabel m_OutgoResourceCount;
    public UISprite m_OutgoResourceIcon;
    public GameObject m_BtnInfo;    
    public UILabel m_Intro;

    /// <summary>
    /// Set only by _Init; OnClick and GetItemId read it, so they depend on a subclass Init having
    /// run first.
    /// </summary>
    protected ShopItemDatabase.ItemBase mData;
    /// <summary>
    /// Kept in step by Enable and Disable; OnClick reads it to choose between buying and showing a
    /// reason tip.
    /// </summary>
    protected bool mEnabled = true;

    public static readonly Color sNormalResourceColor = Color.white;
    public static readonly Color sUnavailableResourceColor = Color.red;

    /// <summary>
    /// Compares count against the player's stock of that resource and colours m_OutgoResourceCount.
    /// Equal amounts count as enough: with 100 gold, a price of 100 turns white and 101 turns red.
    /// A resource not listed in the switch leaves enough false, so its price is always shown red.
    /// </summary>
    protected void CheckResource(Resource res, int count)
    {
        PlayerData player = PlayerManager.instance.Player;
        bool enough = false;

        switch (res)
        {
            case Resource.RESOURCE_Diamond:
                enough = count <= player.GetGem();
                break;

            case Resource.RESOURCE_Food:
                enough = count <= player.GetFood();
                break;
            case Resource.RESOURCE_Gold:
                enough = count <= player.GetGold();
                break;
            case Resource.RESOURCE_Iron:
                enough = count <= player.GetIron();
                break;
            case Resource.RESOURCE_WarPoints:
                enough = count <= player.GetWarPoints();
                break;
        }
        
        m_OutgoResourceCount.color = enough ? sNormalResourceColor : sUnavailableResourceColor;
    }

    /// <summary>
    /// Subclass Init methods call this after filling the card. The card is first flipped back to
    /// its front face, then the data is stored and UIDisabled2 is applied through Enable or
    /// Disable.
    /// </summary>
    protected void _Init(ShopItemDatabase.ItemBase data, bool isAvailable)
    {
        GetComponent<ShopItemCardAnimation>().Reset();

        mData = data;
        mEnabled = isAvailable;
        if (mEnabled)
            Enable();
        else
            Disable();
    }

    /// <summary>
    /// These overloads do nothing here; each card subclass overrides only the one matching the data
    /// it shows.
    /// </summary>
    public virtual void Init(ShopItemDatabase.ItemTreasure data, bool isAvailable)
    {
    }

    public virtual void Init(ShopItemDatabase.ItemBuilding data, bool isAvailable)
    {
    }

    public virtual void Init(ShopItemDatabase.ItemShield data, bool isAvailable)
    {
    }

    public virtual void Init(ShopItemDatabase.ItemShopGift data, bool isAvailable)
    {
    }
    public virtual void Init(ShopItemDatabase.ItemShopAttachment data, bool isAvailable)
    {
    }
    public virtual void Init(ShopItemDatabase.HeroShopGift data, bool isAvailable)
    {
    }


    public virtual void Init(AppStoreConfig data)
    {
    }
    public virtual void Init(NewShopItemConfig data)
    {
    }
    public virtual void Init(VipShopItemConf data)
    {
    }
    /// <summary>
    /// Left empty here; ShopUI.ReInitOtherCardsResource is called after repeat purchases, so
    /// subclasses can override this to recheck affordability.
    /// </summary>
    public virtual void ReInitResource()
    { }

    /// <summary>
    /// When the card shows its info side, a click only flips it back. When the card is disabled, a
    /// click may show a tip and never buys. Otherwise the click purchases the item.
    /// </summary>
    protected virtual void OnClick()
    {
        // The item name sits under the content root, which is hidden while the card is flipped to
        // its intro side.
        if (m_ItemName.gameObject.activeInHierarchy == false)
        {
            GetComponent<ShopItemCardAnimation>().PlayAnimation(false);
            return;
        }

        if (!mEnabled)
        {
            if (mData is ShopItemDatabase.ItemBuilding)
            {
                // Disabled decorations give no feedback at all.
                if ((mData as ShopItemDatabase.ItemBuilding).m_IsDecoration)
                    return;

                var itemBldData = mData as ShopItemDatabase.ItemBuilding;
                Conf.BuildingCountConf bcc = Conf.BaseConf<Conf.TownLimitedConfManager>.Instance.GetData(itemBldData.Id);

                // A missing town-limit entry shows a data error. Otherwise the tip reports either
                // the maximum count or the level requirement.
                if (bcc == null)
                    DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.IRT_DATA_STATUS_ERROR);
                else if (bcc.IsMax)
                    DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.IST_MAXCOUNT);
                else
                    DalteRen.instance.popupTips.PushTipDefault(string.Format(Conf.LangMappingKeys.IST_LEVELLIMIT, bcc.Requirement));
            }
            else if (mData is ShopItemDatabase.ItemShield || mData is ShopItemDatabase.ItemTreasureCooldown)
            {
                var now = (int)DalteRen.instance.GetServerTime();
                var conf = PlayerManager.instance.GetItemData(mData.Id);
                // Cooldown is over when the elapsed time exceeds coolDownTime. For example, with
                // lastBuyTime 1000, coolDownTime 3600 and now 2000, the elapsed time is 1000, so
                // the tip passes the remaining 2600 to ConvertToString.
                if (conf != null && now - conf.lastBuyTime > conf.coolDownTime)
                {
                    // yeah, now is cool
                }
                else
                {
                    if (conf == null)
                    {
                        DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.IRT_DATA_STATUS_ERROR);
                    }
                    else
                    {
                        var cool = WOEUtility.ConvertToString(conf.coolDownTime - now + conf.lastBuyTime);
                        DalteRen.instance.popupTips.PushTipDefault(string.Format(Conf.LangMappingKeys.IST_SHIELDCOOLDOWN, cool));
                    }
                }
            }
            return;
        }

        // If the purchase succeeds, a single-purchase item closes the shop. A multi-purchase
        // "Other" card stays open and asks ShopUI to refresh the other cards' prices, since the
        // player's resources have changed.
        if (mData.OnPurchase())
        {
            if (!mData.MultiPurchase)
                CocGameManager.instance.buildUI.shopUI.OnCloseClick();
            else if (this is ShopItemCard_Other)
            {
                ShopUI shopUI = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
                shopUI.ReInitOtherCardsResource();
            }
        }
    }

    /// <summary>
    /// Info flips are ignored while the tutorial runs.
    /// </summary>
    protected void OnInfoClick()
    {
        if (TutRoot.sTutorialMode == true)
            return;        

        GetComponent<ShopItemCardAnimation>().PlayAnimation(true);
    }

    /// <summary>
    /// Applies every UIDisabled2 component on this GameObject, not just the first one.
    /// </summary>
    public void Disable()
    {
        UIDisabled2[] disabled = GetComponents<UIDisabled2>();
        foreach (UIDisabled2 d in disabled)
            d.Disable();
        mEnabled = false;
    }

    public void Enable()
    {
        UIDisabled2[] disabled = GetComponents<UIDisabled2>();
        foreach (UIDisabled2 d in disabled)
            d.Enable();
        mEnabled = true;
    }

    /// <summary>
    /// Returns an id only for building items; every other item type gives ID_None.
    /// </summary>
    public WOEObjectID GetItemId()
    {
        var temp = mData as ShopItemDatabase.ItemBuilding;

        return temp != null ? temp.Id : WOEObjectID.ID_None;
    }

    
}
