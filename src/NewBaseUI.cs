/*
 * Base for UI panels, with an empty virtual Close and a helper that tears down lists of spawned
 * items.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewBaseUI : MonoBehaviour
{
    public NewBaseUI()
    {
    }

    public virtual void Close()
    {
    }

    // 清除Prefab
    protected virtual void clearSybom<T>(List<T> list) where T : MonoBehaviour
    {
        // A null list is ignored; otherwise listeners are removed before each GameObject is
        // destroyed, then the list is emptied.
        if (list == null)
        {
            return;
        }
        foreach (T prefab in list)
        {
            NewEventDispatcher evtPrefab = prefab.GetComponent<NewEventDispatcher>();
            if (evtPrefab != null)
            {
                evtPrefab.RemoveEventListeners();
            }
            GameObject.Destroy(prefab.gameObject);
        }
        list.Clear();
    }
}
