// Stand-in for NGUI (2.x): UIPopupList, a drop-down list of strings; choosing one is told to its delegate and event receiver and shown in its label. The list itself is not drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public delegate void OnSelectionChange(string item);

    public List<string> items = new List<string>();

    /// <summary>The label that shows the chosen item.</summary>
    public UILabel textLabel;

    /// <summary>The items are localization keys: the label shows each one's text, through the label's own localization id where it
    /// has one (the game's UILabelEx), as NGUI's localized list shows Localization's text of the key.</summary>
    public bool isLocalized;

    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";

    public OnSelectionChange onSelectionChange;

    [SerializeField] string mSelectedItem;

    public string selection
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            if (textLabel != null) textLabel.text = value;
            System.Reflection.FieldInfo key = textLabel == null ? null : textLabel.GetType().GetField("localizationId");
            if (isLocalized && key != null)
            {
                key.SetValue(textLabel, value);
                textLabel.SendMessage("UpdateLanguage", SendMessageOptions.DontRequireReceiver);
            }
            if (onSelectionChange != null) onSelectionChange(value);
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Start()
    {
        if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) selection = items[0];
    }
}
