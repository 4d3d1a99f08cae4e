/*
 * One row of a recruit-condition picker. init sets the caption and starting value for one
 * condition type, OnClickUp and OnClickDown step the value within fixed bounds, and GetValue turns
 * the choice into text. currKey holds the choice for all five types: an index into one of the
 * lists, a level, or a job number passed to CocUIUtility.ConvertJob.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecruitConditionPanel : MonoBehaviour
{
	/// <summary>
	/// Level moves in steps of 10 between 0 and 80.
	/// </summary>
	private const int levelStep = 10;
	private const int maxLevel = 80;

	public UILabelEx LabelCondition;
	public UILabel TxtValue;

	private NewRecruitConditionPopUI.ConditionType currType;

	private int currKey = 0;

	/// <summary>
	/// Achievement values are shown as they are; currKey indexes this list, and GetValue treats
	/// index 0 as no condition.
	/// </summary>
	private List<int> listAchievement = new List<int>()
	{
		0,
		100,
		500,
		1000,
		1500
	};

	private List<string> listPlayerState = new List<string>()
	{
		Conf.LangMappingKeys.IBI_AskState_Active,
		Conf.LangMappingKeys.IBI_AskState_Relax,
		Conf.LangMappingKeys.IBI_AskState_Strong
	};

	private List<string> listGuildState = new List<string>()
	{
		Conf.LangMappingKeys.IBI_AskState_Active,
		Conf.LangMappingKeys.IBI_AskState_Relax,
		Conf.LangMappingKeys.IBI_AskState_Powerful
	};

	void Start()
	{

	}

	public void init(NewRecruitConditionPopUI.ConditionType type)
	{
		currType = type;

		switch (type)
		{
		case NewRecruitConditionPopUI.ConditionType.Achievement:
			LabelCondition.text = Conf.LangMappingKeys.IBI_RecruitAchievement;
			currKey = 0;
			TxtValue.text = listAchievement[currKey].ToString();
			break;
		case NewRecruitConditionPopUI.ConditionType.Level:
			LabelCondition.text = Conf.LangMappingKeys.IBI_RecruitLevel;
			currKey = 0;
			TxtValue.text = currKey.ToString();
			break;
		case NewRecruitConditionPopUI.ConditionType.Job:
			LabelCondition.text = Conf.LangMappingKeys.IBI_RecruitJob;
			// Job starts at 1, which is also its floor: stepping down stops at 1, and GetValue
			// returns an empty string for it.
			currKey = 1;
			TxtValue.text = CocUIUtility.ConvertJob(currKey);
			break;
		case NewRecruitConditionPopUI.ConditionType.PlayerState:
			LabelCondition.text = Conf.LangMappingKeys.IBI_AskPlayerState;
			currKey = 0;
			TxtValue.text = listPlayerState[currKey];
			break;
		case NewRecruitConditionPopUI.ConditionType.GuildState:
			LabelCondition.text = Conf.LangMappingKeys.IBI_AskGuildState;
			currKey = 0;
			TxtValue.text = listGuildState[currKey];
			break;
		}

	}

	public void Clear()
	{
	}

	public void OnClickDown()
	{
		changeCondition(false);
	}

	public void OnClickUp()
	{
		changeCondition(true);
	}

	void changeCondition(bool isUp)
	{
		switch (currType)
		{
		case NewRecruitConditionPopUI.ConditionType.Achievement:
			if (isUp)
			{
				// List steps stop at either end instead of wrapping; at index 4 (1500), stepping
				// up keeps 1500.
				if (currKey + 1 < listAchievement.Count)
				{
					currKey++;
				}
			}
			else
			{
				if (currKey - 1 >= 0)
				{
					currKey--;
				}
			}
			TxtValue.text = listAchievement[currKey].ToString();
			break;
		case NewRecruitConditionPopUI.ConditionType.Level:
			if (isUp)
			{
				// Example: 70 up gives 80, 80 up stays 80, and 0 down stays 0.
				if (currKey + levelStep <= maxLevel)
				{
					currKey += levelStep;
				}
			}
			else
			{
				if (currKey - levelStep >= 0)
				{
					currKey -= levelStep;
				}
			}
			TxtValue.text = currKey.ToString();
			break;
		case NewRecruitConditionPopUI.ConditionType.Job:
			if (isUp)
			{
				// Job stays between 1 and 3.
				if (currKey + 1 <= 3)
				{
					currKey++;
				}
			}
			else
			{
				if (currKey - 1 > 0)
				{
					currKey--;
				}
			}
			TxtValue.text = CocUIUtility.ConvertJob(currKey);
			break;
		case NewRecruitConditionPopUI.ConditionType.PlayerState:
			if (isUp)
			{
				if (currKey + 1 < listPlayerState.Count)
				{
					currKey++;
				}
			}
			else
			{
				if (currKey - 1 >= 0)
				{
					currKey--;
				}
			}
			TxtValue.text = listPlayerState[currKey].ToString();
			break;
		case NewRecruitConditionPopUI.ConditionType.GuildState:
			if (isUp)
			{
				if (currKey + 1 < listGuildState.Count)
				{
					currKey++;
				}
			}
			else
			{
				if (currKey - 1 >= 0)
				{
					currKey--;
				}
			}
			TxtValue.text = listGuildState[currKey].ToString();
			break;
		}

	}


	/// <summary>
	/// Achievement index 0, level 0 and job 1 give an empty string. Higher choices put the shown
	/// value into a format string taken from the language keys, and both state types return the
	/// shown text unchanged.
	/// </summary>
	public string GetValue
	{
		get
		{
			string str = string.Empty;
			switch (currType)
			{
			case NewRecruitConditionPopUI.ConditionType.Achievement:
				if (currKey > 0)
				{
					str = Conf.LangMappingKeys.IET_RECRUIT_INVITE_PART1;
					str = string.Format(str, TxtValue.text);
				}
				break;
			case NewRecruitConditionPopUI.ConditionType.Level:
				if (currKey > 0)
				{
					str = Conf.LangMappingKeys.IET_RECRUIT_INVITE_PART2;
					str = string.Format(str, TxtValue.text);
				}
				break;
			case NewRecruitConditionPopUI.ConditionType.Job:
				if (currKey > 1)
				{
					str = Conf.LangMappingKeys.IET_RECRUIT_INVITE_PART3;
					str = string.Format(str, TxtValue.text);
				}
				break;
			case NewRecruitConditionPopUI.ConditionType.PlayerState:
				str = TxtValue.text;
				break;
			case NewRecruitConditionPopUI.ConditionType.GuildState:
				str = TxtValue.text;
				break;
			}

			return str;

		}
	}

}
