/*
 * Keeps one blocking mask object, reachable through static Show and Hide. Show activates it at
 * once but reveals its graphics only after m_Delay seconds, while Hide deactivates everything and
 * cancels a pending reveal. Show, Hide and IsActive rely on Awake having registered the instance.
 */
using UnityEngine;
using System.Collections;

public class ProcessingMask : MonoBehaviour
{
    public float m_Delay = 1.5f;
    public GameObject[] m_Graphics;

    static GameObject sGameObject;
    static ProcessingMask sInstance;

    void Awake()
    {
        // Extra copies destroy themselves, so the statics keep pointing at the first one.
        if (sInstance != null)
        {
            Object.Destroy(gameObject);
            return;
        }

        sGameObject = gameObject;
        sInstance = this;
        // Starts hidden.
        Hide();
    }

    public static void Show()
    {
        if (!sGameObject.activeSelf)
        {
            sGameObject.SetActive(true);
            sInstance.StartCoroutine(sInstance.ShowGraphics());
        }
    }

    IEnumerator ShowGraphics()
    {
        yield return new WaitForSeconds(m_Delay);
        foreach (GameObject go in m_Graphics)
        {
            go.SetActive(true);
        }
    }

    public static void Hide()
    {
        if (sGameObject.activeSelf)
        {
            foreach (GameObject go in sInstance.m_Graphics)
            {
                go.SetActive(false);
            }
            sGameObject.SetActive(false);
            sInstance.StopAllCoroutines();
        }
    }

    public static bool IsActive { get { return sGameObject.activeSelf; } }
}
