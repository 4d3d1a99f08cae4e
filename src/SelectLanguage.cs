/*
 * Holds a language code in m_Language, defaulting to "EN"; Awake does nothing.
 */
using UnityEngine;

public class SelectLanguage : MonoBehaviour
{
    public string m_Language = "EN";

	void Awake ()
    {
	}
}
