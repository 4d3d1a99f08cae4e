/*
 * Sends soldiers to another player through "unionwar.sendSoldier". SetSoldierArgs adds the
 * receiver and army, asks the build scene for the affected camp, and also sends that camp's data
 * with empty army entries removed. OnReceived then passes the reply code back to that camp. Data
 * and SoldierID expose the parsed reply and the army id used.
 */
using System.Collections;
using System.Collections.Generic;
using SgJson;

public class EWarSendSoldierEvent : NSSnsEvent
{
    public class SoldierData
    {
        public int code;
        public string uid = string.Empty;
        public List<EWarData.EWarArmy> castle_soldiers;
    }

    private const string                                api_name = "unionwar.sendSoldier";

    private MilitaryCamp                                mCamp = null;
    private EWarSendSoldierEvent.SoldierData            mData = null;
    /// <summary>
    /// Stays Archer until SetSoldierArgs stores the real army id.
    /// </summary>
    private WOEObjectID                                 mArmyId = WOEObjectID.AID_Archer;

    public EWarSendSoldierEvent()
    {
    }

    public MilitaryCamp TargetMilitaryCamp
    {
        get { return mCamp; }
    }

    public void SetSoldierArgs(string tgtUid, Hashtable army, WOEObjectID aid)
    {
        addJsonData("receive_id", tgtUid);
        addJsonData("soldier_data", army);

        // PredeletedArmy may return null, in which case no "target_build" key is sent and
        // OnReceived skips the camp update.
        mCamp = WOECamera.instance.buildSceneManager.PredeletedArmy(aid);

        if (null != mCamp)
        {
            MilitaryCampData castle = mCamp.BuildingData as MilitaryCampData;

            // Some times, the castle_soldiers will contains army num == 0 . . . . .
            for (int i=castle.militaryList.Count-1; i >= 0; --i)
            {
                if (castle.militaryList[i].num <= 0)
                {
                    castle.militaryList.RemoveAt(i);
                }
            }
            Hashtable hashtb = JsonDataReflector.Instance.getJsonDataFromObject(castle);
            addJsonData("target_build", hashtb);
        }
        
        mArmyId = aid;
    }

    /// <summary>
    /// Reading Data here parses and caches the reply, and its code goes to RecalculateDonateArmy
    /// for the camp chosen in SetSoldierArgs.
    /// </summary>
    public override void OnReceived()
    {
        base.OnReceived();

        if (null != TargetMilitaryCamp)
        {
            TargetMilitaryCamp.RecalculateDonateArmy(Data.code);
        }
    }

    public EWarSendSoldierEvent.SoldierData Data
    {
        get
        {
            if (mData == null)
            {
                mData = JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarSendSoldierEvent.SoldierData>(RecvData);
            }  

            return mData;
        }
    }

    public WOEObjectID SoldierID
    {
        get { return mArmyId; }
    }
}
