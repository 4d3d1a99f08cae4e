using UnityEngine;

/// <summary>
/// A label that shows the text of its localization id, again whenever the language changes.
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

    public void UpdateLanguage()
    {
        if (!string.IsNullOrEmpty(localizationId))
        {
            text = Conf.LangMappingKeys.GetString(localizationId);
        }
    }
}
