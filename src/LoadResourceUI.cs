/*
 * Loads textures by name and caches them in a per-instance dictionary, reached through a lazily
 * created singleton. GetTex loads synchronously from Resources, trying the UI/, Maps/ and PreUis/
 * folders in that order. GetTexAsync first reads a PNG from the streaming assets folder and falls
 * back to the same Resources search. Both paths share the cache, so a name loaded by one is
 * returned by the other without reloading. UnloadTex removes an entry and frees memory according
 * to how it was loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadResourceUI : MonoBehaviour
{
	private enum ResType
	{
		Built,
		Streaming,
	}

	private class TextureRef
	{
		public Texture tex;
		public string name = string.Empty;
		public ResType type;
	}

	private static LoadResourceUI mInstance = null;

	/// <summary>
	/// Looks up an existing component first and only creates a new persistent object when none is
	/// in the scene.
	/// </summary>
	public static LoadResourceUI instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType<LoadResourceUI>();
				if (mInstance == null)
				{
					GameObject go = new GameObject("_LoadResourceUI");
					mInstance = go.AddComponent<LoadResourceUI>();
					DontDestroyOnLoad(mInstance);
				}
			}
			return mInstance;
		}
	}

	public static bool IsCreated
	{
		get { return (null == mInstance ? false : true); }
	}

	public static Texture bg = null;
	public static Texture title = null;

	private Dictionary<string, TextureRef> mTexDict;

	private void InitDict()
	{
		if (null == mTexDict)
		{
			mTexDict = new Dictionary<string, TextureRef>();
		}
	}

	static string[] sSearchDirs = new string[] { "UI/", "Maps/", "PreUis/" };

	public void GetTexAsync(string name, Action<Texture> dlg)
	{
		InitDict();
		StartCoroutine(StartLoadTexAsync(name, dlg));
	}

	IEnumerator StartLoadTexAsync(string name, Action<Texture> dlg)
	{
		TextureRef tRef = null;
		if (mTexDict.TryGetValue(name, out tRef))
		{
			if (null != dlg)
			{
				dlg(tRef.tex);
			}
			yield break;
		}

		string tfile = "file:///" + Application.streamingAssetsPath + "/" + name + ".png";
		WWW www = new WWW(tfile);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			tRef = new TextureRef();
			tRef.tex = www.texture;
			tRef.name = name;
			tRef.type = ResType.Streaming;
		}
		else
		{
			// Any read error falls back to Resources; this path leaves type at its default, Built.
			foreach (string dir in sSearchDirs)
			{
				Texture tmp = Resources.Load(dir + name) as Texture;
				if (null != tmp)
				{
					tRef = new TextureRef();
					tRef.name = name;
					tRef.tex = tmp;
					break;
				}
			}
		}

		www.Dispose();

		// Another request for the same name can finish during the yield, so Add is guarded against
		// a duplicate key.
		if (tRef != null && !mTexDict.ContainsKey(name))
		{
			mTexDict.Add(name, tRef);
		}
		if (null != dlg && tRef != null)
		{
			dlg(tRef.tex);
		}
	}

	public Texture GetTex(string name)
	{
		InitDict();

		TextureRef tRef = null;

		// Misses are not cached, so an unknown name repeats the folder search on every call.
		if (!mTexDict.TryGetValue(name, out tRef))
		{
			foreach (string dir in sSearchDirs)
			{
				Texture tmp = Resources.Load(dir + name) as Texture;
				if (null != tmp)
				{
					tRef = new TextureRef();
					tRef.name = name;
					tRef.tex = tmp;
					tRef.type = ResType.Built;

					mTexDict.Add(name, tRef);
					break;
				}
			}
		}

		if (null != tRef)
		{
			return tRef.tex;
		}

		return null;
	}

	public void UnloadTex(string name)
	{
		TextureRef tRef = null;
		if (mTexDict.TryGetValue(name, out tRef))
		{
			mTexDict.Remove(name);
			// Streaming textures are not unloaded directly and are left to UnloadUnusedAssets.
			if (tRef.type == ResType.Built)
			{
				Resources.UnloadAsset(tRef.tex);
			}
			tRef = null;
			Resources.UnloadUnusedAssets();
		}
	}
}
