using UnityEngine;
using Conf;
using CustomAttributes;
using IxleRia;
using System;

public class GemPromptBox : CocUIBase
{
    public GameObject needMoreResRoot;
    public GameObject enterGemShopRoot;
    public GameObject freeUpBuilderRoot;
    public GameObject confirmUseDiamond;
    public GameObject recoverHeroHPRoot;
    public GameObject confirmMulUpgradeRoot;
    public GameObject confirmUseStar;
    public GameObject confirmUseRes;
    public GameObject cancelUpgradeRoot;

    public UILabelEx moreGemInfo;
    public UILabel moreGemNum;
    public UILabel freeUpGemNum;
    public UILabel confirmUseDiamondMsg;
    public UILabel confirmUseDiamondNum;
    public UISprite heroIcon;
    public UILabel recoverGemNum;
    public GameObject recoverGemBtn;
    public GameObject recoverItemBtn;
    public UILabel confirmResourceNum;
    public UILabel confirmUseStarMsg;
    public UILabel confirmUseStarNum;
    public UILabel confirmUseResMsg;
    public UILabel confirmUseResNum;
    public UILabel cancelUpgradeTitle;
    public UILabel cancelUpgradeContent;
    public GameObject resIronGold;
    public GameObject resIronFood;
    public GameObject resIronIron;
    public GameObject resIronDiamond;

    private Resource mResource;
    private CryptoIntVar mGemNum = 0;
    private CryptoIntVar mResourceNum = 0;
    private IConfirmUseDiamond mConfirmUseDiamondCallback;
    private IConfirmUseDiamond mConfirmUseStarCallback;
    private IConfirmUseDiamond mConfirmUseResCallback;
    private WOEObjectID mRecoverHeroID;

    public class ExchangeResConf
    {
        public int exchangeResByServer;
    }

    void CloseAll()
    {
        needMoreResRoot.SetActive(false);
        enterGemShopRoot.SetActive(false);
        freeUpBuilderRoot.SetActive(false);
        confirmUseDiamond.SetActive(false);
        recoverHeroHPRoot.SetActive(false);
        confirmMulUpgradeRoot.SetActive(false);
        confirmUseStar.SetActive(false);
        cancelUpgradeRoot.SetActive(false);
        confirmUseRes.SetActive(false);
    }

    public void NeedMoreRes(Resource type, CryptoIntVar resourceNum, CryptoIntVar gemNum)
    {
        Open(false);
        mResource = type;
        mGemNum = gemNum;
        mResourceNum = resourceNum;

        CloseAll();
        needMoreResRoot.SetActive(true);
        moreGemInfo.text = Conf.LangMappingKeys.GetString("WM_BUYMISS") + " " + resourceNum + CocUIUtility.ConvertResourceType(type);
        moreGemNum.text = gemNum.ToString();
    }

    public void FreeUpBuilder(int gemNum)
    {
        Open(true);

        CloseAll();
        freeUpBuilderRoot.SetActive(true);
        freeUpGemNum.text = gemNum.ToString();
    }

    public void EnterGemShop()
    {
        Open(true);

        CloseAll();
        enterGemShopRoot.SetActive(true);
    }

    public interface IConfirmUseDiamond
    {
        void Confirm();
        CryptoIntVar payDiamondCount { get; }
    }

    public void ConfirmUseDiamond(IConfirmUseDiamond callback)
    {
        ConfirmUseDiamond(callback, Conf.LangMappingKeys.WM_USEDIAMOND, false);
    }

    public void ConfirmUseDiamond(IConfirmUseDiamond callback, string msg, bool multiPurchase)
    {
        confirmUseDiamondMsg.text = msg;
        Open(!multiPurchase);

        if (TutRoot.sTutorialMode)
        {
            WOECamera.instance.buildSceneManager.ChangeResource(Resource.RESOURCE_Diamond, -(int)callback.payDiamondCount);
            callback.Confirm();
            gameObject.SetActive(false);
        }
        else
        {
            CloseAll();
            confirmUseDiamond.SetActive(true);
            confirmUseDiamondNum.text = callback.payDiamondCount.ToString();
            mConfirmUseDiamondCallback = callback;
        }
    }

