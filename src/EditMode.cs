/*
 * Runs the map editor panel. Start fills a popup with saved map ids and selects the first, opening
 * loads the selected map into the build scene, and saving applies panel edits and then writes the
 * loaded map locally. The map id "Server" is special: it swaps which save button shows, and saving
 * it asks for confirmation before sending an upload event.
 */
using UnityEngine;

public class EditMode : MonoBehaviour
{
	public UIPopupList	m_MapList;

	public GameObject	SaveObject;
	public GameObject	SaveServerObject;
	private string		mLoadedMapId;
	private string		mSelectedMapId;

	public UILabel      version;
	
	public PanelEdit	panelEdit;

	public DebugSoldierMain soldierMain;

	void Awake()
	{
		version.text = AssetsHelper.Instance.SvConfig.platformCf.bundleVersion;
	}

	void Start()
	{
		// In edit mode nothing counts as loaded yet, so the first open always loads, and only the
		// server save button shows.
		if (DalteRen.instance.isEditMode)
		{
			mSelectedMapId	= null;
			mLoadedMapId	= null;
			SaveObject.SetActive(false);
			SaveServerObject.SetActive(true);
		}

		m_MapList.items.Clear();
		foreach (LevelSaveData.Map m in LevelSaveData.Instance.m_Maps)
		{
			m_MapList.items.Add(m.m_Id);
		}

		if (m_MapList.items.Count > 0)
		{
			m_MapList.selection = m_MapList.items[0];
			mSelectedMapId = m_MapList.selection;
		}
	}

	void OnMapSelectionChange(string item)
	{
		mSelectedMapId = item;
	}

	void OnSaveClick()
	{
		panelEdit.OnClickApply();

		// Saving uses the loaded map id, not the popup selection, and runs after the panel's edits
		// are applied.
		if (WOEDataManager.instance.SaveLevelLocal(mLoadedMapId))
        {
			if (mLoadedMapId == "Server")
			{
				DalteRen.instance.dialogUI.InitComplex(OnSaveServerConfirmClick, "Do you want to change the default level !!!");
			}
			else
				DalteRen.instance.dialogUI.InitSimple("Save Complete!");
		}
	}

	void OnSaveServerClick()
	{
		OnSaveClick();
	}

	void OnSaveServerConfirmClick(bool ret)
	{
		if (ret && mLoadedMapId == "Server")
        {
			UploadMapDataEvent ev = new UploadMapDataEvent();
			ev.setData();
			ev.encode();
			NSSnsProxy.Instance.addToSendQueue(ev);
        }
    }

	void OnMessageOpenClick()
	{
		// Reopening the map that is already loaded does nothing, so it does not reload over the
		// current edits.
		if (mLoadedMapId != mSelectedMapId)
        {
			mLoadedMapId = mSelectedMapId;
			WOECamera.instance.buildSceneManager.ClearInEditMode();
			WOEDataManager.instance.LoadLevelMap(mSelectedMapId);
			panelEdit.SetMapInfo();
			if (mLoadedMapId == "Server")
			{
				SaveObject.SetActive(false);
				SaveServerObject.SetActive(true);
			}
			else
			{
				SaveObject.SetActive(true);
				SaveServerObject.SetActive(false);
			}
			soldierMain.Clear();
        }
	}

	void CreateMainBase()
	{
		CreateBuilding(WOEObjectID.BID_TownCenter);
	}

	void CreateWall()
	{
		CreateBuilding(WOEObjectID.BID_Wall);
	}

	void CreateHut()
	{
		CreateBuilding(WOEObjectID.BID_Hut);
	}

	void CreateCampsite()
	{
		CreateBuilding(WOEObjectID.BID_MilitaryCamp);
	}

	void CreateMine()
	{
		CreateBuilding(WOEObjectID.BID_GoldMine);
	}

	void CreateBuilding(WOEObjectID objectID)
	{
		WOECamera.instance.activeSceneManager.OnCreate(objectID, WOECamera.instance.GetCenter());
	}
}
