/// <summary>
/// OperateState: Accelerate
/// </summary>
using UnityEngine;
using System.Text;

/// <summary>
/// Lists one stack of acceleration items for a selected building; Init must run first, because
/// clicks and the server reply use the building, item code and count stored there.
/// </summary>
public class BOAccItem : MonoBehaviour
{
    public UISprite sprQuality;
    public UISprite sprIcon;
    public UILabel txtNum;
    public UILabel icontext;

    private WOEBuilding mSelBld;
	private int mNumber;

	/// <summary>
	/// Stays set while a use request awaits its reply, so repeated clicks don't queue more
	/// requests; Init and a typed reply clear it.
	/// </summary>
	private bool mInProgressing = false;
    private string mItemCode = string.Empty;

	public void Init(WOEBuilding bld, string code, int number)
	{
		mInProgressing = false;
        mSelBld = bld;
		mItemCode = code;
		mNumber = number;

        RefreshUI();
	}

	protected void OnClick()
	{
		if (mInProgressing) return;
		
		// Uses the first inventory item with this code; if none exists, nothing is sent and the
		// busy flag stays clear.
		Inv.Item data = ItemDataManager.Instance.GetFirstItemByCode(mItemCode);

		if (data == null) { return; }

		mInProgressing = true;
		
		SnsGameManager.instance.BindAllSendData();
		var evt = new UseAccItemEvent();
		// Sends the item's guid and the building's uniqueID, which is matched against build_list
		// in the reply.
		evt.SetData(data.item_guid, mSelBld.BuildingData.uniqueID);
		evt.SetSnsDlg(OnUseAccItemReceived);
		NSSnsProxy.Instance.addToSendQueue(evt);
	}

	private void OnUseAccItemReceived(NSSnsEvent evt)
	{
		if (!(evt is UseAccItemEvent)) { return;	}

		mInProgressing = false;
		
		var useAccEvt = evt as UseAccItemEvent;
		UseAccItemEvent.ServerData ret = useAccEvt.Data;
		// A nonzero code stops here, after the busy flag is cleared, leaving the count and
		// inventory untouched.
		if (ret.code != 0) { return; }
		
		// Only the entry whose uniqueID equals the selected building's updates its end time,
		// upgrade bar and effect.
		foreach (var idx in ret.build_list) {
			if (idx.uniqueID == mSelBld.BuildingData.uniqueID) {
				mSelBld.BuildingData.updateEndTime = idx.updateEndTime;
				mSelBld.RefreshUpgradeBar();
				mSelBld.PlayFastBuildCfx();
			}
		}

		//change inventory
		if (ret.item != null)
		{
			ItemDataManager.Instance.setRecvItem(ret.item);
		}

		// Drops by one per successful reply, whether or not the building was in build_list; at
		// zero the entry hides and the parent grid lays itself out again.
		mNumber--;

		if (mNumber > 0)	{
			RefreshUI();
		}
		else	{
			gameObject.SetActive(false);
			Reposition();
		}
    }

	public void RefreshUI()
    {
		
        ItemConfig itemConfig =	
			 ItemDataManager.Instance.getItemConfigByCode(mItemCode);
		if (itemConfig == null) return;

        // The sprite name is "ITEM_" plus the quality value, so quality 3 gives "ITEM_3".
        sprQuality.spriteName = "ITEM_" + itemConfig.quality;
        sprQuality.MakePixelPerfect();
        sprIcon.spriteName = itemConfig.sprite;
        sprIcon.MakePixelPerfect();
        txtNum.text = "x" + mNumber;

		// Only BuildAccTimeConf items carry a caption key; all other items get an empty caption,
		// so an earlier caption can't linger.
		Conf.BuildAccTimeConf buildAccConf = itemConfig as Conf.BuildAccTimeConf;
		if (buildAccConf != null)
		{
			icontext.text = Conf.LangMappingKeys.GetString(buildAccConf.icontext);
		}
		else
		{
			icontext.text = string.Empty;
		}
    }

    void Reposition()
    {
        // Only a UICenterGrid on the direct parent is repositioned; without one nothing happens.
        UICenterGrid centerGrid = transform.parent.GetComponent<UICenterGrid>();
        if (null != centerGrid)
        {
            centerGrid.Reposition();
        }

    }

    public class UseAccItemEvent : NSSnsEvent {
		private const string api_name = "build.accConstruction";

		public UseAccItemEvent() {
		}

		public void SetData(string item_guid, int tgt) {
			addJsonData("item_guid", item_guid);
            addJsonData ("build_id", tgt);
		}

		public override void encode() {
			base.encode();
		}

		public override void decode() {
			base.decode();
		}

        public ServerData Data {
			get {
                // Each read deserializes RecvData into a new ServerData, so the reply handler
                // reads it once and keeps it.
                ServerData tmp_data = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<ServerData>(RecvData);
				return tmp_data;
			}
		}

        public class ServerData
        {
			public int code;
            public System.Collections.Generic.List<BuildingData> build_list;
            public Inv.Item item;
		}
	}
}
