/*
 * One member of a guild as the union's member list gives it. Members sort by what they brought
 * to the guild: union achieve points first, then their own reputation, then the server's order.
 */
using System;

public class GuildMemberDetailData : IComparable<GuildMemberDetailData>
{
    public int Rank;
    public string UID;
    public string NickName;
    public int Exp;
    public int ReputationPoint;
    public int Job;
    public int TroopsDonated;
    public int StarsDonated;
    public int ActivityLevel;
    public int LastOffLineBefore;       // seconds since the member went off line
    public int UnionAchievePoint;
    public int upward_level;
    public string GuildId;
    public int PlayerAvatar;
    public int PlayerAvatarFrame;
    public int PlayerTitle;

    public int OffLineDays
    {
        get { return LastOffLineBefore / (24 * 60 * 60); }
    }

    public int CompareTo(GuildMemberDetailData other)
    {
        if (other.UnionAchievePoint != UnionAchievePoint)
            return other.UnionAchievePoint.CompareTo(UnionAchievePoint);
        if (other.ReputationPoint != ReputationPoint)
            return other.ReputationPoint.CompareTo(ReputationPoint);
        return Rank.CompareTo(other.Rank);
    }
}
