/*
 * Shows a confirmation prompt with a title and a gem amount, and reports the choice to the
 * caller's callback before hiding: 1 for using diamonds, 0 for cancel. Every close drops the
 * callback, so each Open needs its own.
 */
using UnityEngine;
using System;

public class UIItemPromptBox : MonoBehaviour
{
    public static UIItemPromptBox sInstance = null;

    public GameObject goRootUI;

    public UILabel txtInfo;

    public UILabel txtGem;

    private Action<int> mDgResult;

    void Awake()
    {
        sInstance = this;
    }

    // Use this for initialization
    void Start ()
    {
	    OnClose();
	}

    void Update()
    {
        // Hides the prompt on the Login scene without calling the callback.
        if (goRootUI.activeSelf && Application.loadedLevelName == "Login")
        {
            OnClose();
        }
    }

    public void Open(Action<int> dgResult, string title, int gem)
    {
        mDgResult = dgResult;
        txtInfo.text = title;
        txtGem.text = string.Empty + gem;
        this.OnOpen();
    }

    private void UseDiamond()
    {
        if (null != mDgResult)
        {
            mDgResult(1);
        }
        OnClose();
    }

    private void OnCancel()
    {       
        if(null != mDgResult)
        {
            mDgResult(0);
        }
        OnClose();
    }
    
    private void OnOpen()
    {
        goRootUI.SetActive(true);
    }

    private void OnClose()
    {
        goRootUI.SetActive(false);

        mDgResult = null;
    }
}
