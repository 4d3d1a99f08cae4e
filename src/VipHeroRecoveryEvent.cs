/*
 * Requests a VIP hero recovery and applies the reply. setData sends the hero id plus the guid of
 * the first recovery item found. getData parses RecvData, notifies the shrine, and refreshes item
 * and alchemy counts.
 */
using SgJson;
using UnityEngine;

public class VipHeroRecoveryEvent : NSSnsEvent
{
	public class VipHeroRecoveryData
	{
		[ServerName("code")]
		public int code = -7;
		[ServerName("hero_id")]
		public int hero_id;
		[ServerName("privilege")]
		public PrivilegeData privilege;

		public Inv.Item item ;
	}

	private string api_name = "vip.heroRecovery";

	public VipHeroRecoveryEvent()
	{

	}

	public override void encode()
	{
		base.encode ();
	}



	public override void decode()
	{
		
		base.decode ();

	}

	//提供外部接口來操作參數設置
	public void setData(int heroId)
	{
		this.addJsonData ("api_name", api_name);
		this.addJsonData ("hero_id", heroId);

		HeroRecoverConf conf = Conf.GameplayConfManager.Instance.GetConfig<HeroRecoverConf>();
		Inv.Item item =  ItemDataManager.Instance.GetFirstItemByCode(conf.hero_recovery_code);
		// item_guid is omitted when no recovery item is held.
		if (item != null)
		{
			this.addJsonData("item_guid",item.item_guid);
		}
	}

	//提供外部接口來返回事件的信息 
	public void getData()
	{
		VipHeroRecoveryData serverRecv = null;
		serverRecv = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<VipHeroRecoveryData>(RecvData);

		// Any nonzero code returns here and leaves local state untouched.
		if (serverRecv.code != 0)
			return;

		if (serverRecv.code == 0 )
		{
			// The shrine gets the message only if the build scene has one.
			if (WOECamera.instance.buildSceneManager.shrine)
				WOECamera.instance.buildSceneManager.shrine.SendMessage("CompleteRecoverHero", (WOEObjectID)serverRecv.hero_id);
		}

		if (serverRecv.item != null)
		{
			ItemDataManager.Instance.setRecvItem(serverRecv.item);
		}
		PlayerManager.instance.Player.vip.SetNumber(VipAssets.PrivilegeType.Alchemy,serverRecv.privilege.number);
		CocGameManager.instance.heroUI.RefreshVipAlchemyNum();
	}



}
