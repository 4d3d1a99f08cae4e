/*
 * Builds the small operate buttons that appear on a selected building. BOAccelerate shows either
 * the gem price or the remaining time of a building's acceleration. It sends purchases through a
 * gem-confirmation prompt, using a barracks-specific confirm object for Barracks and a general one
 * for every other building. When the purchase reply succeeds it re-reads the building's AccData
 * and redraws. Update keeps a one-second countdown and redraws once the end time passes. The other
 * classes open a panel or send a cancel request from their OnClick and name their operation
 * through type.
 */
using UnityEngine;
using Conf;

/// <summary>
/// OperateState: Accelerate
/// </summary>
public class BOAccelerate : BuildingOperate
{
	#region ui components
	public UILabel lblAccGem;
	public UILabel lblInfo;
	public UILabel lblTime;
	#endregion

	private const float OneSecond = 1f;
	/// <summary>
	/// Collects frame time so the time label is rewritten about once a second rather than every
	/// frame; the overshoot carries over, so 1.02 s leaves 0.02 s toward the next tick.
	/// </summary>
	private float mElapseTime = 0;

	/// <summary>
	/// Null means no acceleration is running; RefreshUI then shows the price and allows clicks.
	/// </summary>
	private Conf.AccelerateData mData;

    /// <summary>
    /// Gates OnClick: RefreshUI sets it true only when no acceleration is running, and a purchase
    /// reply sets it false.
    /// </summary>
    private bool isAvailable = false;

	[CustomAttributes.PayByServerInterface]
	private class CCAccelerate : GemPromptBox.IConfirmUseDiamond
	{
		WOEBuilding mBuilding;
		System.Action<int> evtConfirmCall;

		CryptoIntVar mGemCost = 0;
		public CCAccelerate(WOEBuilding building, int cost, System.Action<int> callBack)
		{
			mBuilding = building;
			evtConfirmCall = callBack;

			mGemCost = cost;
		}
		public void Confirm()
		{
			ProductiveManager.Instance.PurchaseAccelerateTime(mBuilding
				, mBuilding.AccType, mBuilding.level, evtConfirmCall);
		}

		public CryptoIntVar payDiamondCount { get { return mGemCost; } }
	}

    [CustomAttributes.PayByServerInterface]
    private class CCTrainAccelerate : GemPromptBox.IConfirmUseDiamond
    {
        WOEBuilding mBuilding;
        System.Action<int> evtConfirmCall;

        CryptoIntVar mGemCost = 0;
        public CCTrainAccelerate(WOEBuilding building, int cost, System.Action<int> callBack)
        {
            mBuilding = building;
            evtConfirmCall = callBack;

            mGemCost = cost;
        }
        public void Confirm()
        {
			IntegratedTrainingManager.Instance.PurchaseTrainAccelerateTime(mBuilding.AccType, evtConfirmCall);
        }

        public CryptoIntVar payDiamondCount { get { return mGemCost; } }
    }

	protected void Update()
	{
		// With no data, or when the building cannot accelerate, RefreshUI runs every frame and the
		// countdown is skipped.
		if (!mBuilding.CanAccelerate || mData == null) {
			RefreshUI();
			return;
		}

		mElapseTime += Time.deltaTime;
		int sec = 0;
		if (mElapseTime >= OneSecond) {
			mElapseTime -= OneSecond;

			// Remaining seconds are endTime minus server time; for example, endTime 1000 with
			// server time 940 shows 60 seconds formatted.
			sec = mData.endTime - (int)DalteRen.instance.GetServerTime();
			lblTime.text = WOEUtility.ConvertToString(sec);
		}
		
        // Once the end time has passed, every frame calls RefreshUI, which switches back to the
        // price and enables clicks again.
        if (mData.endTime < (int)DalteRen.instance.GetServerTime()) {
            RefreshUI();
        }
	}

	public override void Init(WOEBuilding building)
	{
		base.Init(building);

		// This snapshot is replaced again only by a successful purchase in OnPurchaseFinished.
		mData = mBuilding.AccData;
	}

