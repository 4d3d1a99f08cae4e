// Stand-in for the Unity engine: AssetBundle, a file of assets. Here a bundle is a zip archive whose entries are
// assets by file name, read as in the Resources folder (NAME.asset a ScriptableObject as JSON, any other a TextAsset).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, KeyValuePair<string, byte[]>> mEntries = new Dictionary<string, KeyValuePair<string, byte[]>>(StringComparer.OrdinalIgnoreCase);
        readonly List<Object> mLoaded = new List<Object>();

        /// <summary>The bundle in the bytes, or null when they are no bundle.</summary>
        internal static AssetBundle FromBytes(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0) return null;
            try
            {
                var bundle = new AssetBundle();
                using (var zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        var body = new MemoryStream();
                        using (Stream s = e.Open()) s.CopyTo(body);
                        var entry = new KeyValuePair<string, byte[]>(Path.GetExtension(e.Name), body.ToArray());
                        bundle.mEntries[Path.GetFileNameWithoutExtension(e.Name)] = entry;
                        bundle.mEntries[e.FullName] = entry;
                    }
                return bundle;
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }

        public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? FromBytes(File.ReadAllBytes(path)) : null; }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest(FromBytes(binary)); }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        /// <summary>The asset of that name (its file name with or without the extension, or its path in the bundle); null when there is none of that type.</summary>
        public Object LoadAsset(string name, Type type)
        {
            if (!mEntries.TryGetValue(name, out KeyValuePair<string, byte[]> entry)) return null;
            Object asset = Resources.FromBytes(Path.GetFileNameWithoutExtension(name), entry.Key, entry.Value, type);
            if (asset != null) mLoaded.Add(asset);
            return asset;
        }

        /// <summary>Frees the bundle; with unloadAllLoadedObjects, the assets loaded from it are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            mEntries.Clear();
            if (unloadAllLoadedObjects) foreach (Object o in mLoaded) DestroyImmediate(o);
            mLoaded.Clear();
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; }

        public AssetBundle assetBundle { get; }
    }
}
