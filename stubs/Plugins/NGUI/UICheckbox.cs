// Stand-in for NGUI (2.x): UICheckbox, a check box or, with a radio root, one of a group of options; a click turns it, and each change is told to its delegate and event receiver.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    /// <summary>The check box whose change is being told.</summary>
    public static UICheckbox current;

    /// <summary>The sprite shown while checked.</summary>
    public UISprite checkSprite;

    public bool startsChecked = true;

    /// <summary>When set, the check boxes below it form one group: checking one clears the others.</summary>
    public Transform radioButtonRoot;

    /// <summary>Whether a group may be left with nothing checked.</summary>
    public bool optionCanBeNone;

    public GameObject eventReceiver;
    public string functionName = "OnActivate";

    public OnStateChange onStateChange;

    bool mChecked = true;
    bool mStarted;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value);
        }
    }

    void Start()
    {
        if (eventReceiver == null) eventReceiver = gameObject;
        mChecked = !startsChecked;
        mStarted = true;
        Set(startsChecked);
    }

    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            mChecked = state;
            startsChecked = state;
            if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
            return;
        }
        if (mChecked == state) return;
        if (radioButtonRoot != null && state)
        {
            foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
                if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
        }
        mChecked = state;
        if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;

        UICheckbox previous = current;
        current = this;
        if (onStateChange != null) onStateChange(mChecked);
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
        current = previous;
    }
}
