/*
 * The detail of one guild: its members, counts of each job, level, stars and what the next
 * level costs (in stars, or in a resource when the server's upgrade type is not "star").
 */
using System.Collections.Generic;

public class GuildDetailData
{
    public List<GuildMemberDetailData> guildMemberDetail = new List<GuildMemberDetailData>();
    public int MaxCount;
    public string Description = string.Empty;
    public int RequirementId;
    public int ReputationPoint;
    public int Level;
    public int Stars;
    public int LevelUpStars;
    public int ElderCount;
    public int PraetorCount;
    public int GoddessCount;

    public string upgradeType = string.Empty;
    public Resource upgradeResType = Resource.RESOURCE_Gold;
    public int upgradeCost;

    public bool isUpgradeByStar()
    {
        return upgradeType == "star";
    }
}
