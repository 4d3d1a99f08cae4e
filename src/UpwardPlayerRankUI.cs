/*
 * Fills one row of the ladder ranking list from LadderRankData: medal, rank, a rank-change arrow
 * against the starting rank, level, name, empire flag and name, combined wins and points. The
 * local player's row is tinted. Clicking another player's row opens the root UI's popup, and
 * dragging hides it.
 */
using System.Runtime;
using UnityEngine;

public class UpwardPlayerRankUI : MonoBehaviour
{

	public UISprite      spriteBg;
	public UISprite      spriteMedal;
	public UILabel       txtRank;

	public UISprite[]    spriteFloatings;
	public UILabel       txtFloating;
	
	public UILabel       txtPlayerLv;
	public UILabel       txtNickName;

	public UISprite      empireflag;
	public UILabel       txtEmpireName;

	public UILabel       txtAttackWins;
	public UILabel       txtDefenseWins;

	public UILabel       txtPoint;

	private  LadderRankData         mData;

	/// <summary>
	/// Indexed by rank: ranks 1 to 3 get their medal sprite, and rank 0 maps to the first entry.
	/// SetMedal hides the medal for ranks of 4 or more.
	/// </summary>
	private static string[] MedalSprites = new string[] { "empty", "IconMedal1", "IconMedal2", "IconMedal3" };

	public Color selfBackColor = Color.white;
	
	public void Init(LadderRankData dt)
	{
		mData = dt;
		RefreshUI();
	}

	#region impl.
	public void RefreshUI()
	{
		if (mData == null)
			return;
		SetMedal();
		SetRanks();
		SetFloatingRank();
		txtNickName.text = mData.nickname;
		SetEmpires();
		AttackAndDefense();
		
		txtPoint.text = mData.achieve_point.ToString();
	}

	void SetMedal()
	{
		if (mData.rank < MedalSprites.Length)
		{
			spriteMedal.gameObject.SetActive(true);
			spriteMedal.spriteName = MedalSprites[mData.rank];
		}
		else
		{
			spriteMedal.gameObject.SetActive(false);
		}
	}

	void SetRanks()
	{
		// The local player's own row takes selfBackColor; every other row is set back to white.
		if(PlayerManager.instance.Player.GUID == mData.uid)
		{
			spriteBg.color = selfBackColor;
		}
		else
		{
			spriteBg.color = Color.white;
		}
		txtRank.text = mData.rank.ToString();
		txtPlayerLv.text = WOEUtility.PlayerExp2Level(mData.exp).ToString();
	}

	void SetFloatingRank()
	{
		// Hides all arrows first so only the one chosen below is visible.
		HideFloatingSprites();

		// not start
		if(mData.s_rank < 0)
		{
			txtFloating.text = string.Empty;
			return;
		}

		// when start
		int floatingVal = mData.rank - mData.s_rank;
		if (floatingVal == 0)
		{
			spriteFloatings[2].gameObject.SetActive(true);
			txtFloating.text = string.Empty;
		}
		else if (floatingVal > 0)
		{
			spriteFloatings[1].gameObject.SetActive(true);
			txtFloating.text = floatingVal.ToString();
			txtFloating.color = Color.red;
		}
		else
		{
			spriteFloatings[0].gameObject.SetActive(true);
			txtFloating.text = Mathf.Abs(floatingVal).ToString();
			txtFloating.color = Color.green;
		}
	}
	void SetEmpires()
	{
		// Rows without a union_id hide both the flag and the empire name.
		if (string.IsNullOrEmpty(mData.union_id))
		{
			empireflag.gameObject.SetActive(false);
			txtEmpireName.gameObject.SetActive(false);
			return;
		}

		empireflag.gameObject.SetActive(true);
		empireflag.spriteName = "ES" + mData.flag;
		txtEmpireName.gameObject.SetActive(true);
		txtEmpireName.text = mData.name;
	}

	void AttackAndDefense()
	{
		// The attack-wins label shows the sum of attack and defense wins, so 4 and 6 show 10.
		txtAttackWins.text = string.Format(Conf.LangMappingKeys.Upwards_AttackWins, mData.atk_win + mData.def_win);
	}
	#endregion

	#region help functions
	void HideFloatingSprites()
	{
		foreach (UISprite item in spriteFloatings)
		{
			item.gameObject.SetActive(false);
		}
	}
	#endregion

	#region event handle
	void OnClick()
	{
		// Clicks on the local player's own row are ignored.
		string s = PlayerManager.instance.Player.GUID;
		if (s.Equals(mData.uid))
			return;
		EmpireAndRankUI empAndRank = CocGameManager.instance.empireAndRankUI;
		EmpirePopupUI.sClickPosition = transform.position;
		empAndRank.OnShowPopup(mData);
	}

	public void OnDrag()
	{
		EmpireAndRankUI empire = CocGameManager.instance.empireAndRankUI;
		empire.SendMessage("HidePopup");
	}
	#endregion
}
