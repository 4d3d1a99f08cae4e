using UnityEngine;

using Inv;

public class UIDragTester : MonoBehaviour {
	public UIItemRef uiRef;
	public GameObject rootDrag;
	// Use this for initialization

	void Start () {
		uiRef.setParent( uiRef.transform.parent.gameObject, false);
		uiRef.setDragParent( rootDrag );
	}
	
	// Update is called once per frame
	void Update () {
	}
}
