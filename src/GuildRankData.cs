/*
 * One row of the guild ranking; OldRank is -1 when the guild was not ranked before.
 */

public class GuildRankData
{
    public int Rank;
    public int OldRank = -1;
    public string GuildID;
    public string GuildName;
    public int BannerId;
    public int Level;
    public int ReputationPoint;
    public int MemberCount;
    public int MaxCount;
}
