/*
 * Shows a modal dialog with a title, a message and one button per supplied text, and reports the
 * outcome to a callback. The static sInstance is set in Awake and cleared in OnDestroy. Each Init
 * call opens the panel, stores the handler and rebuilds the buttons. A button click passes that
 * button's text to the handler, while CloseDialog passes null. DispatchEvent clears the handler
 * after calling it, so the handler fires at most once per Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomDialogUI : CocUIBase
{
    public UILabel m_Title;
    public UILabel m_Message;
    public GameObject rootUI;
    public UICenterGrid rootButtons;
    public DialogButton prefabBtn;
    public static CustomDialogUI sInstance = null;
    private List<DialogButton> mButtons;

    private System.Action<string> mResultHandler;

    protected override void Awake()
	{
		sInstance = this;
    }

    void Start()
    {
        rootUI.SetActive(false);
    }

    void OnDestroy()
    {
        sInstance = null;
    }

    public void InitSimple(string title, string message)
    {
        // With no handler and no buttons, the dialog only closes through CloseDialog.
        InitComplex(null, title, message, new string[]{});
    }

    public void InitComplex(System.Action<string> resultHandler, string title, string message, string[] btnTxts)
    {
		Open(true);

        rootUI.SetActive(true);

        m_Title.text = title;
        m_Message.text = message;

        mResultHandler = resultHandler;

        CreateButtons(btnTxts);
	}

    private void ClearButtons()
    {
        if (mButtons == null)
        {
            mButtons = new List<DialogButton>();
        }
        else
        {
            foreach (DialogButton item in mButtons)
            {
                // DestroyImmediate removes the old buttons at once, so the Reposition after
                // creation sees only the new ones.
                GameObject.DestroyImmediate(item.gameObject);
            }
            mButtons.Clear();
        }
    }

    private void CreateButtons(string[] txts)
    {
        DialogButton btn = null;
        ClearButtons();

        foreach (var item in txts)
        {
            btn = GameObject.Instantiate(prefabBtn) as DialogButton;

            btn.transform.parent = rootButtons.transform;
            btn.transform.localScale = Vector3.one;
            btn.transform.localPosition = Vector3.zero;
            btn.Result = item;
            btn.evtButtonClick = OnButtonClick;

            mButtons.Add(btn);
        }

        rootButtons.Reposition();
    }

    public void CloseDialog()
    {
        Close(true);


        rootUI.SetActive(false);

		DispatchEvent(null);
	}

    private void OnButtonClick(DialogButton btn)
    {
        Close(false);
        rootUI.SetActive(false);

        DispatchEvent(btn.Result);
    }

    private void DispatchEvent(string rt)
    {
        if (mResultHandler != null)
        {
            mResultHandler(rt);
            mResultHandler = null;
        }
    }
}
