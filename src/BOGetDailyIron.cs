/*
 * A daily iron button for a Smithy that is available while the VIP GetIron privilege count is
 * above zero. checkHasGot reads that count, and flushUI greys the button and switches its label.
 * OnClick refuses when the VIP iron amount would take the stock past the iron maximum; otherwise
 * it sends the request with callbackGetIron as the reply handler. The callback works out the iron
 * gained from the new total and then checks availability again.
 */
using UnityEngine;
using Conf;

public class BOGetDailyIron : BuildingOperate
{
    public delegate void CallbackGetIron(int totalIron);
    public CallbackGetIron callbackGetIronDelegate;

	public UILabelEx lbl;
	public UISprite bgSprite;

	private bool hasGot;
	
	public override void Init(WOEBuilding building)
	{
		base.Init(building);
		hasGot = true;
		bgSprite.grayScale = 1;
		checkHasGot();
        // The delegate is set after checkHasGot and before any tap can use it.
        callbackGetIronDelegate = callbackGetIron;
	}

    void checkHasGot()
    {
		int num = PlayerManager.instance.Player.vip.GetNumber(VipAssets.PrivilegeType.GetIron);
		if (num > 0)
		{
			hasGot = false;
		}
		else
		{
			hasGot = true;
		}
		flushUI();
    }
    
	private void flushUI()
	{
		if (hasGot)
		{
			bgSprite.grayScale = 1;
			lbl.text = Conf.LangMappingKeys.DAILY_Received;
		}
		else
		{
			bgSprite.grayScale = 0;
			lbl.text = Conf.LangMappingKeys.PM_RECEIVE;
		}
	}
	
	protected override void OnClick()
	{
		if (!hasGot)
		{
			{
                VipData vip = PlayerManager.instance.Player.vip;
                int vipLevel = BaseConf<VipConfManager>.Instance.GetVipLevel(vip.cost);
                int v =  BaseConf<VipConfManager>.Instance.GetIronNum(vipLevel);

                // Example: holding 800 iron with a VIP amount of 300 and a maximum of 1000 gives
                // 1100 > 1000, so a tip is shown and nothing is sent.
                if (PlayerManager.instance.Player.GetIron() + v
                    > PlayerManager.instance.Player.GetIronMax())
                {
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("SCM_BUILDMOREIRON"));
                    return;
                }

                SnsGameManager.instance.BindAllSendData();
                SnsGameManager.instance.GetDailyIronAward(callbackGetIronDelegate);
			}
		}
		else
		{
			DalteRen.instance.popupTips.PushTip(string.Format(Conf.LangMappingKeys.DAILY_Received));
		}
	}

    void callbackGetIron(int totalIron)
    {
        Smithy s = mBuilding as Smithy;
        if (null != s)
        {
            // The gain is the server's new total minus the iron held on the client; a total of
            // 1300 with 1000 held gives 300, which ChangeResource then adds.
            CryptoIntVar v = (CryptoIntVar)(totalIron - PlayerManager.instance.Player.GetIron());
			
			UnityEngine.Debug.Log("Get daily iron " + v);
            WOECamera.instance.buildSceneManager.ChangeResource(Resource.RESOURCE_Iron, v);
            s.Collect((int)v);
            
			StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.GetDailyIron, s.objectID.ToString(), Resource.RESOURCE_Iron, (int)v, null, true);
			
			Sns.InstructionManager.Instance.AddCollectInst(s.level, s.objectID, s.uID, Resource.RESOURCE_Iron, (int)v);
        }

        // Checks the privilege count again, even when the building is not a Smithy.
        checkHasGot();
    }

	public override string type
	{
		get
		{
			return "OPERATE_GetDailyIron";
		}
	}
	
}
