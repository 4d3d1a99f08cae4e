using UnityEngine;

[ExecuteInEditMode]
public class AntiCheatNumBtn : MonoBehaviour 
{
	public AntiCheatUI antiCheatUI;
	public UILabel numLabel;
	public int number = 1;

	// Use this for initialization
	void Start () 
	{
		ChangeNum(number);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void ChangeNum(int num)
	{
		number = num;
		if (numLabel != null)
		{
			numLabel.text = number.ToString();
		}
	}

	public void InsertNum()
	{
		if (antiCheatUI != null)
		{
			antiCheatUI.InsertNum(number);
		}
	}
}
