/*
 * A popup with an info label and one or two buttons, each with an optional callback. The
 * five-argument SetInfo keeps both buttons. The three-argument one hides the right button and
 * moves the left one to the centre. Each click runs its callback at most once, and then Clear
 * drops both callbacks.
 */
using UnityEngine;

public class PopTipPanel : NewBaseUI {

    public GameObject Btn_Left;
    public GameObject Btn_Right;
    public UILabel    Txt_Info;

    private System.Action leftCallBack;
    private System.Action rightCallBack;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        Clear();
    }

    public void SetInfo(string info, string left, string right, System.Action leftCallBack, System.Action rightCallBack)
    {
        Txt_Info.text = info;

        // An empty string keeps the text the button already has.
        if (!string.Equals(left, string.Empty))
        {
            Btn_Left.transform.FindChild("Text").GetComponent<UILabel>().text = left;
        }
        if (!string.Equals(right, string.Empty))
        {
            Btn_Right.transform.FindChild("Text").GetComponent<UILabel>().text = right;
        }

        this.leftCallBack = leftCallBack;
        this.rightCallBack = rightCallBack;
    }

    public void SetInfo(string info, string one, System.Action callBack)
    {
        Txt_Info.text = info;

        if (!string.Equals(one, string.Empty))
        {
            Btn_Left.transform.FindChild("Text").GetComponent<UILabel>().text = one;
        }
        leftCallBack = callBack;

        Btn_Right.SetActive(false);
        // The left button moves to its parent's origin, which centres it once the right one is
        // hidden.
        Btn_Left.transform.localPosition = Vector3.zero;
    }

    public void Clear()
    {
        leftCallBack = null;
        rightCallBack = null;
    }

    private void OnClickLeft()
    {
        if (leftCallBack != null)
        {
            leftCallBack();
        }
        // Clearing after the call means a second click, on either button, does nothing.
        Clear();
    }

    private void OnClickRight()
    {
        if (rightCallBack != null)
        {
            rightCallBack();
        }
        Clear();
    }
}
