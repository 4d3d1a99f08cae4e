/*
 * Brings the player's empire castle troops onto the battlefield as reinforcements. In a battle
 * scene, Init copies the castle's military list, empties the castle and passes itself to the
 * battle manager's SmallCastleSendArmy. Each SendArmy call then adds the frame's deltaTime to a
 * timer and releases at most one unit each time the timer passes 0.5 seconds. The unit is counted,
 * recorded and followed by an AI update. Sending ends when the list is used up.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

public class SmallCastle : WOEObject
{
    protected EmpireBadge mEmpireBadge;
    const float SEND_ARMY_INTERVAL = 0.5f; // between two army's first sending, in seconds

    protected BattleSceneManager mBattleManager;

    protected int mSendArmyIndex;
    protected float mSendArmyTimer;

    protected List<ArmyData> mMilitaryList;

    protected MapPos mBirthPos;

    public override void Clear()
    {
        base.Clear();
        if (mEmpireBadge != null)
        {
            mEmpireBadge.Clear();
        }
    }

    public override void Init(ObjectData data)
    {
        this.uID= data.uniqueID;
        mLevel = 0;
        // Units are spawned at this map position, converted from the one-dimensional index in the
        // data.
        mBirthPos = WOEUtility.OneDimenToTwoDimen(data.leftTopPos, ObjectType.OT_Avatar);
        transform.position = WOEUtility.MapPosToWorldPos(mBirthPos, ObjectType.OT_Avatar);

        mBattleManager = WOECamera.instance.activeSceneManager as BattleSceneManager;

        mEmpireBadge = gameObject.AddComponent<EmpireBadge>();
        // The badge key joins "ES" and the data level; level 3 gives "ES3".
        string empireHead = "ES" + data.level;
        mEmpireBadge.Init(5.8f,empireHead);
        // Outside battle scenes no troops are copied and nothing is sent.
        if (mBattleManager != null)
        {
            mSendArmyIndex = 0;
            mSendArmyTimer = 0;
            mMilitaryList = new List<ArmyData>();
            foreach (ArmyData army in WOECamera.instance.buildSceneManager.empireCastle.militaryList)
                mMilitaryList.Add(army);
            WOECamera.instance.buildSceneManager.empireCastle.ConsumeAllArmy();
            mBattleManager.SmallCastleSendArmy(this);
        }
    }

    public override Vector3 GetAttackPosition(WOEObject obj, MapPos startPos)
    {
        ////dummy interface, should never called
        return Vector3.zero;
    }

    // return false when all troops sent
    public bool SendArmy()
    {
        // With a 0.02-second delta the timer first exceeds 0.5 on the 26th call. One unit is sent,
        // then 0.5 is subtracted so the leftover carries into the next interval.
        int housingSpace = 0;
        if (mMilitaryList.Count <= 0)
            return false;
        mSendArmyTimer += UnityEngine.Time.deltaTime;
        if (mSendArmyTimer > SEND_ARMY_INTERVAL)  
        {
            ArmyData armyData = mMilitaryList[mSendArmyIndex];
            // Exhausted entries are skipped. Reaching the end of the list reports that all troops
            // are sent.
            while (armyData.num <= 0)
            {
                mSendArmyIndex++;
                if (mSendArmyIndex == mMilitaryList.Count)
                    return false;
                armyData = mMilitaryList[mSendArmyIndex];
            }
            housingSpace = (int)BaseConf<AvatarConfManager>.Instance.GetData((WOEObjectID)armyData.avatar_id).housingSpace;
            // When the next unit would overflow the empire castle's housing space, the whole entry
            // is zeroed and true is returned. The next call moves on to later entries, which may
            // still fit.
            if (battleArmySpace + housingSpace > WOECamera.instance.buildSceneManager.empireCastle.housingSpace)
            {
                armyData.num = 0;
                return true;
            }
            battleArmySpace += housingSpace;
            AvatarData createdArmyData = new AvatarData((WOEObjectID)armyData.avatar_id, (int)armyData.level, mBirthPos, true);
            createdArmyData.isSuccor = true;
            WOECamera.instance.activeSceneManager.OnCreate(createdArmyData);
            mBattleManager.aliveArmyCount++;

			mBattleManager.RecordData(createdArmyData);

            //musn't remove this line, otherwise resulted in ai difference in next ai updating
            mBattleManager.UpdateAI();

            armyData.num--;
            mSendArmyTimer -= SEND_ARMY_INTERVAL;
        }
        return true;
    }
    /// <summary>
    /// Housing space already used by the units this castle has sent.
    /// </summary>
    private int battleArmySpace = 0;
}
