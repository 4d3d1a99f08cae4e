/*
 * A test screen for item handling, driven by a small state machine in Update. The first frame
 * loads the debug bag. Later frames create one config cell per frame from mItems, then reposition
 * the grid. Clicking a cell selects it under a highlight sprite, and double-clicking adds its
 * config to the bag. Button handlers queue login, drop, buy-bag and clear events on the SNS proxy.
 * snsReceived captures the player uid from the login reply, which onGetItems later passes on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Conf;

public class UIItemFactoryTest : MonoBehaviour
{
    public UIConfigCellRef prefabCfCellRef;
    public GameObject rootConfigGrids;
    public GameObject rootTestItem;

    

    /// <summary>
    /// Update states: Idle runs once, Creating repeats until mItems is null or empty, and Ready
    /// does nothing further.
    /// </summary>
    enum F_SK{
        Idle,
        Creating,
        Ready,
    }

    

    public UISprite sprSelectBox;
    public bool isAddHero = false;

    public UIPopupList popupList;
    public UILabel txtLbl;


    private UIConfigCellRef mSelectedRef = null;
    public UIEventListener btnEnhancement;



    private string item_code;

    private F_SK mStatus = F_SK.Idle;
    private List<ItemConfig> mItems = null;

    private BagItemData mBagItemData = null;
    private int mCurSelectedHero = 0;
    /// <summary>
    /// Stays null until a DTLoginEvent reaches snsReceived.
    /// </summary>
    private string mPlayerUID = null;
    void Awake()
    {
        UISingletonManager _instance = UISingletonManager.Instance;
    }
    // Use this for initialization
    void Start()
    {

        txtLbl.transform.parent.gameObject.SetActive(true);


        txtLbl.text = "test_operator";

        ItemDataTester.checkProfile();


        this.loadAllConfigs();
        this.updateSelectedUI();


        mStatus = F_SK.Idle;
        this.btnEnhancement.onClick = this.onEnterEnhancement;


        NSSnsProxy.SnsReceived snsListener = new NSSnsProxy.SnsReceived(this.snsReceived);
        // Registered here and removed again in OnDestroy.
        NSSnsProxy.Instance.addListener(snsListener, false);

        // The popup must hold at least one entry, or this index throws.
        this.item_code = this.popupList.items[0];
        this.popupList.onSelectionChange =  this.onPopupList;



        CryptoFloatDefined f = 10.0f;
        int k = 12;
        k += (int)(float)f;
        
    }

    void OnDestroy()
    {
        if (NSSnsProxy.IsCreated)
        {
            NSSnsProxy.Instance.removeListener(this);
        }
    }
    // Update is called once per frame
    void Update()
    {

        switch (mStatus)
        {
            case F_SK.Idle:

                // Runs on the first frame, before the isAddHero check below, so that check finds a
                // bag from this frame on.
                this.initData();
                mStatus = F_SK.Creating;

                break;
            case F_SK.Creating:
                if (null != mItems && mItems.Count > 0)
                {
                    // One cell per frame: three configs take three frames, and a fourth frame
                    // repositions the grid.
                    this.createConfigCellRef(mItems[0]);
                    mItems.RemoveAt(0);
                }
                else
                {
                    UIGrid grid = this.rootConfigGrids.GetComponent<UIGrid>();
                    grid.Reposition();

                    mStatus = F_SK.Ready;
                }

                break;
            case F_SK.Ready:
                break;

            default:
                break;



        }

        // A one-shot flag: each time it is set, one new HeroData is appended and the flag is
        // reset.
        if (this.isAddHero)
        {
            this.isAddHero = false;

            HeroData hd = null;
            hd = new HeroData();
            mBagItemData.heros.Add(hd);


            Debug.Log("Hero number = " + mBagItemData.heros.Count);
        }

        
    }

    void loadAllConfigs()
    {
    }

    void initData()
    {
        this.mBagItemData = ItemDataTester.debugBagItemData();
    }

    void createConfigCellRef(ItemConfig itCf)
    {
        UIConfigCellRef cfCellRef = null;
        cfCellRef = UIConfigCellRef.Instantiate(this.prefabCfCellRef) as UIConfigCellRef;
        cfCellRef.transform.parent = this.rootConfigGrids.transform;        
        cfCellRef.itemCf = itCf;
        cfCellRef.evtOnCellClick = this.onCellClick;
        cfCellRef.evtOnDoubleClick = this.onCellDoubleClick;
        cfCellRef.refreshUI();
        // Local position and scale are reset after reparenting, so the grid lays out each cell
        // from a neutral transform.
        cfCellRef.transform.localPosition = Vector3.zero;
        cfCellRef.transform.localScale = Vector3.one;

    }

    void onCellClick(UIConfigCellRef cellRef)
    {
        // Clicking the already selected cell deselects it.
        if (cellRef == this.mSelectedRef)
        {
            this.mSelectedRef = null;
        }
        else
        {
            this.mSelectedRef = cellRef;
            this.sprSelectBox.cachedTransform.localPosition = cellRef.transform.localPosition;
        }

        this.updateSelectedUI();
    }

    void onCellDoubleClick(UIConfigCellRef cellRef)
    {
        // Adds straight to the bag without touching the selection.
        UIHerosAndBags.sInstance.addItemToBag(cellRef.itemCf);
    }

    // General Methods

    void updateSelectedUI()
    {
        if (null == this.mSelectedRef)
        {
            this.sprSelectBox.gameObject.SetActive(false);
        }
        else
        {
            this.sprSelectBox.gameObject.SetActive(true);
            this.sprSelectBox.cachedTransform.localPosition = this.mSelectedRef.transform.localPosition;
        }


    }
    void generateItem()
    {
        Inv.Item slot = null;
        // With no selection, nothing is added.
        if (null == this.mSelectedRef)
        {
            return;
        }

        UIHerosAndBags.sInstance.addItemToBag(this.mSelectedRef.itemCf);

        // A consumable stays selected, while any other item clears the selection.
        if (this.mSelectedRef.itemCf is ConsumableConf)
        {

        }
        else
        {

            this.mSelectedRef = null;
        }

        this.updateSelectedUI();
    }

    void useItem(UIItemRef uiRef)
    {
        if (null == uiRef)
        {
            return;
        }
        // A stack of 3 drops to 2, and a stack of 1 removes the item from the bag.
        if ((int)uiRef.itRef.stack > 1)
        {
            uiRef.itRef.stack--;
        }
        else
        {
            this.mBagItemData.removeItem(uiRef.itRef);
        }



    }

    void clear()
    {

        if (null != this.mBagItemData)
        {
            this.mBagItemData.Clear();
        }

        // Saves even when no bag is loaded.
        this.save();
    }
    void onBagClear()
    {

        // Clears the bag returned by debugBagItemData rather than mBagItemData, then reloads the
        // bag UI and saves.
        BagItemData bag = ItemDataTester.debugBagItemData();
        bag.Clear();
        
        UIHerosAndBags.sInstance.reload();

        this.onBagSave();

    }

    void onBagSave()
    {
        Debug.Log("=============onBagSave=============");
        ItemDataTester.saveData();
    }

    void save()
    {
        ItemDataTester.saveData();
    }



    //=========英雄===============================
    void onPreHero()
    {
        // Wraps around: with 3 heroes, index 0 becomes 2. With an empty list the index ends at -1.
        mCurSelectedHero--;
        if (mCurSelectedHero < 0)
        {
            mCurSelectedHero = mBagItemData.heros.Count - 1;
        }

    }

    void onNextHero()
    {
        mCurSelectedHero++;
        // With 3 heroes, index 2 moves to 3, which wraps back to 0.
        if (mCurSelectedHero >= mBagItemData.heros.Count)
        {
            mCurSelectedHero = 0;
        }
    }

    void onEnterEnhancement(GameObject go)
    {
        Application.LoadLevel("ForgeEditor");
    }


    void onLogin(GameObject go)
    {

        DTLoginEvent ev = new DTLoginEvent();

        // Sends the device identifier and the site id along with the number 3.
        ev.setData(SystemInfo.deviceUniqueIdentifier, ServerConfig.IntSiteID, 3);
        NSSnsProxy.Instance.addToSendQueue(ev);
    }

    void onGetItems(GameObject go)
    {

        // Uses mPlayerUID, which is still null if no login reply has arrived.
        ItemDataManager.Instance.getItemsFromServerByUID(this.mPlayerUID, this.onLoadItemComplete);


    }

    void onPopupList(string code)
    {
        this.item_code = code;
        
    }

    void onDropItems(GameObject go)
    {

        InvDropItemsEvent ev = null;
        ev = new InvDropItemsEvent();
        // Uses the code last picked in the popup, which is the first entry until a selection is
        // made.
        ev.setItemCode(this.item_code);
		NSSnsProxy.Instance.addToSendQueue(ev);	

    }

    void onBuyBag(GameObject go)
    {

        InvBuyBagEvent ev = null;
        ev = new InvBuyBagEvent();
        NSSnsProxy.Instance.addToSendQueue(ev);

    }

    

    void onClearItems(GameObject go)
    {

        InvClearItemsEvent ev = null;
        ev = new InvClearItemsEvent();
        NSSnsProxy.Instance.addToSendQueue(ev);
    }

    void onMoveItems(GameObject go)
    {
        if (null != UIHerosAndBags.sInstance)
        {
            UIHerosAndBags.sInstance.uploadMovedItems();
        }
    }

    //=======================================
    /*================回调部分===============*/
    void onLoadItemComplete(int val)
    {
        if (null != UIHerosAndBags.sInstance)
        {
            UIHerosAndBags.sInstance.reload();
        }
    }
	
	//to:监听数据
	public bool snsReceived (object evt)
	{
		
		if(evt is DTLoginEvent)	//获取用户uid
		{
			
			Hashtable receiveHashtable = (evt as DTLoginEvent).Data;
			// The as cast leaves the uid null when the "uid" entry is missing or not a string.
			this.mPlayerUID = receiveHashtable["uid"] as string;
			Debug.Log("uid==>"+this.mPlayerUID);
		}
		// Returns true for every event, login or not.
		return true;	
	}
}
