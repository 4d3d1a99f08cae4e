/*
 * A button that shows its Result string on a label and, when clicked, passes itself to
 * evtButtonClick if a listener is attached.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour
{
    string mTxt = string.Empty;

    public System.Action<DialogButton> evtButtonClick;

    public UILabel txtResult;

    public string Result
    {
        get { return mTxt; }
        set { mTxt = value; txtResult.text = mTxt; }
    }
    
    void OnClick()
    {
        if (null != evtButtonClick)
        {
            evtButtonClick(this);
        }
    }
}
