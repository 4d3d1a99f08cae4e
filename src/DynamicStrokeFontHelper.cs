/*
 * Finds or creates one hidden, unsaved root object carrying this component, so ScriptableObject
 * code can start coroutines on it, even in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DynamicStrokeFontHelper : MonoBehaviour {
	private static DynamicStrokeFontHelper sInstance = null;
	public static DynamicStrokeFontHelper Instance {
		get {
			if (sInstance == null) {
				GameObject go = GameObject.Find("/_DynamicStrokeFontHelper");
				if (go == null) {
					go = new GameObject("_DynamicStrokeFontHelper", typeof(DynamicStrokeFontHelper));
					go.hideFlags = HideFlags.HideAndDontSave;
				}
				sInstance = go.GetComponent<DynamicStrokeFontHelper>();
			}
			return sInstance;
		}
	}
}
