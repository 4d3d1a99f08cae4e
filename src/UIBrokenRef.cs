/*
 * Displays one item slot with a count of broken chips. The count resets to 0 whenever the panel is
 * made visible and rises through addBrokenChip only for the shown item's code. refresh writes the
 * count, with a placeholder at 0 or below. CreateBrokenResouce hides the item view behind a
 * resource view that is created once and reused until destroyResouceRef removes it.
 */
using UnityEngine;
using Inv;
using Conf;

public class UIBrokenRef : MonoBehaviour {

	public UIItemRef uiRef;
	public UILabel txtNum;
	public Transform root;
    private UIResouceRef newRef;
    private int brokenNum = 0;
	
	private bool mIsVisible = false;

    public UIResouceRef CreateBrokenResouce(Resource resouceType)
    {
        if (uiRef != null)
        {
            uiRef.gameObject.SetActive(false);
        }

        if (null == newRef)
        {
            newRef = UIResouceRef.Create(resouceType);
            newRef.transform.parent = root;
            newRef.transform.localScale = Vector3.one;
            newRef.transform.localPosition = Vector3.zero;
        }

        return newRef;
    }

    public void destroyResouceRef()
    {
        if (null != newRef)
        {
            Object.Destroy(newRef.gameObject);
            newRef = null;
        }
    }

	public bool IsVisible
	{
		get{return mIsVisible;}
	}

	public void setNumber(int number)
	{

		brokenNum = number;
	}

	/// <summary>
	/// 当成功分解后加1
	/// </summary>
	/// <param name="itemCode">Item code.</param>
	public void addBrokenChip(string itemCode){
        // uiRef and its itRef must both be set, as they are read before the code comparison.
        if (uiRef.itRef.item_code != itemCode)
        {
            return;
        }
		brokenNum ++;
	}

	public void setVisible(bool visible)
	{
		mIsVisible = visible;
		this.gameObject.SetActive(visible);
        if (mIsVisible)
        {
            brokenNum = 0;
        }
	}

	public void refresh()
	{
		if(null!=uiRef && uiRef.gameObject.activeSelf)
			uiRef.refresh(0);

        if (brokenNum <= 0)
        {
            txtNum.text = "???";
        }
        else
        {
            txtNum.text = string.Empty + brokenNum;
        }
	}
}
