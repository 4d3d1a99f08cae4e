/*
 * The account form of the e-mail binding (and of the sign-up beside it): e-mail, password and the
 * password again. The OK button hands the three to evtOnEmailBinding, the other button calls
 * evtOnCancel; EMailManager sets both and opens the form with OnOpen.
 */
using UnityEngine;

public class UIUserData : MonoBehaviour
{
    public System.Action<string, string, string> evtOnEmailBinding = null;
    public System.Action evtOnCancel = null;

    public UIEventListener btnOk = null;
    public UIEventListener btnCancel = null;

    public UIInput txtEmail = null;
    public UIInput txtPassword = null;
    public UIInput txtTwicePassword = null;

    void Start()
    {
        btnOk.onClick = OnButtonClick;
        btnCancel.onClick = OnButtonClick;
    }

    void OnDestroy()
    {
        btnOk.onClick = null;
        btnCancel.onClick = null;
    }

    public void OnOpen()
    {
        gameObject.SetActive(true);
        txtPassword.text = string.Empty;
        txtTwicePassword.text = string.Empty;
    }

    // Shows the e-mail last enrolled on this device.
    public void refreshInfo()
    {
        txtEmail.text = PlayerPrefs.GetString(BaseEmail.EnrollKey, string.Empty);
    }

    void OnButtonClick(GameObject go)
    {
        if (go == btnOk.gameObject)
        {
            if (null != evtOnEmailBinding)
            {
                evtOnEmailBinding(txtEmail.text, txtPassword.text, txtTwicePassword.text);
            }
        }
        else if (go == btnCancel.gameObject)
        {
            if (null != evtOnCancel)
            {
                evtOnCancel();
            }
        }
    }
}
