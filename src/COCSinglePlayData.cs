/*
 * Keeps the player's single-player stage state and the best star count earned per stage.
 * UpdateSingleStart stores a new result, keeping only improvements, and returns the newly gained
 * stars. GetData and GetStar look entries up by id in challenge_data and return null or 0 when
 * there is none.
 */
using System.Collections.Generic;

public class SingleChallengeData
{
    [SgJson.ServerName("id")]
    public string challenge_id;

    public int star;
    public SingleChallengeData()
    {
        challenge_id = string.Empty;
    }
}

//玩家的单人data
public class SinglePlayData
{
    public string mCurrentStage;

    public int mCurrentEnergy;

    public int mMaxEnergy;

    public int mLastRecoverTime;

    public int mServerRecoverInterval;//服务器间隔时间

    public List<SingleChallengeData> challenge_data;
    public List<SingleChallengeData> level_data;

    //增加单人关卡数据，返回成功的星数
    public int UpdateSingleStart(string challenge_id, int star){

        // Only gained stars are returned: a stage stored with 1 star and replayed with 3 returns 2
        // and stores 3, while a replay with 1 or 2 returns 0 and leaves the stored value.
        int rstStar = 0;
        //好，进入单人关的数据，就是只存覆盖自己玩过的关卡的星数
        if (challenge_data == null)
        {
            challenge_data = new List<SingleChallengeData>();
        }
        bool bFind = false;
        for (int j = 0; j < challenge_data.Count; j++)
        {
            SingleChallengeData sd = challenge_data[j];
            //找到就更新自己的，没找到就新增
            if (challenge_id == sd.challenge_id)
            {
                bFind = true;
                if (sd.star < star)
                {
                    rstStar = star - sd.star;
                    sd.star = star;
                }
                break;
            }
        }
        // A stage seen for the first time is added, and all of its stars count as gained.
        if (!bFind)
        {
            SingleChallengeData data = new SingleChallengeData();
            data.challenge_id = challenge_id;
            data.star = star;
			rstStar = star;
            challenge_data.Add(data);
        }

        return rstStar;
    }
    
    /// <summary>
    /// Returns the stored entry itself, so changes to it alter challenge_data.
    /// </summary>
    public SingleChallengeData GetData( string challenge_id ) {
        if ( challenge_data == null ) {
            return null;
        }
        for ( int i = 0; i < challenge_data.Count; i++ ) {
            if ( challenge_id == challenge_data[i].challenge_id ) {
                return challenge_data[i];
            }
        }
        return null;
    }

    public int GetStar(string challenge_id)
    {
        if (challenge_data == null)
        {
            return 0;
        }
        for (int i = 0; i < challenge_data.Count; i++)
        {
            if (challenge_id == challenge_data[i].challenge_id)
            {
                return challenge_data[i].star;
            }
        }

        return 0;
    }
}
