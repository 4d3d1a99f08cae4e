/*
 * Shows the player's ladder tier after a promotion. Open looks up the config for upward_level,
 * activates the view and fills the icon and bonus labels, hiding the gold row when its bonus is
 * zero or less. Confirm hides this view and reopens the upwards popup.
 */
using UnityEngine;

public class UpwardsCongratulationViewUI : MonoBehaviour
{
	public UITexture texBg;
	public UISprite sprLadderIcon;
	public UILabel txtUpwardsLv;
	public UILabel txtBonusGold;
	public UILabel txtBonusFood;

	private LadderData mLdrData;
	private LadderConfgData mLdrCfg;

	private UpwardsStateData mUpData;
	private LadderConfig mCurCfg;

	public string texName = string.Empty;

	public void Open(UpwardsStateData upData)
	{
		mUpData = upData;
		mCurCfg = PlayerManager.instance.mLadderCfg.GetConfig(mUpData.upward_level);
		gameObject.SetActive(true);

		Refresh();
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	private void OnConfirmClick()
	{
		Close();
		SubPopupUpwardsUI.sInstance.Open();
	}

	private void Refresh()
	{
		SetGoldAndFood();
	}

	private void LoadBackImage()
	{
	}

	private void SetGoldAndFood()
	{
		CocUIUtility.SetLadderIcons(sprLadderIcon, txtUpwardsLv, mUpData.upward_level);

		if (mCurCfg.bouns_att_gold <= 0)
		{
			txtBonusGold.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			txtBonusGold.transform.parent.gameObject.SetActive(true);
			txtBonusGold.text = mCurCfg.bouns_att_gold.ToString();
		}
		txtBonusFood.text = mCurCfg.bouns_att_food.ToString();

		// The green promotion tip is pushed for 3 seconds only when the data marks a reward and
		// the tier has a positive promotion bonus.
		if (mUpData.is_reward > 0 && mCurCfg.promotion_bonus > 0)
		{
			string tip = string.Format(Conf.LangMappingKeys.Upwards_GetRewardsHint, mCurCfg.promotion_bonus);
			DalteRen.instance.popupTips.PushTip(tip, Color.green, 3f);
		}
	}
}
