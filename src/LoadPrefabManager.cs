/*
 * A lazily created singleton that loads one asset bundle asynchronously and caches prefabs taken
 * from it by name. LoadAssetBundle must finish before LoadPrefab can return anything, because
 * LoadPrefab returns null while the bundle is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadPrefabManager
{
    private static LoadPrefabManager _instance;

    public static string PlayerAvatarName = "PlayerAvatarPrefab";

    private Dictionary<string, GameObject> dicPrefabs;

    private AssetBundle mAsset;

    private System.Action loadOverCallBack;

    private bool mLoading;

    public static LoadPrefabManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LoadPrefabManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Callers that arrive while a load is running are chained onto loadOverCallBack, and only the
    /// first caller starts the request. Once the bundle is present, the callback runs at once.
    /// </summary>
    public void LoadAssetBundle(string name, System.Action callBack)
    {
        if (null == mAsset)
        {
            loadOverCallBack += callBack;
            if (!mLoading)
            {
                mLoading = true;
                IxleRia.WoeLuaProxy.Instance.LoadAssetBundleAsync(name, LoadOver);
            }
        }
        else
        {
            loadOverCallBack = null;
            callBack();
        }
    }

    private void LoadOver(string name, AssetBundle assetBundle)
    {
        mAsset = assetBundle;
        mLoading = false;

        if (null != loadOverCallBack)
        {
            // Runs every queued callback in the order they were added, then clears the chain so
            // none runs twice.
            loadOverCallBack();
            loadOverCallBack = null;
        }
    }

    public GameObject LoadPrefab(string name)
    {
        if (null == dicPrefabs)
        {
            dicPrefabs = new Dictionary<string, GameObject>();
        }

        GameObject prefab = null;

        bool exist = false;
        // Scans the cache linearly with an ordinal key match. Only non-null prefabs are cached, so
        // a missing name goes back to the bundle on every call.
        foreach (KeyValuePair<string, GameObject> item in dicPrefabs)
        {
            if (string.Equals(item.Key, name))
            {
                exist = true;
                prefab = item.Value;
                break;
            }
        }

        if (!exist)
        {
            if (null == mAsset)
            {
                return null;
            }

            prefab = mAsset.LoadAsset<GameObject>(name);

            IxleRia.BuiltInAtlasHelper atlasHelper = null != prefab ? prefab.GetComponent<IxleRia.BuiltInAtlasHelper>() : null;
            if (null != atlasHelper)
            {
                // Runs once per cached prefab, when it is first loaded from the bundle.
                atlasHelper.ReplaceBuiltAtlas();
            }

            if (null != prefab)
            {
                dicPrefabs.Add(name, prefab);
            }
        }

        return prefab;
    }

    public void Clear()
    {
        if( null != dicPrefabs )
        {
            mAsset.Unload(false);

            dicPrefabs.Clear();
            dicPrefabs = null;
        }
    }
}
