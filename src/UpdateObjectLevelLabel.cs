/*
 * OnUpdateLanguage writes the localized level prefix and level into the attached UILabel, e.g.
 * level 3 gives prefix plus " 3"; a level of zero or less, including the default -1, clears the
 * label.
 */
using Conf;
using UnityEngine;
using CocUI;

public class UpdateObjectLevelLabel : MonoBehaviour {

    [System.NonSerialized]
    public int level = -1;

    void OnUpdateLanguage()
    {
        if (level > 0)
        {
			GetComponent<UILabel>().text = LangMappingKeys.IBI_LEVEL + " " + level.ToString();
        }
        else
        {
			GetComponent<UILabel>().text =  string.Empty;
        }
    }
}
