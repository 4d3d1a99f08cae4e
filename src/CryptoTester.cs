/*
 * Test behaviour that shows an ArmyData number on a label and moves a test object between two
 * roots with a one-second ease-in-out scale tween.
 */
using UnityEngine;

public class CryptoTester : MonoBehaviour {
	public UILabel txtNumber;
	public UIEventListener btnEnlarge;
	public UIEventListener btnShrink;
	public GameObject goTester;
	public Transform[] roots;
	private ArmyData mA;

	public Vector3 scaleTo = Vector3.one;
	
	void Start () {
		mA = new ArmyData();
		txtNumber.text = "Number=>" + mA.num;
		initEvents();
	}

	void Update () {
	}

	void addCrytoNumber() {
		mA.num += 2;
		txtNumber.text = "Number=>" + mA.num;
	}

	private void initEvents() {
		btnEnlarge.onClick = onButtonClick;
		btnShrink.onClick = onButtonClick;
	}

	/// <summary>
	/// Both buttons share this handler and are told apart by the clicked object: enlarge scales to
	/// scaleTo under roots[0], and shrink returns to unit scale under roots[1].
	/// </summary>
	void onButtonClick(GameObject go) {
		if(go == btnEnlarge.gameObject) {
			TweenScale ts = TweenScale.Begin(goTester, 1f, scaleTo);
			ts.method = UITweener.Method.EaseInOut;
			goTester.transform.parent = roots[0];
		} else if ( go == btnShrink.gameObject ) {
			TweenScale ts = TweenScale.Begin(goTester, 1f, Vector3.one);
			ts.method = UITweener.Method.EaseInOut;
			goTester.transform.parent = roots[1];
		}
	}

}