    public void ConfirmUseResource(IConfirmUseDiamond callback, string msg, bool multiPurchase, Resource type)
    {
        confirmUseDiamondMsg.text = msg;
        Open(!multiPurchase);

        if (TutRoot.sTutorialMode)
        {
            WOECamera.instance.buildSceneManager.ChangeResource(type, -(int)callback.payDiamondCount);
            callback.Confirm();
            gameObject.SetActive(false);
        }
        else
        {
            CloseAll();
            confirmUseDiamond.SetActive(true);
            confirmUseDiamondNum.text = callback.payDiamondCount.ToString();
            mConfirmUseDiamondCallback = callback;
        }
    }

    public void RecoverHeroHP(WOEObjectID objectID, int gemNum, int itemNum)
    {
        Open(false);

        CloseAll();
        recoverHeroHPRoot.SetActive(true);
        mRecoverHeroID = objectID;
        recoverGemNum.text = gemNum.ToString();
        heroIcon.spriteName = objectID.ToString().Replace("HID_", string.Empty);
        int vipNumber = PlayerManager.instance.Player.vip.GetNumber(VipAssets.PrivilegeType.Alchemy);

        if (vipNumber + itemNum > 0)
        {
            recoverGemBtn.SetActive(true);
            recoverItemBtn.SetActive(true);
            recoverGemBtn.transform.localPosition = new Vector3(-90, -66);
        }
        else
        {
            recoverGemBtn.SetActive(true);
            recoverItemBtn.SetActive(false);
            recoverGemBtn.transform.localPosition = new Vector3(0, -66);
        }
    }

    public void ConfirmMultiUpgrade(int resNum)
    {
        Open(false);

        CloseAll();
        confirmMulUpgradeRoot.SetActive(true);
        confirmResourceNum.text = resNum.ToString();
    }

    public void ConfirmUseStar(IConfirmUseDiamond callback, string msg)
    {
        confirmUseStarMsg.text = msg;
        Open(false);

        CloseAll();
        confirmUseStar.SetActive(true);
        confirmUseRes.SetActive(false);
        confirmUseStarNum.text = callback.payDiamondCount.ToString();
        mConfirmUseStarCallback = callback;
    }
    
    public void ConfirmUseRes(IConfirmUseDiamond callback, string msg, Resource res)
    {
        confirmUseResMsg.text = msg;
        Open(false);

        CloseAll();
        confirmUseStar.SetActive(false);
        confirmUseRes.SetActive(true);
        resIronGold.SetActive(false);
        resIronFood.SetActive(false);
        resIronIron.SetActive(false);
        resIronDiamond.SetActive(false);

        if (res == Resource.RESOURCE_Gold)
        {
            resIronGold.SetActive(true);
        }
        else if (res == Resource.RESOURCE_Food)
        {
            resIronFood.SetActive(true);
        }
        else if (res == Resource.RESOURCE_Iron)
        {
            resIronIron.SetActive(true);
        }
        else if (res == Resource.RESOURCE_Diamond)
        {
            resIronDiamond.SetActive(true);
        }

        confirmUseResNum.text = callback.payDiamondCount.ToString();
        mConfirmUseResCallback = callback;
    }

    public void CancelUpgrade(int level)
    {
        Open(true);

        CloseAll();
        cancelUpgradeRoot.SetActive(true);

        if (level == 0)
        {
            cancelUpgradeTitle.text = Conf.LangMappingKeys.MSG_CANCELBUILDTITLE;
            cancelUpgradeContent.text = Conf.LangMappingKeys.MSG_CANCELBUILD;
        }
        else
        {
            cancelUpgradeTitle.text = Conf.LangMappingKeys.MSG_CANCELUPGRADETITLE;
            cancelUpgradeContent.text = Conf.LangMappingKeys.MSG_CANCELUPGRADE;
        }
    }

