/*
 * Shows the detail of the current ladder tier. Open passes the data on to the embedded ladder list
 * view, activates itself and then fills the tier icon and bonus labels from curCfg. Close hides
 * the list view as well as this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpwardsDetailUI : MonoBehaviour
{
	[System.Serializable]
	public class LadderViewRef
	{
		public UpwardsLadderListViewUI rootListVeiw;
		public UISprite sprLadderIcon;
		public UILabel txtBonusGold;
		public UILabel txtBonusFood;
	}

	public LadderViewRef ldrViewRef;


	private LadderData mData;
	private LadderConfgData mLdrCfg;

	private LadderConfig mCurCfg;

	private List<LadderViewUI> mLadderViews;


	public void Open(LadderData dt, LadderConfgData cfg, LadderConfig curCfg)
	{
		mData = dt;
		mLdrCfg = cfg;
		mCurCfg = curCfg;

		ldrViewRef.rootListVeiw.Open(dt, cfg, curCfg);

		gameObject.SetActive(true);
		InitLadderView();
	}

	public void Close()
	{
		ldrViewRef.rootListVeiw.gameObject.SetActive(false);

		gameObject.SetActive(false);
	}

	public void InitLadderView()
	{
		SetGoldAndFood();
	}

	private void SetGoldAndFood()
	{
		// A null curCfg leaves the icon and bonus labels untouched, though the list view has
		// already been opened.
		if (mCurCfg == null)
		{
			return;
		}
		ldrViewRef.sprLadderIcon.spriteName = mCurCfg.icon_pic;
		ldrViewRef.sprLadderIcon.MakePixelPerfect();

		if (mCurCfg.bouns_att_gold <= 0)
		{
			ldrViewRef.txtBonusGold.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			ldrViewRef.txtBonusGold.transform.parent.gameObject.SetActive(true);
			ldrViewRef.txtBonusGold.text = mCurCfg.bouns_att_gold.ToString();
		}
		ldrViewRef.txtBonusFood.text = mCurCfg.bouns_att_food.ToString();
	}
}
