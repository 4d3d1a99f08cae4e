/*
 * Draws an immediate-mode text field and button that collect a user ID, then hide this object and
 * load scene index 1 when pressed; the object survives scene loads.
 */
using UnityEngine;

public class UserIDEditor : MonoBehaviour {
	private string mUser = string.Empty;
	
	private Rect txtRc = new Rect(0, 0, 200, 40);
	private Rect btnRc = new Rect(0, 42, 200, 40);

	public static UserIDEditor sInstance = null;

	void Awake () {
		sInstance = this;
		DontDestroyOnLoad( this );
	}

	public string UserID {
		get { return mUser; }
	}

    void OnGUI()
    {
        mUser = GUI.TextField(txtRc, mUser);
	    if( GUI.Button( btnRc, "EnterGame" ) ) {
	        gameObject.SetActive( false );
	        Application.LoadLevel(1);
	    }
    }
}