    void GemExchangeResource()
    {
        var cfg = BaseConf<GameplayConfManager>.Instance.GetConfig<ExchangeResConf>();

        if (cfg.exchangeResByServer > 0)
        {
            SnsGameManager.instance.SendExchangeResEvent(mResource, (int)mResourceNum, OnExchangeResRecevied);
        }
        else
        {
            if (WOECamera.instance.activeSceneManager.gemExchangeResDelegate != null)
            {
                WOECamera.instance.activeSceneManager.gemExchangeResDelegate(mResource, mGemNum, mResourceNum);
                WOECamera.instance.activeSceneManager.gemExchangeResDelegate = null;
            }
        }
    }

    void FreeUp()
    {
        OnClickClose();
        WOECamera.instance.buildSceneManager.FreeUpBuilder();
    }

    void EnterShop()
    {
        WOECamera.instance.buildSceneManager.CancelBuild();

        OnClickClose();

        if (WoeLuaProxy.Instance.HasLuaInAppStore > 0)
        {
            WoeLuaProxy.Instance.OpenLuaInAppStore();
        }
        else
        {
            CocGameManager.instance.buildUI.SendMessage("OnClickBuild");
            CocGameManager.instance.buildUI.shopUI.OnTreasureClick();
        }
    }

    void UseDiamond()
    {
        OnClickClose();

        if (mConfirmUseDiamondCallback == null)
        {
            return;
        }

        if (WOECamera.instance.buildSceneManager.HasEnoughResource(Resource.RESOURCE_Diamond, (int)mConfirmUseDiamondCallback.payDiamondCount))
        {
            object[] attributes = mConfirmUseDiamondCallback.GetType().GetCustomAttributes(false);

            if (attributes.Length > 0 && attributes[0] is PayByServerInterfaceAttribute)
            {
                //NOT Handle Gem in Client
            }
            else
            {
                WOECamera.instance.buildSceneManager.ChangeResource(Resource.RESOURCE_Diamond, -(int)mConfirmUseDiamondCallback.payDiamondCount);
            }

            mConfirmUseDiamondCallback.Confirm();
            mConfirmUseDiamondCallback = null;
        }
    }

    void UseStar()
    {
        OnClickClose();

        if (mConfirmUseStarCallback == null)
        {
            return;
        }

        mConfirmUseStarCallback.Confirm();
        mConfirmUseStarCallback = null;
    }
    
    void UseRes()
    {
        OnClickClose();

        if (mConfirmUseResCallback == null)
        {
            return;
        }

        {
            mConfirmUseResCallback.Confirm();
            mConfirmUseResCallback = null;
        }
    }

    void RecoverHP()
    {
        OnClickClose();
        WOECamera.instance.buildSceneManager.RecoverHeroHP(mRecoverHeroID);
    }

    void RecoverHPByItem()
    {
        OnClickClose();
        WOECamera.instance.buildSceneManager.RecoverHeroHPByItem(mRecoverHeroID);
    }

    void RecoverHPByVipItem()
    {
        OnClickClose();
        WOECamera.instance.buildSceneManager.RecoverHeroHPByVipItem(mRecoverHeroID);
    }

    void MultiUpgrade()
    {
        OnClickClose();
        WOECamera.instance.buildSceneManager.Upgrade();
    }

    void Canceled()
    {
        OnClickClose();
        WOECamera.instance.buildSceneManager.CancelUpgrade();
    }

    public void OnClickClose()
    {
        Close(false);
    }

    void OnExchangeResRecevied(NSSnsEvent evt)
    {
        WOECamera.instance.buildSceneManager.OnServerGemExchangeResReceived(evt);
    }
}
