/*
 * Debug panel that logs in with an email and password against the same email endpoint as the
 * binding flow. The email button disables itself while a request runs and is re-enabled on any
 * failure. On success the panel closes and an UpdateEmailEvent is sent for the returned uid, and
 * snsReceived handles that event's reply once and then unregisters itself.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SgJson;

public class EmailDebugLogin : BaseEmail
{
    public UIEventListener btnClose = null;
    public UIEventListener btnEmail = null;

    public UIInput txtEmail = null;
    public UIInput txtPassword = null;

    void Start()
    {
        btnClose.onClick = OnButtonClick;
        btnEmail.onClick = OnButtonClick;
    }

    void OnDestroy()
    {
        btnClose.onClick = null;
        btnEmail.onClick = null;
    }

    /// <summary>
    /// Hides this panel's GameObject; CheckEmail also calls this when binding is disabled.
    /// </summary>
    protected override void Close()
    {
        base.Close();
        gameObject.SetActive(false);
    }

    void Update()
    {
    }

    //external event handler
    void OnButtonClick(GameObject go)
    {
        if (go == btnClose.gameObject)
        {
            Close();
        }
        else if (go == btnEmail.gameObject)
        {
            btnEmail.enabled = false;
            // The password is passed as both entries, so the match check in CheckEmail always
            // passes here.
            RequestBindingEmail(txtEmail.text, txtPassword.text, txtPassword.text);
        }
    }

    void RequestBindingEmail(string email, string pw, string twicePw)
    {
        email = email.Trim().ToLower();
        pw = pw.Trim().ToLower();
        twicePw	= twicePw.Trim().ToLower();

        bool bRet = CheckEmail(email, pw, twicePw);
        // The checks failed and a tip was shown, so the button is usable again.
        if (!bRet)
        {
            btnEmail.enabled = true;
            return;
        }

        StartCoroutine(AsyncBindingEmail(email, pw));
    }

    IEnumerator AsyncBindingEmail(string email, string password)
    {
        WWWForm form = GetBaseForm(email, password);

        PlatformConfig pCfg = AssetsHelper.Instance.SvConfig.platformCf;
        WWW www = new WWW(pCfg.email_url, form);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Hashtable tmp = NSSnsProxy.Instance.jsonDecode(www.text) as Hashtable;
            EmailData rcDt = JsonDataReflector.Instance.getCustomObjectFromJsonData<EmailData>(tmp);

            // A missing or undecodable reply is treated like a failed binding.
            if (null == rcDt)
            {
                DalteRen.instance.popupTips.PushTip(COCLocalization.L.ITEM_BindingFailed);
                btnEmail.enabled = true;
            }
            else if (0 != rcDt.code)
            {
                DalteRen.instance.popupTips.PushTip(COCLocalization.L.ITEM_BindingFailed + "->" + rcDt.error_desc);
                btnEmail.enabled = true;
            }
            else
            {
                DalteRen.instance.popupTips.PushTip("邮箱登录成功！");
                Close();
                UpdateDeviceToken(rcDt.uid);
            }
        }
        else
        {
            // A network error only re-enables the button and shows no tip.
            btnEmail.enabled = true;
        }
        // The request is disposed on every path that reaches this point.
        www.Dispose();
    }

    /// <summary>
    /// Any earlier listener for this object is removed first, so the handler is registered only
    /// once.
    /// </summary>
    private void UpdateDeviceToken(string tgtUid)
    {
        NSSnsProxy.SnsReceived handler = new NSSnsProxy.SnsReceived(this.snsReceived);
        NSSnsProxy.Instance.removeListener(this);
        NSSnsProxy.Instance.addListener(handler, false);

        UpdateEmailEvent evt = new UpdateEmailEvent();
        evt.setData(tgtUid);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    public class EmailData
    {
        public int code;
        public string uid;
        public string error_desc;
    }

    #region sns
    public bool snsReceived(object evt)
    {
        UpdateEmailEvent updateEvent = null;

        if (evt is UpdateEmailEvent)
        {
            updateEvent = evt as UpdateEmailEvent;
            NSSnsProxy.Instance.removeListener(this);

            // A non-zero error code shows nothing; the listener has already been removed either
            // way.
            if (0 == updateEvent.CodeErr)
            {
                DalteRen.instance.popupTips.PushTip("恭喜您，绑定邮箱成功！");
            }
        }
        return true;
    }
    #endregion
}
