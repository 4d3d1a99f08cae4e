/*
 * A guild offered to join or found by a search: id, name, banner, level, members and the
 * restriction on who may join.
 */

public class GuildJoinData
{
    public string GuildID;
    public string GuildName;
    public int BannerId;
    public int Level;
    public int ReputationPoint;
    public int MemberCount;
    public int MaxCount;
    public int RequirementId;
}
