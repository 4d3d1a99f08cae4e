/*
 * A modal dialog with three forms: a message with OK only, a message with OK and Cancel, and a
 * text-input prompt. The overloads fill in default language keys and pass everything to the widest
 * InitComplex or InitInput. That method opens the panel, sets the labels and stores one handler
 * while clearing the other. OK, Cancel and input submit route to OnOKClick and OnCancelClick,
 * which close the panel and call the stored handler once.
 */
using UnityEngine;

public class DialogUI : CocUIBase
{
    //dialog ui
    public UILabel m_Title;
    public UILabel m_Message;// dialog content
    //label text
    public UILabel m_OK;
    public UILabel m_Cancel;

    public GameObject m_CancelButton;

    public GameObject m_InputBox;

    public delegate void deResult(bool result);
    public delegate bool deSubmit(string text);

    deResult mResultHandler;
    deSubmit mSubmitHandler;

    bool mIsDlgOpen;

    /// <summary>
    /// Passes null for cancel, like every InitSimple overload, so only the OK button shows.
    /// </summary>
    public void InitSimple(string message)
    {
        InitComplex(null, message,
            Conf.LangMappingKeys.DC_Message,
            Conf.LangMappingKeys.DC_OK,
            null, false);
    }
    public void InitSimple(string message, string title)
    {
        InitComplex(null, message, title, Conf.LangMappingKeys.DC_OK, null);
    }
    public void InitSimple(string message, string title, string ok)
    {
        InitComplex(null, message, title, ok, null);
    }
    public void InitSimple(deResult resultHandler, string message)
    {
        InitComplex(resultHandler, message, Conf.LangMappingKeys.DC_Message, Conf.LangMappingKeys.DC_OK, null);
    }
    public void InitSimple(deResult resultHandler, string message, string title)
    {
        InitComplex(resultHandler, message, title, Conf.LangMappingKeys.DC_OK, null);
    }
    public void InitSimple(deResult resultHandler, string message, string title, string ok)
    {
        InitComplex(resultHandler, message, title, ok, null);
    }
    public void InitComplex(deResult resultHandler, string message)
    {
        InitComplex(resultHandler, message, Conf.LangMappingKeys.DC_Message, Conf.LangMappingKeys.DC_OK, Conf.LangMappingKeys.DC_CANCEL);
    }
    public void InitComplex(deResult resultHandler, string message, string title)
    {
        InitComplex(resultHandler, message, title, Conf.LangMappingKeys.DC_OK, Conf.LangMappingKeys.DC_CANCEL);
    }
    public void InitComplex(deResult resultHandler, string message, string title, string ok)
    {
        InitComplex(resultHandler, message, title, ok, Conf.LangMappingKeys.DC_CANCEL);
    }
    /// <summary>
    /// While a dialog opened here is still up, new requests are ignored unless bForce is set.
    /// InitInput neither checks nor sets this flag.
    /// </summary>
    public void InitComplex(deResult resultHandler, string message, string title, string ok, string cancel, bool bForce = false)
    {
        if (!bForce && mIsDlgOpen)
        {
            return;
        }
        Open(true);

        // A null cancel text hides the Cancel button.
        m_CancelButton.SetActive(null != cancel);
        m_Title.text = title;
        m_Message.text = message;
        m_OK.text = ok;
        m_Cancel.text = cancel;

        mResultHandler = resultHandler;
        mSubmitHandler = null;

        m_InputBox.SetActive(false);
        m_Message.gameObject.SetActive(true);
        mIsDlgOpen = true;
    }
    public void InitInput(deSubmit resultHandler)
    {
        InitInput(resultHandler, Conf.LangMappingKeys.DC_TITLE, string.Empty, Conf.LangMappingKeys.DC_OK);
    }
    public void InitInput(deSubmit resultHandler, string title)
    {
        InitInput(resultHandler, title, string.Empty, Conf.LangMappingKeys.DC_OK);
    }
    public void InitInput(deSubmit resultHandler, string title, string defaultText)
    {
        InitInput(resultHandler, title, defaultText, Conf.LangMappingKeys.DC_OK);
    }
    public void InitInput(deSubmit resultHandler, string title, string defaultText, string ok)
    {
        InitInput(resultHandler, title, defaultText, ok, null, false);
    }
    public void InitInput(deSubmit resultHandler, string title, string defaultText, string ok, string cancel, bool focus)
    {
        Open(true);

        mSubmitHandler = resultHandler;
        mResultHandler = null;
        
        m_Title.text = title;
        m_OK.text = ok;

        m_InputBox.SetActive(true);
        var uiInput = m_InputBox.GetComponent<UIInput>();
        uiInput.text = defaultText;
        // Setting selected gives the input field keyboard focus when focus is true.
        uiInput.selected = focus;

        m_Message.gameObject.SetActive(false);

        m_CancelButton.SetActive(null != cancel);
    }

    /// <summary>
    /// When the submit handler returns false, the dialog stays open and only the input loses focus.
    /// On acceptance the panel closes, then any result handler is called with true.
    /// </summary>
    void OnOKClick()
    {
        mIsDlgOpen = false;

        if (null != mSubmitHandler)
        {
            var uiInput = m_InputBox.GetComponent<UIInput>();
            if (!mSubmitHandler(uiInput.text))
            {
                uiInput.selected = false;
                return;
            }
            mSubmitHandler = null;
        }

        Close(false);

        if (null != mResultHandler)
        {
            // The handler is copied and cleared before it runs. If the handler opens another
            // dialog and sets a new handler, that new handler is not erased.
            var r = mResultHandler;
            mResultHandler = null;
            r(true);
        }
    }

    void OnCancelClick()
    {
        mIsDlgOpen = false;

        Close(false);

        if (null != mResultHandler)
        {
            var r = mResultHandler;
            mResultHandler = null;
            r(false);
        }
    }

    /// <summary>
    /// Submitting from the input field, such as pressing Enter, follows the same path as clicking
    /// OK.
    /// </summary>
    void OnSubmit(string text)
    {
        OnOKClick();
    }

    /// <summary>
    /// Closes and clears the open flag without calling any stored handler.
    /// </summary>
    public void CloseDialog()
    {
        mIsDlgOpen = false;
        Close(false);
    }
}
