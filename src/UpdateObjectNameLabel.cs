/*
 * OnUpdateLanguage writes the localized text for name into the attached UILabel. When level is
 * above zero it appends the level in parentheses, e.g. level 5 gives name plus " (" prefix " 5)".
 * A null name clears the label.
 */
using Conf;
using UnityEngine;
using CocUI;

public class UpdateObjectNameLabel : MonoBehaviour {

    [System.NonSerialized]
    public string name;
    [System.NonSerialized]
    public int level = -1;

    void OnUpdateLanguage()
    {
        if (name != null)
        {
            if(level > 0)
			    GetComponent<UILabel>().text = LangMappingKeys.GetString( name ) + " (" + LangMappingKeys.IBI_LEVEL + " " + level + ")";
            else
                GetComponent<UILabel>().text = LangMappingKeys.GetString( name );
        }
        else
        {
			GetComponent<UILabel>().text =  string.Empty;
        }
    }
}
