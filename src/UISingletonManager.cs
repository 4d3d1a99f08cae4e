/*
 * Keeps one persistent GameObject that hosts MonoBehaviour singletons as components. Reading
 * Instance searches the scene for a manager each time and creates one if none exists. Singleton<T>
 * returns a cached component, else one already on the object, else a newly added one, and records
 * it in mSingletons.
 */
using UnityEngine;
using System.Collections.Generic;

/**
Unitiy singleton manager.
***/
public class UISingletonManager : MonoBehaviour
{
	public const string SingletonName = "_UISingletonManager";
	
	private List<object> mSingletons;
	
	private static UISingletonManager _instance = null;
	public static UISingletonManager Instance {
		get {
			GameObject go = null;
			_instance = FindObjectOfType<UISingletonManager>();
			if(null == _instance) {
				go = new GameObject(SingletonName);
				_instance = go.AddComponent<UISingletonManager>();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Reflects only the last value assigned by Instance, without searching the scene.
	/// </summary>
	public static bool IsCreated {
		get { 
			if(null == _instance) {
				return false;
			} else {
				return true;
			}
		}
	}

	void Awake()
	{
		mSingletons = new List<object>();
		DontDestroyOnLoad(gameObject);
	}
	
	public T Singleton<T>() where T:MonoBehaviour {
		T tmp = default(T);
		tmp = CachedSingleton<T>();
		if(null == tmp) {
			tmp = gameObject.GetComponent<T>();
			if(null != tmp) {
				mSingletons.Add(tmp);
			}
		}
		if(null == tmp) {
			tmp = gameObject.AddComponent<T>();
			mSingletons.Add(tmp);
		}
		return tmp;
	}
	
	private T CachedSingleton<T>() where T:MonoBehaviour {
		foreach(MonoBehaviour it in mSingletons) {
			if(it is T) {
				return it as T;
			}
		}
		return default(T);
	}
}
