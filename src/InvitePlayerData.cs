/*
 * Plain record of an invitable player: id, nickname, reputation and experience.
 */

public class InvitePlayerData
{
    public string UID;
    public string NickName;
    public int ReputationPoint;
    public int Exp;
}
