/*
 * Single-instance dialog that asks the player to confirm spending a number of diamonds and passes
 * that number to a callback on confirm.
 */
using UnityEngine;
using System;

public class UIExpansionBagsTester : MonoBehaviour {
	public GameObject rootUI;
	public UILabel txtInfo;
	public UIEventListener btnClosed;
	public UIEventListener btnConfirm;
	private int mRequiredDiamonds;
	private Action<int> mCallback;

	public static UIExpansionBagsTester sInstance = null;

	void Awake() {
		sInstance = this;
	}
	void OnDestroy() {
		detachEvents();
		sInstance = null;
	}
	void Start () {
		attachEvents();
	}

	void Update () {
	}

	/// <summary>
	/// Shows the dialog and replaces any earlier callback; Confirm passes on the diamond count
	/// stored here.
	/// </summary>
	public void open(int requiredDiamonds, Action<int> optionCallback) {
		rootUI.SetActive(true);
		mRequiredDiamonds = requiredDiamonds;
		mCallback = optionCallback;
		txtInfo.text = "Need " + requiredDiamonds + " Diamonds!";
	}

	private void attachEvents() {
		btnClosed.onClick = onClosedClick;
		btnConfirm.onClick = onConfirmClick;
	}

	private void detachEvents() {
		btnClosed.onClick = null;
		btnConfirm.onClick = null;
	}

	void onClosedClick(GameObject go) {
		closed();
	}

	void onConfirmClick(GameObject go) {
		if(mCallback != null) {
			mCallback(mRequiredDiamonds);
		}
		closed();
	}

	/// <summary>
	/// Clears the callback, so a later confirm cannot reach the callback from an earlier open.
	/// </summary>
	void closed() {
		rootUI.SetActive(false);
		mCallback = null;
	}
}
