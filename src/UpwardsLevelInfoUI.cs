/*
 * Fills one tier row: the icon is scaled to fit 60, the name has sub_level appended when it is
 * positive (so sub_level 2 gives the name followed by 2), and the level label shows the fixed
 * promotion text.
 */
using UnityEngine;

public class UpwardsLevelInfoUI : MonoBehaviour
{
	private const float PerfectSize = 60f;

	public UISprite sprLadderIcon;
	public UILabel txtLevel;
	public UILabel txtName;

	public void Init(LadderConfig lCfg)
	{
		sprLadderIcon.spriteName = lCfg.icon_pic;
		WOEUtility.SetSpritePerfectScale(sprLadderIcon, PerfectSize);

		if (lCfg.sub_level > 0)
		{
			txtName.text = lCfg.Name + lCfg.sub_level;
		}
		else
		{
			txtName.text = lCfg.Name;
		}
		txtLevel.text = Conf.LangMappingKeys.Upwards_Promotion;
	}
}
