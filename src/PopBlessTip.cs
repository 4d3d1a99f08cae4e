/*
 * A generic confirm pop-up. OK passes the stored gem amount and the no-tip checkbox state to the
 * handler given to init, and both buttons then destroy the pop-up.
 */
using UnityEngine;
using System;

public class PopBlessTip : MonoBehaviour {

	public UILabel LabTitle;
	public UILabel LabMsg;
	public UICheckbox ckNoTip;

	private int gem;
	private Action<int, bool> resultHandler;

	public void init(Action<int, bool> resultHandler, int gem, string title, string msg) {
		this.resultHandler = resultHandler;

		LabTitle.text = title;
		LabMsg.text = msg;

		this.gem = gem;
	}

	public void Clear() {
		resultHandler = null;

		Destroy(this.gameObject);
	}

	public void onClickOK() {
		resultHandler(gem, ckNoTip.isChecked);

		Clear();
	}

	public void onClickCancel() {
		Clear();
	}
}
