/*
 * Drives a chat entry for a red packet request and holds the shop item configurations used to buy
 * items. SetRedPacketRequest fills the progress label and stores the message id and timestamp.
 * Unless the request is already full, it also shows the sender's name, shows the donate button
 * only for other players' requests, places the bar and fades the entry in. NewShopItemConfig and
 * VipShopItemConf check resources and route diamond or iron costs through a confirmation prompt
 * before queuing a buy event. The VIP variant also sends its shop index and disables its card
 * after a successful reply.
 */
using System;
using Conf;
using UnityEngine;

public class NewMsgSendRedPacket : NewMsgBase
{
    public UISlider barStorage;

    public UIButton btnDonate;

    public UILabel lblThanks;

    public UILabel txtNum;

    public int localSendNum;

    private int leftStorage;

    /// <summary>
    /// Stores the packet as WData so that the protected overload can cast it back to read the
    /// player name. The description label is set before that overload runs, so it still shows when
    /// the request is already full.
    /// </summary>
    public void SetRedPacketRequest(protocol.s2c.Scmd11154 data)
    {
        WData = data;
        lblThanks.text = data.g_desc;
        SetRedPacketRequest(data.e_current, data.f_max, data.d_message_id, data.b_sendTime);
    }

    /// <summary>
    /// When the current count equals the maximum (for example "10/10"), it returns right after
    /// setting the label, id and timestamp. A full request therefore never gets the player name,
    /// donate button state, bar placement or FadeIn.
    /// </summary>
    protected void SetRedPacketRequest(int curStorage, int maxStorage, string messageID, int timeStamp)
    {
        txtNum.text = curStorage + "/" + maxStorage;
        MessageID = messageID;
        TimeStamp = timeStamp;
        if (curStorage == maxStorage)
        {
            return;
        }
        // If WData holds some other type, the cast yields null and the name label keeps its
        // previous text.
        var data = WData as protocol.s2c.Scmd11154;
        if (data != null)
        {
            lblPlayerName.text = data.c1_player_name;
        }
        // The donate button is hidden when the request's PlayerID is the local player's GUID, so a
        // player is never offered a donation to their own request.
        if (PlayerID == PlayerManager.instance.Player.GUID)
        {
            btnDonate.gameObject.SetActive(false);
        }
        else
        {
            btnDonate.gameObject.SetActive(true);
        }
        // The space still open in the request, for example max 10 and current 3 give 7.
        leftStorage = maxStorage - curStorage;
        // Needs a BoxCollider on this GameObject: with any other collider type the cast gives null
        // and reading its size throws.
        BoxCollider boxCollider = base.gameObject.GetComponent<Collider>() as BoxCollider;
        height = boxCollider.size.y;
        Vector3 localPosition = sptBar.transform.localPosition;
        // Puts the bar one collider height below the origin: a collider 80 high gives y = -80.
        localPosition.y = 0f - height;
        sptBar.transform.localPosition = localPosition;
        FadeIn();
    }

    /// <summary>
    /// Only the count text is refreshed, for example "4/10". The donate button, bar and
    /// full-request handling are left as SetRedPacketRequest set them.
    /// </summary>
    public void UpdateRedPacketRequest(string id, int curStorage, int maxStorage)
    {
        txtNum.text = curStorage + "/" + maxStorage;
    }

    public void UpdateSoldierCloseStatus()
    {
    }

    /// <summary>
    /// Asks the server for the state of the packet keyed by MessageID, so SetRedPacketRequest must
    /// have run first to set that id.
    /// </summary>
    public void OnGetRedPacketInfoClick()
    {
        Vector3 localPosition = base.gameObject.transform.localPosition;
        float y = (base.gameObject.GetComponent<Collider>() as BoxCollider).size.y;
        float y2 = base.gameObject.transform.parent.localPosition.y;
         
        SnsGameManager.instance.SendGetUnionRedPacketState(MessageID);
    }
}


