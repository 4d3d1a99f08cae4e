using System;
using UnityEngine;

/// <summary>
/// A check box that shows its goDisplays while checked; with a radio root it is one tab of a group,
/// and checking it clears the others. Each change is told through onStateChanged.
/// </summary>
public class UICheckboxEx : MonoBehaviour
{
    public bool startsChecked = false;

    /// <summary>The sprite shown while checked.</summary>
    public UISprite checkSprite;

    /// <summary>The objects shown while checked.</summary>
    public GameObject[] goDisplays;

    /// <summary>When set, the check boxes below it form one group.</summary>
    public Transform radioButtonRoot;

    public Action<UICheckboxEx> onStateChanged;

    bool mChecked = false;
    bool mStarted = false;

    public bool IsChecked
    {
        get { return mChecked; }
        set
        {
            if (radioButtonRoot == null || value)
                Set(value);
        }
    }

    void Start()
    {
        mStarted = true;
        mChecked = !startsChecked;
        Set(startsChecked);
    }

    void OnClick()
    {
        if (enabled)
            IsChecked = !mChecked;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            startsChecked = state;
            return;
        }
        if (mChecked == state)
            return;

        if (radioButtonRoot != null && state)
        {
            foreach (UICheckboxEx cb in radioButtonRoot.GetComponentsInChildren<UICheckboxEx>(true))
            {
                if (cb != this && cb.radioButtonRoot == radioButtonRoot)
                    cb.Set(false);
            }
        }

        mChecked = state;
        if (null != checkSprite)
            checkSprite.alpha = state ? 1f : 0f;
        if (null != goDisplays)
        {
            foreach (GameObject go in goDisplays)
            {
                if (null != go)
                    go.SetActive(state);
            }
        }

        if (null != onStateChanged)
            onStateChanged(this);
    }
}
