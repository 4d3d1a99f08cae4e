/*
 * The guild (empire) a player belongs to, as the role data and the union answers give it: id,
 * name, banner, join restriction, the player's job in it and the guild level. Job runs 1 member,
 * 2 elder, 3 praetor, 4 caesar, 100 goddess.
 */

public class GuildInfoData
{
    public bool HasGuild = false;
    public string GuildID = string.Empty;
    public string GuildName = string.Empty;
    public string Description = string.Empty;
    public int Job = 0;
    public int BannerId = 0;
    public int RequirementId = 0;
    public int EmpireChallengeDonateCount = -1;
    public int Level = 0;

    // An elder or above may invite while the guild takes members at all.
    public bool HasPermissionOfInvited
    {
        get { return HasGuild && Job >= 2 && RequirementId != 0; }
    }

    // Only a player outside any guild may join one.
    public bool HasPermissionOfJoin
    {
        get { return !HasGuild; }
    }
}
