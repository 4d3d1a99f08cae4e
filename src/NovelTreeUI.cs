/*
 * Badge counter node in a menu tree. Each node shows its own number on a label, and the label's
 * parent object is hidden when the number is zero. RefreshUI walks the child nodes recursively,
 * LeafNumber sums the counts of childless nodes, and a click can zero the count and raise a change
 * callback.
 */
using UnityEngine;

public class NovelTreeUI : MonoBehaviour {
	public bool clearWhenClick = false;
	public int number = 0;
	public UILabel txtNumber;
	public int LeafNumber
	{
		get
		{
			int iRet = 0;
			// Only childless nodes add their own number, so an inner node's number is ignored.
			// Example: two leaves holding 3 and 4 give 7.
			if(leaves == null || leaves.Length <= 0)
			{
				return number;
			}
			foreach(NovelTreeUI tUI in leaves)
			{
				iRet += tUI.LeafNumber;
			}
			return iRet;
		}
	}

	public NovelTreeUI[] leaves;

	public void RefreshUI()
	{
		bool bActive = number > 0 ? true : false;
		txtNumber.transform.parent.gameObject.SetActive(bActive);
		if(bActive){
			txtNumber.text = string.Empty + number;		
		}
		foreach(NovelTreeUI tUI in leaves)
		{
			tUI.RefreshUI();
		}
	}

	private void OnClick()
	{
		if(!clearWhenClick)
		{
			return;
		}
		// Only the count and the callback change here; the label keeps its old text until
		// RefreshUI runs.
		number = 0;
		if(null != evtNumberChanged)
		{
			evtNumberChanged();
		}
	}

	public System.Action evtNumberChanged;
}
