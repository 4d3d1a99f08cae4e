/*
 * Base for dialogs that scale in and out. Open registers the dialog in a static per-layer list,
 * optionally closing the others on that layer, and starts the opening tween. Close either hides
 * the dialog at once or starts the closing tween. Update advances whichever tween is running, with
 * the OnOpen/OnClose hooks called at the start and the Complete hooks at the end.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CocUIBase : MonoBehaviour {
	
	protected CocUIBase()
	{
	}
	
	
	
	static CocUIBase()
	{
		
		if(null == sOpendUIs)
		{
			// One list per Unity layer, 0 to 31, indexed by gameObject.layer. Each list is created
			// on the first Open on that layer.
			sOpendUIs = new List<CocUIBase>[ 32 ];
		
		}
	}
	
	

    internal enum State
	{
		Unknown,
		Opening,
		Closing,
		Opened,
		Closed,
	}




	protected virtual void Awake ()
	{
        mPanels = transform.GetComponentsInChildren<UIPanel>();
	}




	protected void Open(bool closePre = true)
	{
        var list = sOpendUIs[ gameObject.layer ];
        if (closePre && list != null)
        {
            foreach (var ui in list)
            {
                if (ui != null && ui != this && ui.mState != State.Closed && ui.mState != State.Closing)
                {
                    ui.Close(false);
                }
            }
            // The list is cleared only when closePre is set. Open(false) appends, so the same
            // dialog can be listed more than once.
            list.Clear();
        }

        if (list == null)
        {
            list = new List<CocUIBase>();
            sOpendUIs[gameObject.layer] = list;
        }
        
		list.Add( this );
		
		gameObject.SetActive (true);
		mFinalScale  = Vector3.one;
		// Opening scales from 1.1 down to 1. Closing goes from 1 up to 1.1, then snaps back to 1
		// once hidden.
		mBeginScale = mFinalScale * cScale;
		mTweenParam = 0f;
		
		transform.localScale = mBeginScale;
		enabled = true;
		mState = State.Opening;
        OnOpen();
	}


	protected virtual void Close( bool immediately = false)
	{
		mBeginScale = Vector3.one;
		
		if (immediately)
		{
            // This path skips the tween: it hides now, restores scale 1 and fires OnCloseComplete
            // but not OnClose.
            enabled = false;
			mState = State.Closed;
			gameObject.SetActive (false);
			transform.localScale = mBeginScale;
            OnCloseComplete();
		}
		else
		{
			mFinalScale = mBeginScale * cScale;
			mTweenParam = 0f;
			enabled = true;
			mState = State.Closing;
            OnClose();
		}
	}

	protected virtual void OnOpen() { }
    protected virtual void OnClose() { }
    protected virtual void OnOpenComplete() { }
    protected virtual void OnCloseComplete() { }

	protected virtual void Update ()
	{

        switch (mState)
        {
            case State.Opening:
                // With cStep 10 the tween takes about 0.1 s (1 / 10). Update only runs while
                // enabled, and each finish clears that flag.
                mTweenParam = Mathf.Clamp01(mTweenParam + cStep * Time.smoothDeltaTime);
                transform.localScale = Vector3.Lerp(mBeginScale, mFinalScale, mTweenParam);
                if (mTweenParam >= 1f)
                {
                    enabled = false;
                    mState = State.Opened;
                    OnOpenComplete();
                }
                break;

            case State.Closing:
                mTweenParam = Mathf.Clamp01(mTweenParam + cStep * Time.smoothDeltaTime);
                transform.localScale = Vector3.Lerp(mBeginScale, mFinalScale, mTweenParam);
                if (mTweenParam >= 1f)
                {
                    enabled = false;
                    mState = State.Closed;
                    gameObject.SetActive(false);
                    transform.localScale = mBeginScale;
                    OnCloseComplete();
                }
                break;
        }
	}


    internal State UIState { get { return mState; } }
    const float cScale = 1.1F;
    const float cStep = 10f;


    State mState;

    Vector3 mBeginScale;
    Vector3 mFinalScale;
    float mTweenParam;

    static List<CocUIBase>[] sOpendUIs;
    UIPanel[] mPanels;
}
