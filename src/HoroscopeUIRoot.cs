/*
 * Drives the blessing-bag screen: a grid of bag spaces, two equipment slots for the selected hero,
 * army unit or building, a 3D preview, and the compose and quality popups. init builds the select
 * list, then either requests the bag from the server or builds it from BlessingItemManager's
 * cache. Server replies arrive in snsReceived, which updates the manager and then the widgets. A
 * drag passes through shared state: onPressItem stores needMoveItem, onReleaseItem starts a short
 * delay, FixedUpdate routes to moveFromHero or moveFromBag, which send a request, and the matching
 * snsReceived branch moves widgets and ends in equipmentSuccess or equipmentFaild, both of which
 * clear needMoveItem. listSpaces is indexed by BlessingItemData.position, and Space_1 and Space_2
 * stand for equipped positions 0 and 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Conf;

public class HoroscopeUIRoot : NewBaseUI
{
	#region constant
	/// <summary>
	/// Number of FixedUpdate steps to wait after an item is released before its drop target is
	/// read.
	/// </summary>
	private const int ReleaseFrame = 2;
	#endregion

	#region public UI prefabs
	public HoroscopeItem HoroscopePrefab;
	public HoroscopeSpace SpacePrefab;
	public HoroscopeSelect SelectPrefab;
	public ArmyViewPrefab ArmyPrefab;
	public HoroscopeComposeSetting PopSettingPrefab;
	public PopBlessTip PopTipPrefab;
	public PopBlessComposeTip PopComposeTipPrefab;
	/// <summary>
	/// Equipment slots for the current select; Space_1 holds position 0 and Space_2 position 1 in
	/// all the equip, unequip and overClear logic.
	/// </summary>
	public BlessEquipmentSpace Space_1;
	public BlessEquipmentSpace Space_2;
	public EquipInfo info_1;
	public EquipInfo info_2;
	public PopBlessItemInfo PopHoroscopeInfo;
	#endregion

	#region public UI widgets
	public Transform SpacePanel;
	public Transform SpaceGird;
	public Transform SelectPanel;
	public Transform ViewPanel;
	public Transform PopPanel;
	public GameObject EditPanel;
	public GameObject ScreenMask;
	#endregion

	#region private variable
	/// <summary>
	/// Bag spaces created by initSpace so that element i has Index i; code looks spaces up directly
	/// with listSpaces[data.position].
	/// </summary>
	private List<HoroscopeSpace> listSpaces;
	private List<HoroscopeSelect> listSelects;
	/// <summary>
	/// Only items sitting in bag spaces; items in Space_1 or Space_2 are not listed here, so moves
	/// between bag and slots add or remove entries by guid.
	/// </summary>
	private List<HoroscopeItem> listItems;
	private List<HoroscopeItem> listEquipmentItems;
	private Transform modelTrans;
	/// <summary>
	/// The item being dragged or awaiting a server reply; set in onPressItem, read by FixedUpdate,
	/// the send methods and snsReceived, and reset to null by equipmentSuccess.
	/// </summary>
	private HoroscopeItem needMoveItem;
	private HoroscopeComposeSetting PopSetting;
	private PopBlessComposeTip popBlessComposeTip;
	private WOEObjectID currArmyID = WOEObjectID.ID_None;
	private ModelType currModelType;
	private WOEBuilding currBuilding;
	/// <summary>
	/// Bag capacity from the server's bag_size or from BlessingItemManager.MaxBag; initSpace
	/// creates this many spaces.
	/// </summary>
	private int maxSize;
	/// <summary>
	/// Index into listSelects of the entry shown in the view; every lookup of the current hero,
	/// unit or building goes through it.
	/// </summary>
	private int currSelectNumber;
	/// <summary>
	/// Quality limit for the compose and settings popups; stays 1 until the GetBlessMaxQualityEvent
	/// reply arrives.
	/// </summary>
	private int limitQuality;
	private int currReleaseFrame;
	/// <summary>
	/// True between a release and the FixedUpdate step that resolves it, with currReleaseFrame
	/// counting the steps.
	/// </summary>
	private bool isReleaseDelay;
	private ArmyIgnoreConf mIgnoreCnf;
	#endregion

	#region Use for Init
	/// <summary>
	/// init with type
	/// </summary>
	/// <param name="type"></param>
	public void init(ModelType type)
	{

        // Scene cameras are saved once in the shared static and restored by OnCloseClick.
        if (BlessingUI.sSceneCameras == null)
        {
            BlessingUI.sSceneCameras = CocUIUtility.SetSceneCameras();
        }

		// Registers snsReceived for server replies; OnDestroy and Close remove the listener.
		NSSnsProxy.SnsReceived _SnsReceived = new NSSnsProxy.SnsReceived(snsReceived);
		NSSnsProxy.Instance.addListener(_SnsReceived);
		Conf.BaseConf<Conf.CnfBlessingManager>.Instance.GetConfig();
		Conf.BaseConf<Conf.CnfBlessingCategoryManager>.Instance.GetConfig();
		PopHoroscopeInfo.gameObject.SetActive(false);
		currModelType = type;
		limitQuality = 1;
		// initSelect must run before sendGetBag, because the cached-bag path calls onClick on
		// listSelects[currSelectNumber]; currSelectNumber is reset to 0 in between, so the first
		// entry is the one chosen.
		initSelect();
		currSelectNumber = 0;
		sendGetBag();
		getMaxQuality();
		isReleaseDelay = false;
		EditPanel.SetActive(false);
	}

	void OnDestroy()
	{
		if (NSSnsProxy.IsCreated)
		{
			NSSnsProxy.Instance.removeListener(this);
		}
	}

	/// <summary>
	/// init with type and WOEBuilding
	/// </summary>
	/// <param name="type"></param>
	/// <param name="building"></param>
	public void init(ModelType type, WOEBuilding building)
	{
		// The building is stored before delegating because initSelect, run inside init, reads
		// currBuilding in Building mode.
		currBuilding = building;
		init(type);
	}

	/// <summary>
	/// init with type and WOEObjectID
	/// </summary>
	/// <param name="type"></param>
	/// <param name="id"></param>
	public void init(ModelType type, WOEObjectID id)
	{
		currArmyID = id;
		init(type);
	}
	#endregion

	#region snsReceived
	/// <summary>
	/// use for communivation
	/// </summary>
	/// <param name="evt"></param>
	/// <returns></returns>
	public bool snsReceived(object evt)
	{
		// Dispatches on the runtime event type; a branch acts only on code 0 except where a
		// failure needs a tip or the dragged item sent back. The method returns true in every
		// case.
		if (evt is GetBlessBagEvent)
		{
			GetBlessBagEvent tmpEvent = evt as GetBlessBagEvent;
			if (tmpEvent.Data.code == 0)
			{
				GetBlessBagEvent.BlessBagData tmpData = tmpEvent.Data;
				List<BlessingItemData> tmpPlayerBag = tmpEvent.Data.player_bag;
				// Replaces the manager's records for all four places from the reply, then builds
				// the screen in the same order as the cached path of sendGetBag.
				BlessingItemManager.Instance.UpdateItem(tmpData.player_bag, BlessingItemManager.ItemPlace.InBag, true);
				BlessingItemManager.Instance.UpdateItem(tmpData.equip, BlessingItemManager.ItemPlace.InHero, true);
				BlessingItemManager.Instance.UpdateItem(tmpData.army, BlessingItemManager.ItemPlace.InArmy, true);
				BlessingItemManager.Instance.UpdateItem(tmpData.build, BlessingItemManager.ItemPlace.InBuilding, true);
				BlessingItemManager.Instance.MaxBag = tmpData.bag_size;
				maxSize = tmpData.bag_size;
				listSelects[currSelectNumber].onClick();
				initSpace();
				initItem();
				refreshInfo();
			}
		}
		else if (evt is SendBlessEquipEvent)
		{
			SendBlessEquipEvent tmpEvent = evt as SendBlessEquipEvent;
			if (tmpEvent.Data.code == 0)
			{
				// overClear detaches the dragged item from where it was, either the bag list and
				// its bag space or an equipment slot, before its record is moved.
				overClear();
				BlessingItemManager.ItemPlace nextPlace = modeTypeToItemPlace(currModelType);
				BlessEquipmentSpace tmpSpace = null;
				HoroscopeItem tmpItem = null;
				BlessingItemData mData = null;
				// The record is removed under its old place and the server's equip_item is saved
				// under its new place; the widget then carries the new data, whose position picks
				// the slot below.
				mData = needMoveItem.Data;
				BlessingItemManager.Instance.RemoveItem(mData, (BlessingItemManager.ItemPlace)mData.place);
				mData = tmpEvent.Data.equip_item;
				BlessingItemManager.Instance.SaveItem(mData, (BlessingItemManager.ItemPlace)mData.place);
				needMoveItem.Data = mData;

				// Items taken off to make room come back in be_unequip_item. Each is matched by
				// guid to Space_1 or Space_2, and its widget moves to the bag space at the
				// returned position; any item already shown there is first dropped from listItems.
				// mData is reset per entry so that a guid matching neither slot is skipped.
				foreach (BlessingItemData b in tmpEvent.Data.be_unequip_item)
				{
					mData = null;
					if (Space_1.HasItem && string.Equals(Space_1.GetEquipmentItem.Data.item_guid, b.item_guid))
					{
						tmpItem = Space_1.GetEquipmentItem;
						mData = tmpItem.Data;
						tmpSpace = Space_1;
					}
					else if (Space_2.HasItem && string.Equals(Space_2.GetEquipmentItem.Data.item_guid, b.item_guid))
					{
						tmpItem = Space_2.GetEquipmentItem;
						mData = tmpItem.Data;
						tmpSpace = Space_2;
					}
					if (mData != null && string.Equals(mData.item_guid, b.item_guid))
					{
						BlessingItemManager.Instance.RemoveItem(mData, (BlessingItemManager.ItemPlace)mData.place);
						mData = b;
						BlessingItemManager.Instance.SaveItem(mData, (BlessingItemManager.ItemPlace)mData.place);
						if (listSpaces[mData.position].HasItem)
						{
							RemoveItemInBag(listSpaces[mData.position].GetEquipmentItem.Data.item_guid);
						}
						listSpaces[mData.position].RemoveHoroscopeItem();
						addNewItemInBag(listSpaces[mData.position], tmpItem, mData);
						listItems.Add(tmpItem);
						tmpSpace.RemoveHoroscopeItem();
					}
				}

				// The new record's position, 0 or 1, picks the slot the dragged item lands in.
				if (needMoveItem.Data.position == 0)
				{
					tmpSpace = Space_1;
				}
				else if (needMoveItem.Data.position == 1)
				{
					tmpSpace = Space_2;
				}

				// Makes sure the dragged item is out of listItems; the break right after Remove is
				// required, because continuing a foreach over a changed List throws
				// InvalidOperationException.
				foreach (HoroscopeItem t in listItems)
				{
					if (string.Equals(t.Data.item_guid, needMoveItem.Data.item_guid))
					{
						listItems.Remove(t);
						break;
					}
				}
				needMoveItem.SetMouseMoveOver(tmpSpace.transform);
				tmpSpace.AddHoroscopeItem(needMoveItem);
				equipmentSuccess();
			}
			else
			{
				equipmentFaild();
			}
		}
		else if (evt is SendBlessUnEquipEvent)
		{
			SendBlessUnEquipEvent tmpEvent = evt as SendBlessUnEquipEvent;
			if (tmpEvent.Data.code == 0)
			{
				BlessEquipmentSpace tmpSpace = null;
				HoroscopeItem tmpItem = null;
				bool tmpMove = false;
				// Each returned record is an item that left an equipment slot. Its widget is found
				// by guid in Space_1 or Space_2, its record moves from the equipped place to
				// InBag, and it is placed in the bag space whose Index equals the record's
				// position.
				if (tmpEvent.Data.be_unequip_item != null)
				{
					foreach (BlessingItemData item in tmpEvent.Data.be_unequip_item)
					{
						tmpItem = null;
						if (Space_1.HasItem && Space_1.GetEquipmentItem.Data.item_guid == item.item_guid)
						{
							tmpItem = Space_1.GetEquipmentItem;
							tmpSpace = Space_1;
						}
						else if (Space_2.HasItem && Space_2.GetEquipmentItem.Data.item_guid == item.item_guid)
						{
							tmpItem = Space_2.GetEquipmentItem;
							tmpSpace = Space_2;
						}
						if (tmpItem != null)
						{
							BlessingItemManager.ItemPlace nextPlace = modeTypeToItemPlace(currModelType);
							tmpMove = true;
							tmpSpace.RemoveHoroscopeItem();
							BlessingItemManager.Instance.RemoveItem(item, nextPlace);
							BlessingItemManager.Instance.SaveItem(item, BlessingItemManager.ItemPlace.InBag);
							tmpItem.Data = item;

							foreach (HoroscopeSpace h in listSpaces)
							{
								if (h.Index == item.position)
								{
									tmpItem.SetMouseMoveOver(h.transform);
									h.AddHoroscopeItem(tmpItem);
									break;
								}
							}

							listItems.Add(tmpItem);
						}
					}
				}
				equipmentSuccess();
			}
			else
			{
				equipmentFaild();
			}

		}
		else if (evt is SendBlessComposeEvent)
		{
			SendBlessComposeEvent tmpEvent = evt as SendBlessComposeEvent;
			if (tmpEvent.Data.code == 0)
			{
				// newData is the item that survives the compose; its guid shows which of the two
				// inputs it is.
				BlessingItemData newData = tmpEvent.Data.item;
				string equipGuid = needMoveItem.Data.item_guid;
				HoroscopeSpace tmpSpace = null;
				// The target is the first bag space flagged IsEquipment, the same space
				// moveFromBag found when it opened the compose popup.
				foreach (HoroscopeSpace space in listSpaces)
				{
					if (space.IsEquipment)
					{
						tmpSpace = space;
						break;
					}
				}

				// Both input records are removed before the result is saved, so a result that
				// shares a guid with an input is stored once with the new data.
				BlessingItemManager.Instance.RemoveItem(needMoveItem.Data, (BlessingItemManager.ItemPlace)needMoveItem.Data.place);
				BlessingItemManager.Instance.RemoveItem(tmpSpace.GetEquipmentItem.Data, (BlessingItemManager.ItemPlace)tmpSpace.GetEquipmentItem.Data.place);
				BlessingItemManager.Instance.SaveItem(newData, (BlessingItemManager.ItemPlace)newData.place);

				// If the target survived, it takes the new data and the dragged widget is
				// destroyed. If the dragged item survived, the target widget is dropped from
				// listItems and destroyed, the dragged item's old bag space is cleared (its Data
				// still holds the old position here), and it moves into the target space.
				if (string.Equals(newData.item_guid, tmpSpace.GetEquipmentItem.Data.item_guid))
				{
					tmpSpace.GetEquipmentItem.Data = newData;
					tmpSpace.GetEquipmentItem.SetNameVisible(false);
					overClear();
					Destroy(needMoveItem.gameObject);
				}
				else if (string.Equals(newData.item_guid, needMoveItem.Data.item_guid))
				{
					RemoveItemInBag(tmpSpace.GetEquipmentItem.Data.item_guid);
					Destroy(tmpSpace.GetEquipmentItem.gameObject);
					listSpaces[needMoveItem.Data.position].RemoveHoroscopeItem();
					addNewItemInBag(tmpSpace, needMoveItem, newData);
					needMoveItem = null;
				}
				equipmentSuccess();
			}
			else
			{
				// One failure code gets its own level-max tip; every failure then sends the
				// dragged item back.
				if (tmpEvent.Data.code == -30017)
				{
					DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("BS_Warn_Bless_Lvl_Max"), Color.red, 2);
				}
				equipmentFaild();
			}
			// The info popup is cleared on success and on failure.
			PopHoroscopeInfo.ClearInfo();
		}
		else if (evt is SendBlessVipComposeEvent)
		{
			SendBlessVipComposeEvent tmpEvent = evt as SendBlessVipComposeEvent;
			if (tmpEvent.Data.code == 0)
			{
				// A VIP compose rewrites the whole bag, so every bag widget is detached and
				// destroyed and the bag is rebuilt from the manager; equipment slots are left
				// alone and needMoveItem is not touched.
				BlessingItemManager.Instance.UpdateItem(tmpEvent.Data.player_bag, BlessingItemManager.ItemPlace.InBag);
				foreach (HoroscopeSpace space in listSpaces)
				{
					space.RemoveHoroscopeItem();
				}
				foreach (HoroscopeItem i in listItems)
				{
					Destroy(i.gameObject);
				}
				initItem();
				SetInconformityBless();
			}
			else if (tmpEvent.Data.code == -30017)
			{
				DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("BS_Warn_Bless_Lvl_Max"), Color.red, 2);
			}
			PopHoroscopeInfo.ClearInfo();
		}
		else if (evt is SendBlessBagMoveEvent)
		{
			SendBlessBagMoveEvent tmpEvent = evt as SendBlessBagMoveEvent;
			if (tmpEvent.Data.code == 0)
			{
				// sendBagMove already wrote the new position into Data, so on success the old
				// space is emptied and the item snaps into listSpaces at that position.
				BlessingItemManager.Instance.UpdateItem(needMoveItem.Data, BlessingItemManager.ItemPlace.InBag);
				needMoveItem.OriginalParent.GetComponent<HoroscopeSpace>().RemoveHoroscopeItem();
				needMoveItem.SetMouseMoveOver(listSpaces[needMoveItem.Data.position].transform);
				listSpaces[needMoveItem.Data.position].EquipmentItem();
				equipmentSuccess();
			}
			else
			{
				// On failure the position written by sendBagMove is restored from the original
				// space's Index before the item snaps home.
				needMoveItem.Data.position = needMoveItem.OriginalParent.GetComponent<HoroscopeSpace>().Index;
				equipmentFaild();
			}
		}
		else if (evt is GetBlessMaxQualityEvent)
		{
			GetBlessMaxQualityEvent tmpEvent = evt as GetBlessMaxQualityEvent;
			if (tmpEvent.Data.code == 0)
			{
				limitQuality = tmpEvent.Data.max_quality;
				if (PopSetting != null)
				{
					PopSetting.SetQuality(limitQuality);
				}
			}
		}
		else if (evt is SendBlessMaxQualityEvent)
		{
			SendBlessMaxQualityEvent tmpEvent = evt as SendBlessMaxQualityEvent;
			if (tmpEvent.Data.code == 0)
			{
				// The server accepted the value chosen in the popup, so it becomes the local
				// limit.
				limitQuality = PopSetting.MaxQuality;
				PopSetting.gameObject.SetActive(false);
			}
		}
		return true;
	}
	#endregion

	#region use for init
	/// <summary>
	/// Turn ModelType into BlessingItemManager.ItemPlace.
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	private BlessingItemManager.ItemPlace modeTypeToItemPlace(ModelType type)
	{
		// Callers pass currModelType; Hero, Building and Army map to their equipped places, and
		// None falls back to InBag.
		BlessingItemManager.ItemPlace tmpPlace = BlessingItemManager.ItemPlace.InBag;
		switch (currModelType)
		{
			case ModelType.Hero:
				tmpPlace = BlessingItemManager.ItemPlace.InHero;
				break;
			case ModelType.Building:
				tmpPlace = BlessingItemManager.ItemPlace.InBuilding;
				break;
			case ModelType.Army:
				tmpPlace = BlessingItemManager.ItemPlace.InArmy;
				break;
		}
		return tmpPlace;
	}

	/// <summary>
	/// init all spece.
	/// </summary>
	private void initSpace()
	{
		// Builds maxSize spaces with Index 0 to maxSize-1; with maxSize 0 the list is empty and
		// InitItemAsync skips every record.
		listSpaces = new List<HoroscopeSpace>();
		for (int i = 0; i < maxSize; ++i)
		{
			HoroscopeSpace mSpace = Instantiate(SpacePrefab);
			mSpace.transform.SetParent(SpaceGird);
			mSpace.transform.localScale = Vector3.one;
			mSpace.transform.localPosition = Vector3.zero;
			mSpace.init(i);
			listSpaces.Add(mSpace);
		}
		SpaceGird.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// init corrent item.
	/// </summary>
	private void initItem()
	{
		// listItems is replaced before the coroutine starts filling it.
		listItems = new List<HoroscopeItem>();
		List<BlessingItemData> tmpList = BlessingItemManager.Instance.GetAppointItems(BlessingItemManager.ItemPlace.InBag);
		StartCoroutine(InitItemAsync(tmpList, 0.05f));
	}

	/// <summary>
	/// Creates one bag item per record, one every delay seconds (0.05 from initItem, so 40 items
	/// take about 2 seconds), and keeps ScreenMask shown meanwhile. Records whose position lies
	/// beyond the created spaces are skipped, and each item is masked when its category does not
	/// suit the current select.
	/// </summary>
	private IEnumerator InitItemAsync(List<BlessingItemData> lst, float delay)
	{
		ScreenMask.SetActive(true);

		foreach (BlessingItemData data in lst)
		{
			if (data.position >= listSpaces.Count)
			{
				continue;
			}
			HoroscopeSpace space = listSpaces[data.position];
			var go = createItem(space.transform, data);
			space.AddHoroscopeItem(go);
			listItems.Add(go);
			if (categoryIsSame(go.Data.item_code))
			{
				go.SetBlessMask(false);
			}
			else
			{
				go.SetBlessMask(true);
			}
			yield return new WaitForSeconds(delay);
		}

		ScreenMask.SetActive(false);
	}

	/// <summary>
	/// init select, accordding configure.
	/// </summary>
	private void initSelect()
	{
		listSelects = new List<HoroscopeSelect>();
		HoroscopeSelect tmpSelect = null;
		// Hero and Army modes list every hero first, then the units from the best barracks and
		// dark oil factory; OnClickSelectHandler later sets currModelType to the Type of each
		// clicked entry.
		if (currModelType == ModelType.Hero || currModelType == ModelType.Army)
		{

			Dictionary<WOEObjectID, HeroData> heros = PlayerManager.instance.Player.heroDict;
			foreach (KeyValuePair<WOEObjectID, HeroData> h in heros)
			{
				tmpSelect = createSelect(h.Key, h.Value, ModelType.Hero);
				if (tmpSelect != null)
				{
					listSelects.Add(tmpSelect);
				}
			}

			WOEObjectID[] universalIdList = { WOEObjectID.BID_Barracks, WOEObjectID.BID_DarkOilFactory };
			foreach (var universalId in universalIdList)
			{
				setArmySelect(universalId);
			}
		}
		else if (currModelType == ModelType.Building)
		{
			// Building mode lists only the building passed to init.
			tmpSelect = createSelect(currBuilding.objectID, currBuilding.BuildingData, ModelType.Building);
			if (tmpSelect != null)
			{
				listSelects.Add(tmpSelect);
			}
		}
		else if (currModelType == ModelType.Army)
		{
		}
		SelectPanel.GetComponent<UIDraggablePanel>().repositionClipping = true;
	}

	/// <summary>
	/// 初始化buff军队
	/// </summary>
	private void setArmySelect(WOEObjectID oID)
	{
		// Picks the building of this type with the largest availableList; the strict comparison
		// keeps the first one on ties, so counts 3, 5, 5 give index 1. If no building has any
		// available unit, no selects are added.
		int maxNum = 0;
		int index = -1;
		TrainingBuilding building = null;
		List<WOEObject> buildingList = WOECamera.instance.buildSceneManager.GetBuilding(oID);
		for (int i = 0; i < buildingList.Count; ++i)
		{
			building = buildingList[i] as TrainingBuilding;
			if (building.availableList != null && building.availableList.Count > maxNum)
			{
				maxNum = building.availableList.Count;
				index = i;
			}
		}
		if (index == -1)
		{
			return;
		}

		building = buildingList[index] as TrainingBuilding;
		HoroscopeSelect tmpSelect = null;
		List<WOEObjectID> tmpList = building.availableList;

		// The ignore config is loaded once and reused for both building types.
		if (mIgnoreCnf == null)
		{
			mIgnoreCnf = BaseConf<GameSettingsConfManager>.Instance.GetConfig<ArmyIgnoreConf>();
		}

		foreach (WOEObjectID item in tmpList)
		{
			//察看忽略配置
			if (mIgnoreCnf.IsIgnoreType(item))
			{
				continue;
			}

			//生成选中项
			ObjectData tmpData = new ObjectData();
			// An ObjectData is built with the unit id and the player's level for that unit to feed
			// the select.
			tmpData.objectID = (int)item;
			tmpData.level = PlayerManager.instance.Player.GetSoldierLevel(item);
			tmpSelect = createSelect(item, tmpData, ModelType.Army);
			if (tmpSelect != null)
			{
				listSelects.Add(tmpSelect);
			}
		}
	}



	/// <summary>
	/// init view area.
	/// </summary>
	private void initView()
	{
		// Nothing is shown until the select list exists; the old preview is destroyed before the
		// new one is made.
		if (listSelects != null)
		{
			ClearModel();
			if (currModelType == ModelType.Hero)
			{
				SetHero();
			}
			else if (currModelType == ModelType.Building)
			{
				SetBuilding();
			}
			else if (currModelType == ModelType.Army)
			{
				SetArmy();
			}
		}
	}

	/// <summary>
	/// Create hero model.
	/// </summary>
	private void SetHero()
	{
		Vector3 tmp = ViewPanel.localPosition;
		// Hero and army previews lower the panel to y -200; SetBuilding leaves the panel where it
		// is.
		tmp.y = -200;
		ViewPanel.localPosition = tmp;
		HoroscopeSelect hSelect = listSelects[currSelectNumber];
		modelTrans = WOECamera.instance.activeSceneManager.OnCreate(hSelect.ObjectId, 1);
		modelTrans.parent = ViewPanel;
		modelTrans.localPosition = new Vector3(0, 40, 0);
		modelTrans.localScale = new Vector3(180, 180, 180);
		modelTrans.localEulerAngles = new Vector3(0, 160, 0);
		SetHeroAnim(modelTrans, AnimationType.Idle);
	}

	private void SetHeroAnim(Transform tran, AnimationType type)
	{
		AnimControl a = null;
		if (null != tran)
		{
			a = tran.GetComponentInChildren<AnimControl>();
		}
		if (a != null)
		{
			a.ActionChange(type);
		}
	}

	/// <summary>
	/// Create building model.
	/// </summary>
	private void SetBuilding()
	{
		HoroscopeSelect hSelect = listSelects[currSelectNumber];
		// The preview prefab is loaded from Resources by name: NGUIBuildings/NGUI_ followed by the
		// ObjectId name.
		Object tmpObj = Resources.Load("NGUIBuildings/NGUI_" + hSelect.ObjectId.ToString(), typeof(GameObject));
		GameObject go = Instantiate(tmpObj) as GameObject;
		modelTrans = go.transform;
		BlessingBagUIEdit.BlessingUIEditData data = BlessingBagUIEdit.instance.GetData(hSelect.Data.objectID);
		modelTrans.parent = ViewPanel;
		modelTrans.localScale = Vector3.one;
		modelTrans.localPosition = Vector3.zero;
		// GetConstrainBounds returns a scale that fits the model inside a 200-unit box; the scale
		// is reset to one just before, so the bounds are measured at unit scale.
		Vector3 constrain = new Vector3(200, 200, 200);
		WOEUtility.BoundsRect rect = WOEUtility.GetConstrainBounds(modelTrans, constrain);
		modelTrans.localScale = rect.scale;
		// Every collider, inactive ones included, is destroyed so that raycasts cannot hit the
		// preview.
		Collider[] cols = modelTrans.GetComponentsInChildren<Collider>(true);
		foreach (Collider col in cols)
		{
			Destroy(col);
		}
	}

	private void SetArmy()
	{
		Vector3 tmp = ViewPanel.localPosition;
		tmp.y = -200;
		ViewPanel.localPosition = tmp;
		HoroscopeSelect hSelect = listSelects[currSelectNumber];
		modelTrans = Instantiate(ArmyPrefab).transform;
		modelTrans.SetParent(ViewPanel);
		modelTrans.localPosition = Vector3.zero;
		modelTrans.localScale = Vector3.one;
		modelTrans.GetComponent<ArmyViewPrefab>().init(hSelect.ObjectId);
	}
	#endregion

	#region private function
	/// <summary>
	/// Init the equipment spaces of the current select.
	/// </summary>
	private void initEquipmentSpace() // Equipment space
	{
		List<BlessingItemData> tmpList = null;
		string targetId = string.Empty;
		// Hero and Army records are matched by objectID and Building records by uniqueID, so two
		// buildings of the same kind keep separate equipment.
		ObjectData selectData = listSelects[currSelectNumber].Data;
		switch (currModelType)
		{
			case ModelType.Hero:
				tmpList = BlessingItemManager.Instance.GetAppointItems(BlessingItemManager.ItemPlace.InHero);
				targetId = selectData.objectID.ToString();
				break;
			case ModelType.Building:
				tmpList = BlessingItemManager.Instance.GetAppointItems(BlessingItemManager.ItemPlace.InBuilding);
				targetId = selectData.uniqueID.ToString();
				break;
			case ModelType.Army:
				tmpList = BlessingItemManager.Instance.GetAppointItems(BlessingItemManager.ItemPlace.InArmy);
				targetId = selectData.objectID.ToString();
				break;
		}

		// Both slots are emptied and their widgets destroyed before the new target's items are
		// created, so switching selects leaves none of the previous target's items behind.
		if (Space_1.HasItem)
		{
			Destroy(Space_1.GetEquipmentItem.gameObject);
			Space_1.RemoveHoroscopeItem();
		}

		if (Space_2.HasItem)
		{
			Destroy(Space_2.GetEquipmentItem.gameObject);
			Space_2.RemoveHoroscopeItem();
		}

		HoroscopeItem tmpItem = null;
		if (tmpList != null)
		{
			foreach (BlessingItemData b in tmpList)
			{
				// Only records for this target with position 0 or 1 are shown; any other position
				// is ignored.
				if (string.Equals(b.target_id, targetId))
				{
					if (b.position == 0)
					{
						tmpItem = createItem(Space_1.transform, b);
						tmpItem.SetBlessMask(false);
						Space_1.init(0);
						Space_1.AddHoroscopeItem(tmpItem);
					}
					else if (b.position == 1)
					{
						tmpItem = createItem(Space_2.transform, b);
						tmpItem.SetBlessMask(false);
						Space_2.init(1);
						Space_2.AddHoroscopeItem(tmpItem);
					}
				}
			}
		}
		else
		{
			Space_1.init(0);
			Space_2.init(1);
		}

	}

	/// <summary>
	/// Unity update.
	/// </summary>
	void FixedUpdate()
	{
		// Counts fixed steps after a release and resolves the drop at ReleaseFrame. place 1 is
		// treated as the bag, as in overClear, and any higher place as equipped.
		if (isReleaseDelay)
		{
			currReleaseFrame++;
			if (currReleaseFrame >= ReleaseFrame)
			{
				if (needMoveItem.Data.place > 1)
				{
					moveFromHero();
				}
				else
				{
					moveFromBag();
				}
				currReleaseFrame = 0;
				isReleaseDelay = false;
			}
		}
	}

	/// <summary>
	/// Starts a drag: shows the item's info, attaches the item to SpacePanel for moving, enables
	/// clicks only on items with the same guid, and tells every bag space and both slots which item
	/// is moving.
	/// </summary>
	private void onPressItem(NewBaseEvent evt)
	{
		needMoveItem = evt.target as HoroscopeItem;
		PopHoroscopeInfo.gameObject.SetActive(true);
		PopHoroscopeInfo.SetInfo(needMoveItem.Data);
		needMoveItem.SetMouseMove(SpacePanel);
		string mGuid = needMoveItem.Data.item_guid;

		foreach (HoroscopeItem item in listItems)
		{
			if (string.Equals(item.Data.item_guid, mGuid))
			{
				item.SetClickEnable(true);
			}
			else
			{
				item.SetClickEnable(false);
			}
		}

		if (Space_1.HasItem)
		{
			if (string.Equals(Space_1.GetEquipmentItem.Data.item_guid, mGuid))
			{
				Space_1.GetEquipmentItem.SetClickEnable(true);
			}
			else
			{
				Space_1.GetEquipmentItem.SetClickEnable(false);
			}
		}

		if (Space_2.HasItem)
		{
			if (string.Equals(Space_2.GetEquipmentItem.Data.item_guid, mGuid))
			{
				Space_2.GetEquipmentItem.SetClickEnable(true);
			}
			else
			{
				Space_2.GetEquipmentItem.SetClickEnable(false);
			}
		}

		foreach (HoroscopeSpace space in listSpaces)
		{
			space.SetMoveItem(needMoveItem);
		}
		Space_1.SetMoveItem(needMoveItem);
		Space_2.SetMoveItem(needMoveItem);
	}

	private void onReleaseItem(NewBaseEvent evt)
	{
		// A release without a recorded press is ignored.
		if (needMoveItem == null)
		{
			return;
		}
		// Clicks stay disabled on the item while its drop waits; equipmentSuccess turns them back
		// on.
		needMoveItem.SetClickEnable(false);
		currReleaseFrame = 0;
		isReleaseDelay = true;
	}

	private void onCloseCompseTip(NewBaseEvent evt)
	{
		// Closing the compose popup counts as a failed drop, so the dragged item returns to its
		// original parent.
		popBlessComposeTip.gameObject.SetActive(false);
		equipmentFaild();
	}
	#endregion

	#region sendEvent
	/// <summary>
	/// use singlehorn to get bag.
	/// </summary>
	private void sendGetBag()
	{
		// IsLoadBag is set when the request is queued, so the bag is requested only once; later
		// opens build from the manager's cache in the same order as the GetBlessBagEvent reply.
		if (!BlessingItemManager.Instance.IsLoadBag)
		{
			GetBlessBagEvent tmpEvent = new GetBlessBagEvent();
			tmpEvent.SetRequestData();
			NSSnsProxy.Instance.addToSendQueue(tmpEvent);
			BlessingItemManager.Instance.IsLoadBag = true;
		}
		else
		{
			listSelects[currSelectNumber].onClick();
			maxSize = BlessingItemManager.Instance.MaxBag;
			initSpace();
			initItem();
			refreshInfo();
		}
	}

	/// <summary>
	/// use singlehorn to send copmose event.
	/// </summary>
	/// <param name="evt"></param>
	private void sendCompose(NewBaseEvent evt)
	{
		SendBlessComposeEvent tmpEvent = new SendBlessComposeEvent();
		// Both guids come from the popup as set up by CreatePopCompseTip.
		tmpEvent.SetRequestData(popBlessComposeTip.UsedGuid, popBlessComposeTip.TargetGuid);
		NSSnsProxy.Instance.addToSendQueue(tmpEvent);
		popBlessComposeTip.gameObject.SetActive(false);
	}

	private void sendVipCompose(NewBaseEvent evt)
	{
		SendBlessVipComposeEvent tmpEvent = new SendBlessVipComposeEvent();
		tmpEvent.SetRequestData();
		NSSnsProxy.Instance.addToSendQueue(tmpEvent);
		popBlessComposeTip.gameObject.SetActive(false);
	}

	private void sendMaxQuality(NewBaseEvent evt)
	{
		int tmpNum = PopSetting.MaxQuality;
		// An unchanged value only closes the popup; a changed one is sent, and the popup closes
		// when SendBlessMaxQualityEvent succeeds.
		if (tmpNum == limitQuality)
		{
			if (PopSetting != null)
			{
				PopSetting.gameObject.SetActive(false);
			}
			return;
		}
		SendBlessMaxQualityEvent tmpEvent = new SendBlessMaxQualityEvent();
		tmpEvent.SetRequestData(tmpNum);
		NSSnsProxy.Instance.addToSendQueue(tmpEvent);
	}

	private void getMaxQuality()
	{
		GetBlessMaxQualityEvent tmpEvent = new GetBlessMaxQualityEvent();
		tmpEvent.SetRequestData();
		NSSnsProxy.Instance.addToSendQueue(tmpEvent);
	}

	private void sendEquipItem(int position)
	{
		int tmpType = -1;
		string tmpTargetId = string.Empty;
		// Each model type sends its own type number and a target id: objectID for Hero and Army,
		// uniqueID for Building, as in initEquipmentSpace. ModelType.None would send -1 with an
		// empty id.
		switch (currModelType)
		{
			case ModelType.Hero:
				tmpType = 2;
				tmpTargetId = listSelects[currSelectNumber].Data.objectID.ToString();
				break;
			case ModelType.Building:
				tmpType = 4;
				tmpTargetId = listSelects[currSelectNumber].Data.uniqueID.ToString();
				break;
			case ModelType.Army:
				tmpType = 3;
				tmpTargetId = listSelects[currSelectNumber].Data.objectID.ToString();
				break;
		}

		SendBlessEquipEvent tmpEvent = new SendBlessEquipEvent();
		tmpEvent.SetRequestData(needMoveItem.Data.item_guid, tmpType, position, tmpTargetId);
		NSSnsProxy.Instance.addToSendQueue(tmpEvent);
	}

	private void sendUnequipItem(int position)
	{
		SendBlessUnEquipEvent tmpEvent = new SendBlessUnEquipEvent();
		// Sends the item's current place and the bag position it should move into.
		tmpEvent.SetRequestData(needMoveItem.Data.item_guid, needMoveItem.Data.place, position);
		NSSnsProxy.Instance.addToSendQueue(tmpEvent);
	}

	private void sendBagMove(int position)
	{
		// The position is written into the item's own Data before sending; the
		// SendBlessBagMoveEvent failure branch restores it from the original space.
		BlessingItemData mData = needMoveItem.Data;
		mData.position = position;
		SendBlessBagMoveEvent tmpEvent = new SendBlessBagMoveEvent();
		tmpEvent.SetRequestData(mData);
		NSSnsProxy.Instance.addToSendQueue(tmpEvent);
	}
	#endregion

	#region create other prefabs
	/// <summary>
	/// Use for create prefab object.
	/// </summary>
	/// <param name="id"></param>
	/// <param name="data"></param>
	/// <param name="type"></param>
	/// <returns></returns>
	private HoroscopeSelect createSelect(WOEObjectID id, ObjectData data, ModelType type)
	{
		HoroscopeSelect tmpSelect = Instantiate(SelectPrefab);
		tmpSelect.transform.SetParent(SelectPanel);
		tmpSelect.transform.localScale = Vector3.one;
		tmpSelect.transform.localPosition = Vector3.zero;
		tmpSelect.init(id, data, type);
		tmpSelect.AddEventListener(HoroscopeSelectEvent.CLICK, OnClickSelectHandler);
		return tmpSelect;
	}

	/// <summary>
	/// Create item.
	/// </summary>
	/// <param name="parent"></param>
	/// <param name="data"></param>
	/// <returns></returns>
	private HoroscopeItem createItem(Transform parent, BlessingItemData data)
	{
		// A null parent returns null and creates no widget.
		if (parent == null)
		{
			return null;
		}

		HoroscopeItem result = Instantiate(HoroscopePrefab);
		result.transform.SetParent(parent);
		result.transform.localScale = Vector3.one;
		// Items sit at z -10 relative to their space.
		result.transform.localPosition = new Vector3(0, 0, -10);
		result.init(data);
		result.SetNameVisible(false);
		// The press and release listeners tie every created item into the drag flow.
		result.AddEventListener(HoroscopeItemEvent.PRESS, onPressItem);
		result.AddEventListener(HoroscopeItemEvent.RELEASE, onReleaseItem);
		return result;
	}
	#endregion

	#region about animation
	/// <summary>
	/// Move an equipped item back into the bag.
	/// </summary>
	private void moveFromHero()
	{
		// Resolves a drop of an equipped item. A drop onto either slot fails. Otherwise the first
		// bag space flagged IsEquipment is used only if it is empty, and unequip is sent with its
		// Index; an occupied space, or no flagged space, sends the item back.
		bool tmpResult = false;
		if (Space_1.IsEquipment || Space_2.IsEquipment)
		{
			tmpResult = false;
		}
		else
		{
			foreach (HoroscopeSpace h in listSpaces)
			{
				if (h.IsEquipment)
				{
					if (!h.HasItem)
					{
						tmpResult = true;
						sendUnequipItem(h.Index);
					}
					break;
				}
			}
		}
		if (!tmpResult)
		{
			equipmentFaild();
		}
	}

	private void moveFromBag()
	{
		// Resolves a drop of a bag item. A drop on Space_1 or Space_2 equips once canEquipment
		// passes. On a bag space, the item's own space fails, another item's space opens the
		// compose popup, and an empty space sends a bag move. The compose path counts as success
		// here, so needMoveItem stays set until the popup composes or closes.
		bool tmpResult = false;
		if (Space_1.IsEquipment)
		{
			if (canEquipment(0))
			{
				sendEquipItem(0);
				tmpResult = true;
			}
		}
		else if (Space_2.IsEquipment)
		{
			if (canEquipment(1))
			{
				sendEquipItem(1);
				tmpResult = true;
			}
		}
		else
		{
			foreach (HoroscopeSpace h in listSpaces)
			{
				if (h.IsEquipment)
				{
					tmpResult = true;
					if (h.HasItem)
					{
						if (string.Equals(h.GetEquipmentItem.Data.item_guid, needMoveItem.Data.item_guid))
						{
							tmpResult = false;
						}
						else
						{
							CreatePopCompseTip(h.GetEquipmentItem.Data, needMoveItem.Data);
						}
					}
					else
					{
						sendBagMove(h.Index);
					}
					break;
				}
			}
		}
		if (!tmpResult)
		{
			equipmentFaild();
		}
	}

	/// <summary>
	/// make sure if need add a mask.
	/// </summary>
	private void SetInconformityBless()
	{
		// Masks every bag item whose category does not suit the current select; does nothing while
		// listItems is null.
		if (listItems != null)
		{
			foreach (var i in listItems)
			{
				if (categoryIsSame(i.Data.item_code))
				{
					i.SetBlessMask(false);
				}
				else
				{
					i.SetBlessMask(true);
				}
			}
		}
	}

	private bool categoryIsSame(string id)
	{
		// Looks up the item's first category and returns true if any entry in it names the current
		// select's objectID; a category with no data gives false.
		bool tmpResult = false;
		Conf.BlessingData hData = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(id);
		List<BlessingCategoryData> tmpLst = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetCategoryDatas(hData.Category_1);
		if (tmpLst != null)
		{
			foreach (var i in tmpLst)
			{
				if (listSelects[currSelectNumber].Data.objectID == i.WOEObjectID)
				{
					tmpResult = true;
					break;
				}
			}
		}
		return tmpResult;
	}

	/// <summary>
	/// To checken item can be add in select space.
	/// </summary>
	/// <param name="position"></param>
	/// <returns></returns>
	private bool canEquipment(int position)
	{
		// An item fits when its category suits the current select and its config type differs from
		// the type of every equipped item, with empty slots passing. For example, with a type-A
		// item in Space_1, a type-A item dropped on Space_2 fails with the same-type tip, while a
		// type-B item dropped on Space_1 passes. With no dragged item the result is false and no
		// tip is shown.
		bool tmpResult = false;
		if (needMoveItem != null)
		{
			string itemId = needMoveItem.Data.item_code;
			tmpResult = categoryIsSame(itemId);
			if (tmpResult)
			{
				tmpResult = false;
				bool tmpFlag1 = false;
				bool tmpFlag2 = false;
				BlessingData data = null;
				BlessingData _data = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(itemId);

				if (Space_1.HasItem)
				{
					data = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(Space_1.GetEquipmentItem.Data.item_code);
					if (data.type != _data.type)
					{
						tmpFlag1 = true;
					}
				}
				else
				{
					tmpFlag1 = true;
				}

				if (Space_2.HasItem)
				{
					data = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(Space_2.GetEquipmentItem.Data.item_code);
					if (data.type != _data.type)
					{
						tmpFlag2 = true;
					}
				}
				else
				{
					tmpFlag2 = true;
				}


				if (tmpFlag1 && tmpFlag2)
				{
					tmpResult = true;
				}
				else
				{
					DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_EQUIP_SAME_TYPE, Color.red, 2);
					tmpResult = false;
				}
			}
			else
			{
				DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("BS_Warn_Bless_Unfit"), Color.red, 1);
			}
		}
		return tmpResult;
	}

	/// <summary>
	/// equipment faild.
	/// </summary>
	private void equipmentFaild()
	{
		// Snaps the dragged item back to where the drag began, then runs the same cleanup as a
		// success.
		if (needMoveItem != null)
		{
			needMoveItem.SetMouseMoveOver(needMoveItem.OriginalParent);
		}
		equipmentSuccess();
	}

	/// <summary>
	/// equipment sucess.
	/// </summary>
	private void equipmentSuccess()
	{
		// Every finished drag ends here: clicks come back on both slots and all bag items,
		// needMoveItem is cleared, and the stats panel is refreshed.
		if (Space_1.HasItem)
		{
			Space_1.GetEquipmentItem.SetClickEnable(true);
		}
		if (Space_2.HasItem)
		{
			Space_2.GetEquipmentItem.SetClickEnable(true);
		}
		foreach (HoroscopeItem th in listItems)
		{
			th.SetClickEnable(true);
		}
		needMoveItem = null;
		refreshInfo();
	}

	private void refreshInfo()
	{
		BlessingItemData _data1 = null;
		BlessingItemData _data2 = null;

		if (Space_1.HasItem)
		{
			_data1 = Space_1.GetEquipmentItem.Data;
		}
		if (Space_2.HasItem)
		{
			_data2 = Space_2.GetEquipmentItem.Data;
		}

		// The data of both slots, null for an empty slot, goes to info_1.
		info_1.SetInfos(_data1, _data2);
	}

	/// <summary>
	/// Use for dropOut effectiveness.
	/// </summary>
	private void overClear()
	{
		// Detaches the dragged item from its source without destroying it: from the bag (place 1)
		// it leaves listItems and its space, otherwise it leaves whichever slot holds its guid.
		if (needMoveItem == null)
		{
			return;
		}
		if (needMoveItem.Data.place == 1)
		{
			foreach (HoroscopeItem i in listItems)
			{
				if (string.Equals(i.Data.item_guid, needMoveItem.Data.item_guid))
				{
					listItems.Remove(i);
					break;
				}
			}
			listSpaces[needMoveItem.Data.position].RemoveHoroscopeItem();
		}
		else
		{
			string tmpGuid = needMoveItem.Data.item_guid;
			if (Space_1.HasItem && string.Equals(Space_1.GetEquipmentItem.Data.item_guid, tmpGuid))
			{
				Space_1.RemoveHoroscopeItem();
			}
			else if (Space_2.HasItem && string.Equals(Space_2.GetEquipmentItem.Data.item_guid, tmpGuid))
			{
				Space_2.RemoveHoroscopeItem();
			}
		}
	}

	private void addNewItemInBag(HoroscopeSpace space, HoroscopeItem newItem, BlessingItemData itemData)
	{
		newItem.SetMouseMoveOver(space.transform);
		newItem.Data = itemData;
		newItem.SetNameVisible(false);
		newItem.SetClickEnable(true);
		space.AddHoroscopeItem(newItem);
		// MarkAsChanged makes NGUI rebuild each label after the data swap.
		UILabel[] labels = newItem.GetComponentsInChildren<UILabel>();
		foreach (UILabel labl in labels)
		{
			labl.MarkAsChanged();
		}
	}

	/// <summary>
	/// Only drops the widget from listItems; callers destroy or reuse it.
	/// </summary>
	private void RemoveItemInBag(string guid)
	{
		foreach (HoroscopeItem i in listItems)
		{
			if (string.Equals(i.Data.item_guid, guid))
			{
				listItems.Remove(i);
				break;
			}
		}
	}

	private void ClearModel()
	{
		if (modelTrans != null)
		{
			Destroy(modelTrans.gameObject);
			modelTrans = null;
		}
	}

	private void CreatePopCompseTip(BlessingItemData used = null, BlessingItemData target = null)
	{
		// The popup is created once with its three listeners and then reused; each call re-parents
		// and shows it. With no arguments it is initialised with limitQuality, as from
		// OnClickCompound, and with two records for composing that pair.
		if (popBlessComposeTip == null)
		{
			popBlessComposeTip = Instantiate(PopComposeTipPrefab);
			popBlessComposeTip.AddEventListener(HoroscopeItemEvent.COMPOSE, sendCompose);
			popBlessComposeTip.AddEventListener(HoroscopeItemEvent.VIP_COMPOSE, sendVipCompose);
			popBlessComposeTip.AddEventListener(HoroscopeItemEvent.CLOSE, onCloseCompseTip);
		}
		popBlessComposeTip.gameObject.SetActive(true);
		popBlessComposeTip.transform.SetParent(PopPanel);
		popBlessComposeTip.transform.localScale = Vector3.one;
		popBlessComposeTip.transform.localPosition = Vector3.zero;
		if (used == null)
		{
			popBlessComposeTip.init(limitQuality);
		}
		else
		{
			popBlessComposeTip.init(used, target);
		}
	}

	private void ClearPopCompseTip()
	{
		if (popBlessComposeTip != null)
		{
			popBlessComposeTip.RemoveEventListeners();
			popBlessComposeTip.Clear();
			popBlessComposeTip = null;
		}
	}

	#endregion

	#region common event

	public override void Close()
	{
		// Teardown order: stop listening, destroy slot widgets, pass the three lists to
		// clearSybom, drop the popups and the preview, then null the shared references.
		base.Close();

		if (NSSnsProxy.IsCreated)
		{
			NSSnsProxy.Instance.removeListener(this);
		}

		if (Space_1.HasItem)
		{
			Space_1.GetEquipmentItem.RemoveEventListeners();
			Destroy(Space_1.GetEquipmentItem.gameObject);
			Space_1.RemoveHoroscopeItem();
		}

		if (Space_2.HasItem)
		{
			Space_2.GetEquipmentItem.RemoveEventListeners();
			Destroy(Space_2.GetEquipmentItem.gameObject);
			Space_2.RemoveHoroscopeItem();
		}

		clearSybom<HoroscopeSelect>(listSelects);
		clearSybom<HoroscopeSpace>(listSpaces);
		clearSybom<HoroscopeItem>(listItems);
		listSelects = null;
		listSpaces = null;
		listItems = null;
		ClearPopCompseTip();
		ClearModel();
		currBuilding = null;
		needMoveItem = null;
		PopSetting = null;
	}

	public void OnCloseClick()
	{
        // Restores the cameras saved by init and stops InitItemAsync before closing, so the
        // coroutine adds no more items.
        if(BlessingUI.sSceneCameras != null)
        {
            CocUIUtility.ResetSceneCameras(BlessingUI.sSceneCameras, true);
            BlessingUI.sSceneCameras = null;
        }

        StopAllCoroutines();
		Close();
		NewUIManager.Instance.ClearUI();
	}

	public void OnClickCompound()
	{
		CreatePopCompseTip();
	}

	public void OnClickSetting()
	{
		// The settings popup is made once; later clicks show it again with the current limit.
		if (PopSetting == null)
		{
			PopSetting = Instantiate(PopSettingPrefab);
			PopSetting.transform.SetParent(PopPanel);
			PopSetting.transform.localScale = Vector3.one;
			PopSetting.transform.localPosition = Vector3.zero;
			PopSetting.init(limitQuality);
			PopSetting.SetQuality(limitQuality);
			PopSetting.AddEventListener(HoroscopeSelectEvent.CLOSE_SETTING, sendMaxQuality);
		}
		else
		{
			PopSetting.gameObject.SetActive(true);
			PopSetting.SetQuality(limitQuality);
		}
	}

	public void OnClickGoBless()
	{
		// InitItemAsync is stopped before the blessing screen opens.
		StopAllCoroutines();
		BlessingUI a = NewUIManager.Instance.CreateNewUI(NewUIManager.NewUIType.TypeBlessing) as BlessingUI;
		if (a != null)
		{
			a.init();
		}
	}
    #endregion

    #region HoroscopeSelect Event
    public void OnClickSelectHandler(NewBaseEvent evt)
	{
		if (listSelects != null)
		{
			// Every entry gets Choose. The clicked one also becomes current, its Type becomes
			// currModelType, and the preview, slots and masks are rebuilt. The info panel is
			// refreshed only when the index changed: on the first open tmpNum and i are both 0, so
			// the caller refreshes it after building the bag.
			for (int i = 0; i < listSelects.Count; i++)
			{
				if (evt.target == listSelects[i])
				{
					int tmpNum = currSelectNumber;
					currModelType = listSelects[i].Type;
					currSelectNumber = i;
					initView();
					initEquipmentSpace();
					if (tmpNum != currSelectNumber)
					{
						refreshInfo();
					}
					SetInconformityBless();
				}
				listSelects[i].Choose();
			}
		}
	}
	#endregion

	#region epport file
	/// <summary>
	/// edit and save.
	/// </summary>
	public void OnClickSave()
	{
		BlessingBagUIEdit.instance.SaveFile();
	}

	public void OnClickEdit()
	{
		// Editing applies only to a building whose preview is shown.
		if (currModelType != ModelType.Building)
		{
			return;
		}
		if (modelTrans == null)
		{
			return;
		}
		HoroscopeSelect hSelect = listSelects[currSelectNumber];
		if (hSelect != null)
		{
			BlessingBagUIEdit.BlessingUIEditData tmpData = new BlessingBagUIEdit.BlessingUIEditData();
			tmpData.ID = hSelect.Data.objectID.ToString();
		}
	}
	#endregion

	#region excel functions
	private void onInputValue(string str)
	{
	}
	#endregion

	#region enum
	/// <summary>
	/// Chooses the preview kind and the equipped place; None has no preview and maps to InBag.
	/// </summary>
	public enum ModelType
	{
		None = 0,
		Hero = 1,
		Army = 2,
		Building = 3
	}
	#endregion

	#region innner class
	public class ArmyIgnoreConf
	{
		/// <summary>
		/// Separator-delimited WOEObjectID entries, read through GameSettingsConfManager in
		/// setArmySelect.
		/// </summary>
		public string blessing_ignore_army_types = string.Empty;//忽略的兵种配置
		private List<WOEObjectID> barrackIds;// 训练营类型

		/// <summary>
		/// 该部队是否被忽略
		/// </summary>
		/// <param name="id"></param>
		/// <returns>忽略返回true</returns>
		public bool IsIgnoreType(WOEObjectID id)
		{
			// Parsed on the first query and cached; an empty setting ignores nothing.
			if (barrackIds == null)
			{
				InitTypes();
			}
			if (barrackIds.Contains(id))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 初始化兵营类型
		/// </summary>
		private void InitTypes()
		{
			barrackIds = new List<WOEObjectID>();
			// Splits on CocUIUtility.ServerArraySplit and drops empty parts; each part goes
			// through Enum.Parse, which accepts a member name or number and throws on anything
			// else.
			string[] strs = blessing_ignore_army_types.Split(CocUIUtility.ServerArraySplit, System.StringSplitOptions.RemoveEmptyEntries);
			foreach (var item in strs)
			{
				WOEObjectID tmpId = (WOEObjectID)System.Enum.Parse(typeof(WOEObjectID), item);
				barrackIds.Add(tmpId);
			}
		}
	}
	#endregion

}
