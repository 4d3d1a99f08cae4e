/*
 * Singleton that loads UI prefabs from Resources and mounts them under UIRoot at unit scale. It
 * tracks one main panel and one pop-tip panel apart. CreateNewUI closes and destroys the current
 * main panel before loading the one for the requested type, and CreatePopUI adds the pop-tip panel
 * at z -10. Instance is set in Awake, so it is null before this component wakes.
 */
using UnityEngine;

public class NewUIManager : MonoBehaviour 
{
	public enum NewUIType
	{
		TypeNone,
		TypeBlessing,
		TypeHoroscope,
		TypePlayerAvatar
	}

	/// <summary>
	/// 滚地蛋UI路径
	/// </summary>
	private static string BlessingUI_Url = "BlessingUI/";
	private static string PlayerAvatar_Url = "PlayerAvatar/";

	private static NewUIManager _instance;
	public static NewUIManager Instance { get{ return _instance;} }

	public 	Transform UIRoot;

	private NewBaseUI currUI;
	private NewBaseUI popTipUI;

	void Awake()
	{
		_instance = this;
	}

	public NewBaseUI CreateNewUI(NewUIType type)
	{

		// Clearing comes first even when nothing loads, so TypeNone or a missing prefab returns
		// null.
		ClearUI();

		GameObject go = null;

		switch (type)
		{
		case NewUIType.TypeBlessing:
			go = Resources.Load(BlessingUI_Url+"BlessingUIRoot", typeof(GameObject)) as GameObject;
			break;
		case NewUIType.TypeHoroscope:
			go = Resources.Load(BlessingUI_Url+"HoroscopeUIRoot", typeof(GameObject)) as GameObject;
			break;
		case NewUIType.TypePlayerAvatar:
			go = Resources.Load(PlayerAvatar_Url + "MenuAvatarPanel", typeof(GameObject)) as GameObject;
			break;
		default:
			break;
		}

		if (go != null)
		{
			currUI = Instantiate(go).GetComponent<NewBaseUI>();
			currUI.transform.parent = UIRoot;
			currUI.transform.localScale = Vector3.one;
			currUI.transform.localPosition = Vector3.zero;
		}

		return currUI;
	}

	public void ClearUI()
	{
		if (currUI != null)
		{
			currUI.Close();
			Destroy(currUI.gameObject);
		}
		currUI = null;
	}

	public NewBaseUI CreatePopUI()
	{
		GameObject go = Resources.Load(PlayerAvatar_Url + "PopTipPanel", typeof(GameObject)) as GameObject;
		if (go != null)
		{
			// popTipUI remembers only the newest panel, so ClearPopUI has to run before another
			// CreatePopUI if the earlier panel is to be destroyed.
			popTipUI = Instantiate(go).GetComponent<NewBaseUI>();
			popTipUI.transform.parent = UIRoot;
			popTipUI.transform.localScale = Vector3.one;
			popTipUI.transform.localPosition = new Vector3(0, 0, -10);
		}
		return popTipUI;
	}

	public void ClearPopUI()
	{
		if (popTipUI != null)
		{
			popTipUI.Close();
			Destroy(popTipUI.gameObject);
		}
		popTipUI = null;
	}
	
}
