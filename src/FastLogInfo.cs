/*
 * Fills one quick battle log row from a FastBattleLogData entry: a level derived from experience,
 * the nickname, the elapsed time, a signed point result, and either the normal or the world icon.
 */
using System;
using UnityEngine;

public class FastLogInfo : MonoBehaviour
{
	public UILabel 	lblLevel;
	public UILabel	lblPlayerName;
	public UILabel	lblTime;
	public UILabel	lblResult;
	public UISprite	sprNormalIcon;
	public UISprite	sprWorldIcon;
		
	void Start() 
	{		
	}

	public void SetFastLogInfo(FastBattleLogData data)
	{
		lblLevel.text = WOEUtility.PlayerExp2Level(data.Exp).ToString();
		lblPlayerName.text = data.NickName;
		// Elapsed time is the server time converted to int minus the entry's TimeStamp, formatted
		// by WOEUtility.
		lblTime.text = WOEUtility.ConvertToString(Convert.ToInt32(DalteRen.instance.GetServerTime()) - data.TimeStamp);
		
		if(data.ReputationPoint > 0)
			lblResult.text = "+" +data.ReputationPoint.ToString();
		else
			lblResult.text = data.ReputationPoint.ToString();
		
		if(data.isWorldBattle ==0) {
			sprNormalIcon.gameObject.SetActive(true);
			sprWorldIcon.gameObject.SetActive(false);
		}
		else {
			sprNormalIcon.gameObject.SetActive(false);
			sprWorldIcon.gameObject.SetActive(true);
		}
	}
}
