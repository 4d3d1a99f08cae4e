/*
 * Shows a plain int and float beside CryptoIntVar and CryptoFloatVar values in four labels. Start
 * writes the starting values, and each click handler adds a fixed step to one value and refreshes
 * only that value's label.
 */
using UnityEngine;
using System.Collections;
using SgJson;
using Hashtable = System.Collections.Hashtable;

public class CryptoIntTester : MonoBehaviour {

	public GlobalMessageAsset globalAsset;

	public UILabel txtInt;
	public UILabel txtCrypto;
	public UILabel txtFloat;
	public UILabel txtCryptoFloat;
	
	private int srcInt;
	/// <summary>
	/// Assigning an int literal here relies on CryptoIntVar accepting an implicit conversion from
	/// int.
	/// </summary>
	private CryptoIntVar cryptoInt = 0;

	private float srcFloat = 1.123f;
	private CryptoFloatVar cryptoFloat = 1.567f;

	void Start () {
		txtInt.text = "" + srcInt;
		txtCrypto.text = "" + cryptoInt;

		txtFloat.text = "" + srcFloat;
		txtCryptoFloat.text = "" + cryptoFloat;
	}

	void Update () {
	}
	
	void onSrcIntClick()
	{
		srcInt += 2;
		txtInt.text = "" + srcInt;
	}
	
	void onCryptoClick()
	{
		cryptoInt += 3;
		txtCrypto.text = "" + cryptoInt;
	}
	
	void onSrcFloatClick()
	{
		srcFloat += 2;
		txtFloat.text = "" + srcFloat;
	}
	
	void onCryptoFloatClick()
	{
		cryptoFloat += 3;
		txtCryptoFloat.text = "" + cryptoFloat;
	}
}
