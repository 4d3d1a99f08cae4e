/*
 * Shows and hides one blacksmith shop panel held in the static sInstance. create instantiates the
 * prefab only when no instance exists and places it beside the hero UI. Close and Open toggle its
 * active state, and Open first ticks the enhancement checkbox and raises its state-change event.
 * Whenever the panel is enabled, the refine toggle is shown only if a hero has an extra slot and
 * the IsArtifactCanRefine setting is positive.
 */
using UnityEngine;
using Conf;
using Inv;

public class UIBlacksmithshopCreator : MonoBehaviour
{
    public UIPageNavigator pageNavigator;

    public GameObject ckGoRefine;

	public static UIBlacksmithshopCreator sInstance=null;

    public static void create()
    {
        if (null != sInstance)
        {
            return;
        }

        PrefabAssets pa = PrefabAssets.Instance;

        sInstance = UnityEngine.Object.Instantiate(pa.prefabBlacksmithshop);
        // Setting transform.parent keeps the world transform, so local position and scale are
        // reset right after.
        sInstance.transform.parent = CocGameManager.instance.heroUI.transform.parent;
        sInstance.transform.localPosition = Vector3.zero;
        sInstance.transform.localScale = Vector3.one;
    }

    public static void Close()
    {
        if (null == sInstance)
        {
            return;
        }

        sInstance.OnCloseClick();
    }

	public void Open(){
		if(!gameObject.activeSelf)
		{
			UICheckboxEx ck = UIEnhancement.sInstance.ckEnhancement;
			ck.IsChecked = true;
			UIEnhancement.sInstance.ckEnhancement.onStateChanged.Invoke(ck);

			gameObject.SetActive(true);
		}
	}

    void Awake()
    {
        // The first instance is kept; a later one does not replace sInstance.
        if (null == sInstance)
        {
            sInstance = this;
        }
    }

    private void OnEnable()
    {
        bool buttonIsVisible = PlayerManager.instance.Player.HasAnyHeroExistExtraSlot;
        ckGoRefine.SetActive(buttonIsVisible);

        //Hardcode here: Read value from configure, if it is 0 then invisible.
        int retVal = GameplayConfManager.Instance.GetConfField("IsArtifactCanRefine");
        if (retVal <= 0)
        {
            ckGoRefine.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

	// Update is called once per frame
	void Update ()
    {
	
	}

    private void OnCloseClick()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

	private void OnOpenBag(){

		WOEObjectID defaultShowHid = WOEObjectID.ID_None;

        // Needs an active scene with a shrine. It closes this panel, opens the hero UI on the
        // shrine and selects the first slotted hero, or HID_Centurion when that slot is ID_None.
        if (null == WOECamera.instance || null == WOECamera.instance.activeSceneManager.shrine)
        {
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_NoHeroHint);
            return;
        }

        OnCloseClick();

		HeroUI heroUiCmp = CocGameManager.instance.heroUI;
        heroUiCmp.Init(WOECamera.instance.activeSceneManager.shrine);


		defaultShowHid = WOECamera.instance.activeSceneManager.shrine.slotHeroList[0];
		if(defaultShowHid== WOEObjectID.ID_None)
		{
			defaultShowHid = WOEObjectID.HID_Centurion;
		}

		heroUiCmp.GoToSub(defaultShowHid);
	}
}
