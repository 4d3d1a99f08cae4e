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
    /// Reads the text from L, which calls this after it takes a new language, or from the string tables; an id
    /// neither knows keeps the text as it is.
    /// </summary>
    public void UpdateLanguage()
    {
        if (!string.IsNullOrEmpty(localizationId))
        {
            // L's texts, else the string tables' (the keys the game reads through LangMappingKeys)
            string txt = COCLocalization.L.GetString(localizationId) ?? Conf.LangMappingKeys.GetString(localizationId);
            if (!string.IsNullOrEmpty(txt))
            {
                text = txt;
            }
        }
    }
}
