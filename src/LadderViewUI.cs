/*
 * Shows one ladder tier: its icon, localized name, entry points and an optional promotion bonus.
 * The background is stretched, and the content lifted, by the tier level.
 */
using UnityEngine;

public class LadderViewUI : MonoBehaviour
{
	#region inspector
	public Transform rootData;
	public GameObject goSplits;
	public GameObject goMore;
	public UISprite sprBg;
	public UISprite sprLadderIcon;
	public UILabel txtName;
	public UILabel txtPoint;
	public UILabel txtDiamond;
	#endregion

	#region fields
	private UpwardsLadderListViewUI.LadderRefData mData = null;
	Vector3 mCachedRootDataPos = Vector3.zero;
	Vector3 mCachedBgScale = Vector3.one;
	const float GapVal = 10f;
	#endregion

	#region interfaces
	public void Init(UpwardsLadderListViewUI.LadderRefData dt, bool bCreated)
	{
		// Base position and scale are captured only on first creation. Re-initialising a reused
		// view therefore offsets from the original layout instead of stacking offsets.
		if(bCreated)
		{
			mCachedRootDataPos = rootData.localPosition;
			mCachedBgScale = sprBg.transform.localScale;
		}
		mData = dt;
		RefreshUI();
	}
	
	#endregion

	#region impl.
	void RefreshUI()
	{
		if(mData == null)
			return;
		
		sprLadderIcon.spriteName = mData.icon_pic;
		sprLadderIcon.MakePixelPerfect();

		txtName.text = Conf.LangMappingKeys.GetString("Ladder_" + mData.ladder_level);
		txtPoint.text = mData.h_entry.ToString();
		if(mData.has_promotion <= 0)
		{
			txtDiamond.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			txtDiamond.transform.parent.gameObject.SetActive(true);
			txtDiamond.text = mData.promotion_bonus.ToString();
		}

		Vector3 v3 = mCachedBgScale;
		// Each level adds GapVal to the background height and GapVal to the content's y; level 3
		// adds 30 to the height and puts the content at y = 30.
		v3.y += GapVal * mData.ladder_level;
		sprBg.transform.localScale = v3;

		v3 = mCachedRootDataPos;
		v3.y = GapVal * mData.ladder_level;
		rootData.localPosition = v3;

		// The split marker shows only when in_ladder is positive, and the more marker only when
		// number also exceeds 1.
		if(mData.in_ladder > 0)
		{
			goSplits.SetActive(true);
			if(mData.number > 1)
			{
				goMore.SetActive(true);
			}
			else
			{
				goMore.SetActive(false);
			}
		}
		else
		{
			goSplits.SetActive(false);
		}
	}
	#endregion
}
