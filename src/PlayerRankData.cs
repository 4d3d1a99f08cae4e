/*
 * One row of a player ranking (local, world, caesar); GuildID is null for a player without a
 * guild and OldRank is -1 when the player was not ranked before.
 */

public class PlayerRankData
{
    public int Rank;
    public int OldRank = -1;
    public string UID;
    public string NickName;
    public int Exp;
    public int ReputationPoint;
    public int Server_ID;
    public string GuildID;
    public string GuildName;
    public int BannerId;
    public int PlayerAvatar;
    public int PlayerAvatarFrame;
    public int upward_level;
}
