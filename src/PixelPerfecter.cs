/*
 * On start, resizes this object's NGUI widget to its pixel-perfect size when a widget is attached.
 */
using UnityEngine;

public class PixelPerfecter : MonoBehaviour {


	void Start () {
		UIWidget w = this.gameObject.GetComponent<UIWidget>();
		if( w != null ) {
			w.MakePixelPerfect();
		}
	}
}