namespace Conf
{
    /// <summary>
    /// 苹果官方app store的配置文件
    /// </summary>
    public class AppStoreConfig : ShopItemDatabase.ItemBase
    {
        public string produce_id = string.Empty;
        public string package_code = string.Empty;
        public Resource package_type = Resource.RESOURCE_Cash;
        public int sale;
        public int pay;
        public int cd_time;

        public int enable = -1;
        public string category = string.Empty;
        public string title = string.Empty;
        public string sale_str = string.Empty;
        public string icon = string.Empty;
        public string desc = string.Empty;
        /// <summary>
        /// Initialises the card that is passed in and returns that same instance.
        /// </summary>
        public override ShopItemCard CreateCard(ShopItemCard card)
        {
            card.Init(this);
            return card;
        }

        /// <summary>
        /// Hands the purchase to WOEIABOperate wrapped in a CPurchaseRedPacket and returns true
        /// whatever the payment outcome turns out to be.
        /// </summary>
        public override bool OnPurchase()
        {
            WOEIABOperate.PurchaseDiamond(new ShopItemDatabase.ItemTreasure.CPurchaseRedPacket(this));
            return true;
        }
    }

    /// <summary>
    /// A shop entry bought with in-game resources. param_1 names the WOEObjectID of the item, and
    /// category decides whether buying places a building or sends a buy request.
    /// </summary>
    public class NewShopItemConfig : ShopItemDatabase.ItemBase
    {
        public string shop_code = string.Empty;
        public int price;
        public Resource price_type = Resource.RESOURCE_Diamond;
        public int display_order;
		
        public int enable = -1;
        public string category = string.Empty;
        public string title = string.Empty;
        public string background = string.Empty;
        public string icon = string.Empty;
        public string desc = string.Empty;
        public string param_1 = string.Empty;
        public string param_2 = string.Empty;
        public string param_3 = string.Empty;
        public string param_4 = string.Empty;
        public string param_5 = string.Empty;
        public string param_6 = string.Empty;
        public string param_7 = string.Empty;
        public string param_8 = string.Empty;
        public string param_9 = string.Empty;

        private bool mArtifact;

        public bool IsArtifact
        {
            get { return mArtifact; }
            set { mArtifact = value; }
        }

        /// <summary>
        /// Adapter passed to the gem prompt. Confirm performs the actual purchase, and
        /// payDiamondCount reports the cost captured when the adapter was created.
        /// </summary>
        [CustomAttributes.PayByServerInterface]
        class CConfirmUseDiamond : GemPromptBox.IConfirmUseDiamond
        {
            private NewShopItemConfig mData;
            private CryptoIntVar mOutgoCount = 0;

            public CConfirmUseDiamond(NewShopItemConfig data, int cost)
            {
                mData = data;
                mOutgoCount = cost;
            }

            public void Confirm()
            {
                mData.BuyNewShopItem();
            }

            public CryptoIntVar payDiamondCount
            {
                get { return mOutgoCount; }
            }
        }

        /// <summary>
        /// Parses param_1 as a WOEObjectID member name or number. An empty param_1 leaves mId
        /// unchanged, and text that matches no member makes Enum.Parse throw.
        /// </summary>
        public override void ParseId()
        {
            if (!string.IsNullOrEmpty(param_1))
            {
                mId = (WOEObjectID)(int)Enum.Parse(typeof(WOEObjectID), param_1);
            }
        }

        /// <summary>
        /// The card is always initialised but is deactivated, not removed, when the player already
        /// owns a hero with this id, or when it is an artifact and the VIP ship is offline.
        /// </summary>
        public override ShopItemCard CreateCard(ShopItemCard card)
        {
            bool bCanBuy = true;
            if (PlayerManager.instance.Player.heroDict.ContainsKey(mId))
            {
                bCanBuy = false;
            }

            if (IsArtifact && !PlayerManager.instance.IsVipShipOnline)
            {
                bCanBuy = false;
            }

            card.Init(this);
            card.gameObject.SetActive(bCanBuy);

            return card;
        }

