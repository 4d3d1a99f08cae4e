/*
 * A test behaviour whose only action loads the ItemFactory scene. Its nested class AA builds
 * crypto values from plain literals.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 测试用
/// </summary>
public class UIStrengthenViewTest : MonoBehaviour {
    
    /// <summary>
    /// Each field is initialized from a plain int or float literal, converted into a crypto type,
    /// including inside an array and a list.
    /// </summary>
    public class AA
    {
        public CryptoIntVar id = 10;
        public CryptoFloatVar age = 20.9f;

        public CryptoFloatVar[] nums = new CryptoFloatVar[] { 1.0f, 2.0f, 3.0f, 4.0f };

        public List<CryptoFloatVar> lsts = new List<CryptoFloatVar>() { 10f, 20f, 30f, 40f }; 

    }

    void Awake()
    {
        UISingletonManager _instance = UISingletonManager.Instance;
    }
	// Use this for initialization
	void Start () {

        
	}

    void OnDestroy()
    {
        
    }

	void Update () {
	
	}    
    
    void onEnterBagClick(GameObject go)
    {
        // Opens the scene that holds the item factory test screen.
        Application.LoadLevel("ItemFactory");
    }
}
