/*
 * Per-frame card animations: Play stores a target and a speed and enables the component.
 * LateUpdate then steps toward the target each frame, disables itself on arrival and invokes the
 * callback with the component. DestroyOnDisable removes its object as soon as it is disabled.
 */
using UnityEngine;

public class CardFadeEffect : MonoBehaviour
{
    private float mFadeTo;
    private float mDelta;

    private UIWidget[] mWidgets;
    private float mCurrentValue;

    private System.Action<CardFadeEffect> mCallback;

    public void Play(float to, float delta, System.Action<CardFadeEffect> callback)
    {
        if (mWidgets == null)
        {
            mWidgets = GetComponentsInChildren<UIWidget>(true);
        }

        mFadeTo = to;
        // Progress starts from the opposite end: 0 when fading to 1, otherwise 1. Only this value
        // decides when the fade ends. For example, fading to 0 with delta 2 finishes after 0.5 s,
        // whatever alpha the widgets start from.
        mCurrentValue = to == 1f ? 0f : 1f;
        mDelta = delta;
        mCallback = callback;
        enabled = true;
    }

    void LateUpdate()
    {
        var f = mDelta * Time.deltaTime;

        foreach (var w in mWidgets)
        {
            w.alpha = Mathf.MoveTowards(w.alpha, mFadeTo, f);
        }

        mCurrentValue = Mathf.MoveTowards(mCurrentValue, mFadeTo, f);

        if (mCurrentValue == mFadeTo)
        {
            enabled = false;
            if (mCallback != null)
            {
                mCallback(this);
            }
        }
    }
}

public class CardFlyEffect : MonoBehaviour
{
    private Vector3 mTargetPosition;
    private float mDelta;
    private Transform mTransform;
    private System.Action<CardFlyEffect> mCallback;

    public void Play(Vector3 to, float delta, System.Action<CardFlyEffect> callback)
    {
        if (mTransform == null)
        {
            mTransform = transform;
        }

        mTargetPosition = to;
        mDelta = delta;
        mCallback = callback;
        enabled = true;
    }

    void LateUpdate()
    {
        var f = mDelta * Time.deltaTime;
        var p = Vector3.MoveTowards(mTransform.localPosition, mTargetPosition, f);
        mTransform.localPosition = p;

        // MoveTowards returns the target once it is within one step, so this test is eventually
        // met and the fly ends.
        if (p == mTargetPosition)
        {
            enabled = false;
            if (mCallback != null)
            {
                mCallback(this);
            }
        }
    }
}

public class DestroyOnDisable : MonoBehaviour
{
    void OnDisable()
    {
        Destroy(gameObject);
    }
}
