/*
 * Opens the empire and rank UI: in the build scene it picks the joined or no-empire tab group from
 * the player's guild state, and in a friend's scene it shows the opponent's guild info.
 */
using UnityEngine;
using Conf;

public class BOViewEmpire : BuildingOperate 
{
	#region implemented abstract members of BuildingOperate
	public override string type {
		get {
			return "OPERATE_ViewEmpire";
		}
	}
	#endregion
	
	public BOViewEmpire() : base()
	{}

	protected override void OnClick ()
	{
        EmpireAndRankUI empireAndRankUI = CocGameManager.instance.empireAndRankUI;
		
        PlayerData player = PlayerManager.instance.Player;
		if (WOECamera.instance.activeSceneManager is BuildSceneManager)
		{
			if (player.GuildInfo.HasGuild)
			{
                // When challenges used fall below the minimum count plus the guild's donated
                // count, tab index 1 of group 1 is preselected; e.g. 3 used against 2 + 2
                // preselects it.
                if (player.EmpireChallengeCount < LevelSaveData.Instance.m_PlayerChallengeMinCount + player.GuildInfo.EmpireChallengeDonateCount)
                {
                    empireAndRankUI.m_TabGroups[1].m_SelectedTabIndex = 1;
                }
                empireAndRankUI.Init(EmpireAndRankUI.TabGroup.Joined);
			}
			else
			{
                empireAndRankUI.Init(EmpireAndRankUI.TabGroup.NoEmpire);
			}
		}
        else if (WOECamera.instance.activeSceneManager is FriendSceneManager)
        {
            empireAndRankUI.Init(PlayerManager.instance.Opponent.GuildInfo);
        }
	}
}