	protected override void OnClick()
	{
		string d2 = string.Empty;
		string num1 = string.Empty;

		if (!isAvailable) {
			return;
		}

		// The duration text comes from the acceleration config's time, and the price from the cost
		// config for the building's type and level; the localized message takes the cost as {0}
		// and the duration as {1}.
		Conf.AccelerateConf conf = BaseConf<ProductiveConfManager>.Instance.GetAccCfg(mBuilding.AccType);
		Conf.CostConf cost = BaseConf<ProductiveConfManager>.Instance.GetAccCostConfig(mBuilding.AccType, mBuilding.level);
		num1 = WOEUtility.ConvertToString((int)conf.time);
        //加速按钮  建筑  训练建筑加速
		if (mBuilding is Barracks) {
			d2 = string.Format(LangMappingKeys.WM_AccBarracks, cost.num, num1);
		} else {
			d2 = string.Format(LangMappingKeys.WM_AccCollector, cost.num, num1);
		}


		// The gem count is compared with the price first; a player short of gems is sent to the
		// gem shop instead of the prompt.
		if (PlayerManager.instance.Player.GetGem() >= (int)cost.num) {
			if (mBuilding is Barracks) {
				CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CCTrainAccelerate(mBuilding, (int)cost.num, OnPurchaseFinished), d2, false);
			} else {
				CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CCAccelerate(mBuilding, (int)cost.num, new System.Action<int>(OnPurchaseFinished)), d2, false);
			}
		} else {
			CocGameManager.instance.gemPrompUI.EnterGemShop();
		}
	}

	private void RefreshUI()
    {
		int sec = 0;
		// There are three states: no data and expired data both show the price and enable the
		// button, and a running acceleration shows the countdown and disables it.
		if (mData == null)
		{
			Conf.CostConf cost = BaseConf<ProductiveConfManager>.Instance.GetAccCostConfig(mBuilding.AccType, mBuilding.level);
			
			lblTime.text = string.Empty;
			lblAccGem.text = string.Empty + cost.num;
			lblInfo.text = LangMappingKeys.ITT_Accelerate;

            isAvailable = true;
		}
		else if (mData.endTime <= DalteRen.instance.GetServerTime())
		{
			Conf.CostConf cost = BaseConf<ProductiveConfManager>.Instance.GetAccCostConfig(mBuilding.AccType, mBuilding.level);	
				
			lblTime.text = string.Empty;
			lblAccGem.text = string.Empty + cost.num;
			lblInfo.text = LangMappingKeys.ITT_Accelerate;

            isAvailable = true;
		}
		else{
			sec = mData.endTime - (int)DalteRen.instance.GetServerTime();
			lblAccGem.text = string.Empty;
			lblTime.text = WOEUtility.ConvertToString(sec);
			lblInfo.text = LangMappingKeys.ITT_Accelerating;
            
            isAvailable = false;
		}
    }

	protected override void OnOperateFlyEnd()
    {
        base.OnOperateFlyEnd();

		RefreshUI();
    }

    private void OnPurchaseFinished(int code)
    {
        // This is cleared before the code is checked, so even a failed purchase leaves the button
        // unusable until a later RefreshUI enables it.
        isAvailable = false;
        if (code != 0) { return; }

		// While the button object is inactive, the new AccData is not read here.
		if (!gameObject.activeSelf)
			return;

        mData = mBuilding.AccData;
		RefreshUI();
    }

    public override string type
    {
        get { return "OPERATE_Accelerate"; }
    }
}

public class BOBlessing:BuildingOperate
{
    public UISprite BgSprite;

	public override void Init(WOEBuilding building)
	{
		base.Init(building);
		System.Collections.Generic.List<BlessingItemData> datas = BlessingItemManager.Instance.GetItemDatas(mBuilding.BuildingData.objectID.ToString(), 
		BlessingItemManager.ItemPlace.InBuilding, true);
		if(datas.Count>0)
		{
			BgSprite.spriteName = "btnLmOp";
		}
		else
		{
			BgSprite.spriteName = "btnLmOp";
		}
	}

	protected override void OnClick()
	{
		// The horoscope panel is initialised in building mode only if the created UI really is a
		// HoroscopeUIRoot.
		HoroscopeUIRoot pHoroUI = NewUIManager.Instance.CreateNewUI(NewUIManager.NewUIType.TypeHoroscope) as HoroscopeUIRoot;
		if(pHoroUI != null)
		{
			pHoroUI.init(HoroscopeUIRoot.ModelType.Building,mBuilding);
		}
	}

	public override string type
	{
		get { return "OPERATE_BLESSING"; }
	}
}

/// <summary>
/// OperateState: Buy Hero
/// </summary>
public class BOBuyHero : BuildingOperate
{
	protected override void OnClick()
	{
		ShopUI shopUI = null;
		shopUI = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
		shopUI.Init();
		shopUI.OnHeroAndEquipmentClick();
	}

	public override string type
	{
		get { return "OPERATE_BuyHero"; }
	}
}

/// <summary>
/// OperateState: Call
/// </summary>
public class BOCall : BuildingOperate
{
	protected override void OnClick()
	{
		HeroUI ret = CocGameManager.instance.heroUI;
		ret.Init(mBuilding);
	}

	public override string type
	{
		get { return "OPERATE_Call"; }
	}
}

/// <summary>
/// OperateState: Cancel
/// </summary>
public class BOCancel : BuildingOperate
{
	protected override void OnClick()
	{
		// Passes the building's level to the gem prompt's cancel flow.
		CocGameManager.instance.gemPrompUI.CancelUpgrade(mBuilding.level);
	}

	public override string type
	{
		get { return "OPERATE_Cancel"; }
	}
}

/// <summary>
/// OperateState: Cancel Defence
/// </summary>
public class BOCancelDefence : BuildingOperate
{
	protected override void OnClick()
	{
		// Does something only when the building is a RallyPoint and the active scene has a shrine;
		// it then cancels defence for the rally point's hero.
		RallyPoint rallyPoint = mBuilding as RallyPoint;
		Shrine shrine = WOECamera.instance.activeSceneManager.shrine;
		if (rallyPoint != null && shrine != null) {
			shrine.CancelDefence(rallyPoint.heroID);
		}
	}

	public override string type
	{
		get { return "OPERATE_CancelDefence"; }
	}
}
