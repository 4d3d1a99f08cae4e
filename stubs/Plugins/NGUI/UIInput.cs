// Stand-in for NGUI (2.x): UIInput, a text field: typed text (the OnInput message) goes into its label, and Enter submits it to its delegate and event receiver.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public delegate void OnSubmit(string inputString);

    public UILabel label;

    /// <summary>The most characters taken; 0 for no limit.</summary>
    public int maxChars;

    public GameObject eventReceiver;
    public string functionName = "OnSubmit";

    public OnSubmit onSubmit;

    string mText = "";
    string mDefaultText;
    bool mSelected;

    /// <summary>The text shown in the label while the field is empty and not selected.</summary>
    public string defaultText
    {
        get
        {
            if (mDefaultText == null) mDefaultText = label != null ? label.text : "";
            return mDefaultText;
        }
        set
        {
            mDefaultText = value;
            UpdateLabel();
        }
    }

    public string text
    {
        get { return mText; }
        set
        {
            if (mDefaultText == null) mDefaultText = label != null ? label.text : "";
            mText = value ?? "";
            if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
            UpdateLabel();
        }
    }

    /// <summary>Whether the field has the keyboard.</summary>
    public bool selected
    {
        get { return mSelected; }
        set
        {
            if (mDefaultText == null) mDefaultText = label != null ? label.text : "";
            mSelected = value;
            UpdateLabel();
        }
    }

    void OnSelect(bool isSelected) { selected = isSelected; }

    /// <summary>Takes typed characters: a backspace removes one, Enter submits the text.</summary>
    void OnInput(string input)
    {
        if (!enabled) return;
        foreach (char c in input)
        {
            if (c == '\b')
            {
                if (mText.Length > 0) text = mText.Substring(0, mText.Length - 1);
            }
            else if (c == '\r' || c == '\n')
            {
                Submit();
            }
            else if (c >= ' ' && (maxChars <= 0 || mText.Length < maxChars))
            {
                text = mText + c;
            }
        }
    }

    void Submit()
    {
        if (onSubmit != null) onSubmit(mText);
        GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
        if (!string.IsNullOrEmpty(functionName)) receiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
    }

    void UpdateLabel()
    {
        if (label == null) return;
        label.text = string.IsNullOrEmpty(mText) && !mSelected ? mDefaultText : mText;
    }
}
