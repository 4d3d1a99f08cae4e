/*
 * Asks the server whether the world battle reward applies and passes the answer to an optional UI
 * refresh callback.
 */
using UnityEngine;

public class CheckWorldBattleRewardEvent : NSSnsEvent
{
	
    string api_name = "api.checkWorldBattleReward";

    BOGetDailyAward.ReflushUI flushUIFuc;


	public CheckWorldBattleRewardEvent() { }
	public CheckWorldBattleRewardEvent(BOGetDailyAward.ReflushUI delegateFuc) 
	{
		flushUIFuc=delegateFuc;
	}
	public override void encode() { base.encode(); }

	public override void decode() { base.decode(); }

    public void setData()
    {
    
        addJsonData("api_name", api_name);
       
    }

    public void getData()
    {
        // Any nonzero code counts as true and code 0 as false; the callback runs only when one was
        // given to the second constructor.
        int nCode = System.Convert.ToInt32(RecvData["code"]);
        bool isGetAwardDay=nCode==0?false:true;
        if (flushUIFuc!= null)
        {
            flushUIFuc(isGetAwardDay);          
        }
    }

}
