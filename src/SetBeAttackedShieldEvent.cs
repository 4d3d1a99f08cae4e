/*
 * Reports the star and score of an attack on the opponent: SetData stores both values, and encode
 * writes them with the opponent's uid and a world-battle flag into SendData. The static helpers
 * write the same four fields into any Hashtable.
 */
using UnityEngine;
using System.Collections;

public class SetBeAttackedShieldEvent : NSSnsEvent
{
    protected string api_name = "battle.beAttackedShield";
    /// <summary>
    /// Both stay -1 unless SetData is called before encode.
    /// </summary>
    private int mStar = -1;
    private int mScore = -1;

    public SetBeAttackedShieldEvent()
    {
    }

    public void SetData(int star, int score)
    {
        mStar = star;
        mScore = score;
    }

    public override void encode()
    {
        base.encode();

        int star = 0;
        int score = 0;
        star = mStar;
        score = mScore;
        SetBeAttackedShield(SendData, star, score);
    }

    public override void decode()
    {
        base.decode();
    }

    public void getData()
    {
    }


    public static Hashtable NewBeAttackedShield(int star, int score)
    {
        Hashtable data = new Hashtable();
        SetBeAttackedShield(data, star, score);
        return data;
    }

    public static void SetBeAttackedShield(Hashtable rcHs, int star, int score)
    {
        rcHs.Add("uid", PlayerManager.instance.Opponent.GUID);
        rcHs.Add("star", star);
        rcHs.Add("score", score);
        // Sent as 1 or 0 rather than as a boolean.
        int flag = SnsGameManager.instance.isWorldBattle ? 1 : 0;
        rcHs.Add("is_world_battle", flag);
    }
}
