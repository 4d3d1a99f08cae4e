/*
 * A group of troops of one kind and level housed in the empire castle as reinforcement, in the
 * form the server keeps them (castle_soldiers).
 */

public class ReinforceArmy
{
    public int avatar_id;
    public int level;
    public int num;

    public ReinforceArmy() { }

    public ReinforceArmy(ArmyData d)
    {
        avatar_id = d.avatar_id;
        level = d.level;
        num = d.num;
    }
}