        /// <summary>
        /// Building items skip the resource check and go straight to BuyBuilding. Other items are
        /// checked against the player's resources. Diamond costs prompt with the use-diamond text,
        /// iron costs prompt with the upgrade text, and any other type buys immediately. When
        /// resources are short nothing happens, yet the method still returns true.
        /// </summary>
        public override bool OnPurchase()
        {
            if (ShopCategorySk.Building.ToString().Equals(category))
            {
                return BuyBuilding();
            }
            
            int cost = price;
            Resource costType = price_type;

            // The price is passed negated as a change to the balance, so a price of 50 is checked
            // as -50.
            if (WOECamera.instance.buildSceneManager.HasEnoughResource(costType, -cost))
            {
                string name = LangMappingKeys.PM_CONFIRMUPGRADE;
                if (costType == Resource.RESOURCE_Diamond)
                {
                    name = LangMappingKeys.WM_USEDIAMOND;
                    CocGameManager.instance.gemPrompUI.ConfirmUseRes(new CConfirmUseDiamond(this, cost), name, costType);
                }
                else if (costType == Resource.RESOURCE_Iron)
                {
                    CocGameManager.instance.gemPrompUI.ConfirmUseRes(new CConfirmUseDiamond(this, cost), name, costType);
                }
                else
                {
                    BuyNewShopItem();
                }

                // The shop closes for hero items right after the prompt is opened, before the
                // player answers it.
                if (ShopCategorySk.Hero.ToString().Equals(category))
                {
                    CocGameManager.instance.buildUI.shopUI.OnCloseClick();
                }
            }

            return true;
        }

        /// <summary>
        /// Does nothing outside a BuildSceneManager scene. Otherwise it creates the building at the
        /// camera's centre map position and moves the camera to the building's top-left corner. It
        /// returns true in every case.
        /// </summary>
        public bool BuyBuilding()
        {
            BuildSceneManager buildStateMgr = WOECamera.instance.activeSceneManager as BuildSceneManager;
            if (buildStateMgr == null)
            {
                return true;
            }

            MapPos mapPos = WOECamera.instance.GetCenter();

            var building = buildStateMgr.OnCreate(mId, mapPos) as WOEBuilding;
            if (null != building)
            {
                WOECamera.instance.MoveToBuilding(building.BuildingRect.leftTop);
            }

            return true;
        }

