/*
 * Pools inactive UI objects by type. Awake pre-creates num instances of each configured prefab
 * under this transform. GetUI hands out the first pooled entry of the requested type whose used
 * flag is false, and creates and adds a new inactive entry when none is free. GetUI does not
 * change the used flag, so it keeps returning the same entry until a caller sets that flag.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjectUIPrefab
{
    public ObjectUIType type;
    public GameObject prefab;
    public int num;
}

[System.Serializable]
public class ObjectUI
{
    public ObjectUIType type;
    public GameObject ui;
    public Vector3 orginalScale;
    public bool used;
}

public class ObjectUIPoolManager : MonoBehaviour {

    private static ObjectUIPoolManager mInstance;
    public static ObjectUIPoolManager instance
    {
        get
        {
            if (mInstance == null)
            {

            }
            return mInstance;
        }
    }
    public ObjectUIPrefab[] prefabs;

    private List<ObjectUI> mPool;
	// Use this for initialization
	void Awake () 
    {
        mInstance = this;
        mPool = new List<ObjectUI>();
        foreach (ObjectUIPrefab uiPrefab in prefabs)
        {
            InitList(uiPrefab);
        }

	}

    public ObjectUI GetUI(ObjectUIType type)
    {
        ObjectUI uiObj = null;
        foreach (ObjectUI obj in mPool)
        {
            if (obj.type == type && !obj.used)
            {
                uiObj = obj;
                break;
            }
        }
        // Returns null when no prefab of the requested type is configured.
        if (uiObj == null)
        {
            foreach (ObjectUIPrefab uiPrefab in prefabs)
            {
                if (type == uiPrefab.type)
                {
                    uiObj = CreateObjectUI(type, uiPrefab.prefab);
                    break;
                }
            }
        }
        return uiObj;
    }

    void InitList(ObjectUIPrefab uiPrefab)
    {
        for (int i = 0; i < uiPrefab.num; ++i)
        {
           CreateObjectUI(uiPrefab.type, uiPrefab.prefab);
        }
    }

    ObjectUI CreateObjectUI(ObjectUIType type, GameObject prefab)
    {
        ObjectUI obj = new ObjectUI();
        GameObject go = Instantiate(prefab, transform.position, Quaternion.identity) as GameObject; 
        go.transform.parent = transform;
        // Parenting keeps the world scale and so changes localScale. Copying the prefab's
        // localScale back keeps the instance at prefab scale, which orginalScale then records.
        go.transform.localScale = prefab.transform.localScale;
        go.SetActive(false);
        obj.type = type;
        obj.ui = go;
        obj.used = false;
        obj.orginalScale = go.transform.localScale;
        mPool.Add(obj);
        return obj;
    }
}
