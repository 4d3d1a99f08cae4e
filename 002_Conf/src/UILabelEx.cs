using UnityEngine;

/// <summary>
/// A label that shows the text of its localization id, again whenever L switches the language.
/// </summary>
public class UILabelEx : UILabel
{
    /// <summary>
    /// The key of the text shown; empty keeps the text as it was set.
    /// </summary>
    public string localizationId = string.Empty;

    void Start()
    {
        UpdateLanguage();
    }

    // a label that was hidden while L switched the language (L re-texts the shown ones) takes it when shown again
    void OnEnable()
    {
        UpdateLanguage();
    }

    /// <summary>
    /// Reads the text from L, which calls this after it takes a new language; an id L does not
    /// know keeps the text as it is.
    /// </summary>
    public void UpdateLanguage()
    {
        if (!string.IsNullOrEmpty(localizationId))
        {
            string txt = COCLocalization.L.GetString(localizationId);
            if (null != txt)
            {
                text = txt;
            }
        }
    }
}
