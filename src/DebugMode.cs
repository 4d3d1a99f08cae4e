/*
 * Drives a debug login screen. Start fills the id field from the device's hard id, and each login
 * button writes the player id and the edit-mode flag on shared singletons before loading the Login
 * scene. InitBasicFairyUI separately sets FairyGUI defaults, loads two packages, creates a root
 * panel showing the Login component, and sets the stage to scale from a 1280 by 720 design size.
 */
using UnityEngine;


public class DebugMode : MonoBehaviour
{
	public UIInput txtHardID;
	public UIPanel panLogin;
	
	void Start () {
		PlayerManager.instance.Player.DT_ID = DalteRen.instance.GetHardID();
		txtHardID.text = PlayerManager.instance.Player.DT_ID;
	}
	
	public void OnLoginEditor() {
		
		PlayerManager.instance.Player.DT_ID = txtHardID.text;
		DalteRen.instance.isEditMode = true;
		
		Application.LoadLevel("Login");
	}
	
	public void OnLoginGame() {
		PlayerManager.instance.Player.DT_ID = txtHardID.text;
		DalteRen.instance.isEditMode = false;
		
		Application.LoadLevel("Login");
	}
	
    /// <summary>
    /// Unlike the other two buttons, this one ignores the text field and leaves the player id as
    /// Start set it.
    /// </summary>
    public void OnLoginPlus()
    {
        DalteRen.instance.isEditMode = false;

        Application.LoadLevel("Login");
    }

	public void InitBasicFairyUI() {
		FairyGUI.UIConfig.defaultFont = "Microsoft YaHei";
		// The packages are added before the lookups below, which read items from the Basics
		// package.
		FairyGUI.UIPackage.AddPackage("UI/Basics");
		FairyGUI.UIPackage.AddPackage("UI/Login");
		
		FairyGUI.UIConfig.verticalScrollBar = FairyGUI.UIPackage.GetItemURL("Basics", "ScrollBar_VT");
		FairyGUI.UIConfig.horizontalScrollBar = FairyGUI.UIPackage.GetItemURL("Basics", "ScrollBar_HZ");
		FairyGUI.UIConfig.popupMenu = FairyGUI.UIPackage.GetItemURL("Basics", "PopupMenu");
		FairyGUI.UIConfig.buttonSound = (AudioClip)FairyGUI.UIPackage.GetItemAsset("Basics", "click");

		GameObject root = new GameObject("FairyGUIRoot");
		root.layer = LayerMask.NameToLayer("UI");
		FairyGUI.UIPanel p = root.AddComponent<FairyGUI.UIPanel>();
		p.packageName = "UI";
		p.componentName = "Login";
		p.container.fairyBatching = true;
		p.fitScreen = FairyGUI.FitScreen.FitSize;
      
		FairyGUI.UIContentScaler fuiContentScaler = FairyGUI.Stage.inst.gameObject.GetComponent<FairyGUI.UIContentScaler>();
		fuiContentScaler.scaleMode = FairyGUI.UIContentScaler.ScaleMode.ScaleWithScreenSize;
		
		fuiContentScaler.screenMatchMode = FairyGUI.UIContentScaler.ScreenMatchMode.MatchWidthOrHeight;
		fuiContentScaler.designResolutionX = 1280;
		fuiContentScaler.designResolutionY = 720;
		fuiContentScaler.ignoreOrientation = true;
		fuiContentScaler.ApplyChange();	
	}
}
