/*
 * Explains why the player has no ladder tier. When achievement points are below start_h, the hint
 * names start_h; otherwise a no-war hint is shown. The next promotion award, taken from the config
 * one level above upward_level, is shown only when that level is above the best level reached.
 */
using UnityEngine;

public class UpwardsNoLadderViewUI : MonoBehaviour
{
	public UITexture texBg;
	public UILabel txtPropmption;
	public UILabel txtDiamond;

	private LadderData mData;

	public string texName = string.Empty;

	public void Open(LadderData data)
	{
		mData = data;

		gameObject.SetActive(true);

		Refresh();
	}

	public void Close()
	{
		gameObject.SetActive(false);
		
		UnloadUnusedImage();
	}

	private void UnloadUnusedImage()
	{
	}

	private void Refresh()
	{
		LoadBackImage();
		SetGoldAndFood();
	}

	private void LoadBackImage()
	{
	}

	private void SetGoldAndFood()
	{
		// Points are read before the null check, so PlayerManager must be ready even when no data
		// was given.
		int p = PlayerManager.instance.Player.GetAcheivePoint();
		if (mData == null)
		{
			return;
		}
		LadderConfig cfg = PlayerManager.instance.mLadderCfg.GetConfig(mData.upward_level + 1);

		string tip = string.Empty;
		if (p < mData.start_h)
		{
			tip = Conf.LangMappingKeys.Upwards_NoLadderWithNoPoint;
			txtPropmption.text = string.Format(tip, mData.start_h);
		}
		else
		{
			tip = Conf.LangMappingKeys.Upwards_NoLadderWithNoWar;
			txtPropmption.text = tip;
		}

		var bonus = cfg.promotion_bonus;
		if (cfg.level > mData.best_upward_level)
		{
			txtDiamond.transform.parent.gameObject.SetActive(true);
			tip = Conf.LangMappingKeys.Upwards_NextPromotionAwards;
			txtDiamond.text = string.Format(tip, cfg.promotion_bonus);
		}
		else
		{
			txtDiamond.transform.parent.gameObject.SetActive(false);
		}
	}
}