        /// <summary>
        /// A full bag stops the purchase with a tip before any request is sent. Otherwise it shows
        /// the processing mask and queues a NewshopBuyItem event carrying shop_code.
        /// </summary>
        private void BuyNewShopItem()
        {
            var dataMgr = ItemDataManager.Instance;
            if (dataMgr.IsFull)
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_BagFullHint);
                return;
            }
            SnsGameManager.instance.UseGemCheck();
            ProcessingMask.Show();
            NewshopBuyItem evt = new NewshopBuyItem();
            evt.SetSendArguments(shop_code);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }
    }

    /// <summary>
    /// A VIP shop entry. Its purchase also sends ShopIndex, and it keeps the last created card so
    /// that a successful reply can disable it.
    /// </summary>
    public class VipShopItemConf : NewShopItemConfig
    {
        public int available_stack;

        private int mIndex;
        private int mRefreshTime;
        public int ShopIndex
        {
            get { return mIndex; }
            set { mIndex = value; }
        }
        public int RefreshTime
        {
            get { return mRefreshTime; }
            set { mRefreshTime = value; }
        }

        /// <summary>
        /// Only the most recently created card is kept, so only that card is disabled after a
        /// successful purchase.
        /// </summary>
        private ShopItemCard mCachedCard;
        /// <summary>
        /// Unlike the base version, this checks only hero ownership and not the artifact or VIP
        /// ship condition.
        /// </summary>
        public override ShopItemCard CreateCard(ShopItemCard card)
        {
            bool bCanBuy = true;
            if (PlayerManager.instance.Player.heroDict.ContainsKey(mId))
            {
                bCanBuy = false;
            }
            card.Init(this);
            card.gameObject.SetActive(bCanBuy);
            mCachedCard = card;
            return card;
        }
        public override bool OnPurchase()
        {
            if (ShopCategorySk.Building.ToString().Equals(category))
            {
                return BuyBuilding();
            }

            int cost = price;
            Resource costType = price_type;

            if (WOECamera.instance.buildSceneManager.HasEnoughResource(costType, -cost))
            {
                string name = LangMappingKeys.PM_CONFIRMUPGRADE;
                if (costType == Resource.RESOURCE_Diamond)
                {
                    name = LangMappingKeys.WM_USEDIAMOND;
                    CocGameManager.instance.gemPrompUI.ConfirmUseRes(new CConfirmUseDiamond(this, cost), name, costType);
                }
                else if (costType == Resource.RESOURCE_Iron)
                {
                    CocGameManager.instance.gemPrompUI.ConfirmUseRes(new CConfirmUseDiamond(this, cost), name, costType);
                }
                else
                {
                    BuyNewShopVipItem();
                }

                if (ShopCategorySk.Hero.ToString().Equals(category))
                {
                    CocGameManager.instance.buildUI.shopUI.OnCloseClick();
                }
            }

            return true;
        }

        /// <summary>
        /// Inside VipShopItemConf this nested class hides the base one of the same name, so
        /// OnPurchase here builds this adapter, which calls BuyNewShopVipItem.
        /// </summary>
        [CustomAttributes.PayByServerInterface]
        class CConfirmUseDiamond : GemPromptBox.IConfirmUseDiamond
        {
            private VipShopItemConf mData;
            private CryptoIntVar mOutgoCount = 0;

            public CConfirmUseDiamond(VipShopItemConf data, int cost)
            {
                mData = data;
                mOutgoCount = cost;
            }

            public void Confirm()
            {
                mData.BuyNewShopVipItem();
            }

            public CryptoIntVar payDiamondCount
            {
                get { return mOutgoCount; }
            }
        }

        /// <summary>
        /// Same bag-full guard as the base purchase, but the event carries ShopIndex with shop_code
        /// and registers OnVipItemReceived to handle the reply.
        /// </summary>
        private void BuyNewShopVipItem()
        {
            var dataMgr = ItemDataManager.Instance;
            if (dataMgr.IsFull)
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_BagFullHint);
                return;
            }
            SnsGameManager.instance.UseGemCheck();
            ProcessingMask.Show();

            NewshopBuyVipItem evt = new NewshopBuyVipItem();
            evt.SetSendArguments(ShopIndex, shop_code);
            evt.SetSnsDlg(OnVipItemReceived);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }

        /// <summary>
        /// Only a NewshopBuyVipItem reply with code 0 disables the cached card. Other codes, and a
        /// null cached card, leave everything unchanged.
        /// </summary>
        private void OnVipItemReceived(NSSnsEvent evt)
        {
            if (evt is NewshopBuyVipItem)
            {
                NewshopBuyVipItem newEvent = evt as NewshopBuyVipItem;
                //买到商品後,禁用这个商品action
                if ((int)newEvent.code == 0)
                {
                    if ((null != mCachedCard))
                    {
                        mCachedCard.Disable();
                    }
                }
            }
        }
    }


    /// <summary>
    /// Item configuration for red packets. ItemType maps these items to RedPacket, and the settings
    /// dialog uses param_1 as the diamond value of one packet.
    /// </summary>
    public class RedPacketConf : ItemConfig
    {
        public int sort_weight;
        public int param_1;

        public override Type ItemType
        {
            get { return typeof(RedPacket); }
        }
    }

    /// <summary>
    /// A marker item type, used when the settings dialog lists the player's red packet items by
    /// type.
    /// </summary>
    public class RedPacket : Inv.Item
    {
    }

}
