/*
 * Records a battle into the shared battle data and plays it back frame by frame in FixedUpdate,
 * using a fixed-update counter as the clock. Recording stores the random seed, object records and
 * time-stamped events. Playback resets the counter and seed, recreates each object when the
 * counter reaches its release time, then replays rename, destroy, target and multi-target events.
 * StartRecord must come before SetRecordData, SetRecordEvent and SetBattleResult, which otherwise
 * do nothing. StartReplay needs a ReplaySceneManager as the active scene manager, and playback
 * ends by itself after BattleTime frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using SgJson;
using UnityEngine;

public class ReplayManager : MonoBehaviour
{
    public const int MaxTolerateFrame = 5;

    public static float sToleranceDistance = 0.5f;

    /// <summary>
    /// Copied into the battle data at StartRecord; a value above 0 sets hasSearchPos.
    /// </summary>
    public static int sUsedSearchPos = 1;

    /// <summary>
    /// While true, FixedUpdate advances the counter that stamps recorded events.
    /// </summary>
    bool isRecording = false;

    public bool isReplay;

    /// <summary>
    /// Index of the next RecordData to recreate during playback; it is also passed to replayUpdate
    /// as the released count.
    /// </summary>
    private int currentRecordNo = 0;

    public bool hasRcEvents = false;

    public bool hasSearchPos = false;

    /// <summary>
    /// Counts fixed updates since StartRecord or StartReplay, so recorded release times and
    /// playback frames use the same units.
    /// </summary>
    private int mFixedUpdateCount = 0;
    /// <summary>
    /// Playback length in frames, taken from BattleTime; playback ends once the counter passes it.
    /// </summary>
    private int mReplayFrameCountTotal = 0;

    private int currentEventNo = 0;

    /// <summary>
    /// One cursor into battleReplayEvents per event kind, so each pass walks the whole list at its
    /// own pace and acts only on its own kind.
    /// </summary>
    private int replayRenameUidEventNo = 0;
    private int replayTargetEventNo = 0;
    private int replayDestroyEventNo = 0;
    private int replayMultiTargesEventNo = 0;

    /// <summary>
    /// 延迟一帧，是为了播放产生target事件之前一帧，目标的移动岑位置已经同步
    /// </summary>
    private int replayTargetDelay = 1;

    /// <summary>
    /// Battle data being recorded or replayed, taken from PlayerManager at StartRecord or
    /// StartReplay and null before then.
    /// </summary>
    private BattleData ptrBattleData = null;

    public delegate void ReplayComplete();
    public ReplayComplete replayComplete;

    public delegate void ReplayStart();
    public ReplayStart replayStart;

    public delegate void ReplayUpdate(int leftTime, int releasedArmy);
    public ReplayUpdate replayUpdate;

    private static ReplayManager _instance;
    public static ReplayManager instance
    {
        get
        {
            return _instance;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // Only the first instance becomes the singleton and registers the parser; later instances
        // are not reachable through instance.
        if (null != _instance)
        {
            return;
        }

        _instance = this;

        // Lets JSON deserialization build the right RecordEvent subtype from msgType.
        JsonDataReflector.Instance.RegisterCustomParser(typeof(RecordEvent), DeserializeCustomRecordEvent);
    }

    public int fixedUpdateCount
    {
        get
        {
            return mFixedUpdateCount;
        }
    }

    void FixedUpdate()
    {
		if (isReplay)
        {
			if (null != replayUpdate)
			{
                // Frames left, clamped at 0; with 3000 total frames at frame 1000 and a 0.02 s
                // fixed step, leftTime is ceil(2000 × 0.02) = 40 seconds.
                int leftFrameCount = Mathf.Clamp(mReplayFrameCountTotal - mFixedUpdateCount, 0, mReplayFrameCountTotal - mFixedUpdateCount);
                replayUpdate(Mathf.CeilToInt(leftFrameCount * Time.deltaTime), currentRecordNo);
			}

            // Records must be ordered by ReleaseTime: the loop stops at the first record not due
            // this frame, and one whose ReleaseTime has already passed is never created and holds
            // back all later ones.
            while (currentRecordNo < ptrBattleData.BattleReplayData.Count)
            {
                RecordData data = (RecordData)ptrBattleData.BattleReplayData[currentRecordNo];
                if (mFixedUpdateCount == data.ReleaseTime)
                {
                    WOECamera.instance.activeSceneManager.OnCreate((ObjectData)data.data);
                    (WOECamera.instance.activeSceneManager as ReplaySceneManager).UpdateAI();
                    ++currentRecordNo;
                }
                else
                {
                    break;
                }
            }

            // Events replay only when the game settings enable recorded events.
            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasRecordEvent && ptrBattleData.battleReplayEvents.Count > 0)
            {
                ReplaySceneManager sceneMgr = WOECamera.instance.activeSceneManager as ReplaySceneManager;
                // Each loop takes every event released up to this frame; events of other kinds
                // still advance this cursor.
                while (replayRenameUidEventNo < ptrBattleData.battleReplayEvents.Count)
                {
                    RecordEvent evt = ptrBattleData.battleReplayEvents[replayRenameUidEventNo];
                    if (mFixedUpdateCount < evt.releaseTime)
                    {
                        break;
                    }

                    if (evt is RenameHeroEvent)
                    {
                        RenameHeroEvent entity = evt as RenameHeroEvent;
                        // 修正战报数据
                        sceneMgr.FixedHeroUids(entity);
                    }
                    ++replayRenameUidEventNo;
                }

                while (replayDestroyEventNo < ptrBattleData.battleReplayEvents.Count)
                {
                    RecordEvent evt = ptrBattleData.battleReplayEvents[replayDestroyEventNo];
                    if (mFixedUpdateCount < evt.releaseTime)
                    {
                        break;
                    }

                    if (evt is ChangeStateEvent)
                    {
                        ChangeStateEvent entity = evt as ChangeStateEvent;
                        MessageRouter.instance.SendReplayDestroyMessage(entity.recvier, entity.sender, 0f);
                    }
                    ++replayDestroyEventNo;
                }

                while (replayTargetEventNo < ptrBattleData.battleReplayEvents.Count)
                {
                    RecordEvent evt = ptrBattleData.battleReplayEvents[replayTargetEventNo];
                    // Target events fire replayTargetDelay frames after release, so an event
                    // stamped at frame 100 fires at frame 101.
                    if (mFixedUpdateCount < evt.releaseTime + replayTargetDelay)
                    {
                        break;
                    }

                    if (evt is ChangeTargetEvent)
                    {
                        ChangeTargetEvent entity = evt as ChangeTargetEvent;
                        float x = 0.0f;
                        // Missing coordinates default to 0, and a non-numeric string makes
                        // float.Parse throw.
                        if (!string.IsNullOrEmpty(entity.x))
                        {
                            x = float.Parse(entity.x, CultureInfo.InvariantCulture);
                        }
                        float z = 0.0f;
                        if (!string.IsNullOrEmpty(entity.z))
                        {
                            z = float.Parse(entity.z, CultureInfo.InvariantCulture);
                        }
                        MessageRouter.instance.SendReplayChangedTargetMessage(entity.rover, entity.recvier, entity.recvier, x, z, 0f);
                    }
                    ++replayTargetEventNo;
                }


                while (replayMultiTargesEventNo < ptrBattleData.battleReplayEvents.Count)
                {
                    RecordEvent evt = ptrBattleData.battleReplayEvents[replayMultiTargesEventNo];
                    if (mFixedUpdateCount < evt.releaseTime + replayTargetDelay)
                    {
                        break;
                    }

                    if (evt is ChangeMultiTargetsEvent)
                    {
                        ChangeMultiTargetsEvent entity = evt as ChangeMultiTargetsEvent;

                        // Only HellTower and SlimeTower objects take multi-target events; other
                        // objects, and a null result, are ignored.
                        var ptrSelf = WOECamera.instance.activeSceneManager.GetObjectFromID(entity.recvier, false);
						
						var ptrHell = ptrSelf as HellTower;
						if (null != ptrHell)
						{
							ptrHell.SetReplayTargets(entity);
						}
						else
						{
							var ptrBoss = ptrSelf as SlimeTower;
							if (null != ptrBoss)
							{
								ptrBoss.SetReplayTargets(entity);
							}
						}
                    }
                    ++replayMultiTargesEventNo;
                }
            }
            
            // The counter advances after processing, so frame BattleTime is still processed and
            // EndReplay runs on that same call.
            ++mFixedUpdateCount;
            if (mFixedUpdateCount > mReplayFrameCountTotal)
            {
                EndReplay();
            }
        }

        // Recording advances the same counter, so SetRecordEvent stamps events with the number of
        // fixed updates since StartRecord.
        if (isRecording)
        {
            ++mFixedUpdateCount;
        }
    }

    public void StartRecord()
    {
        isRecording = true;
        ptrBattleData = PlayerManager.instance.battleData;
        // The lists are cleared so each recording starts empty; the seed taken from server time is
        // stored with the battle, and StartReplay sets it again.
        ptrBattleData.BattleReplayData.Clear();
        ptrBattleData.RandSeed = (int)DalteRen.instance.GetServerTime();
        ptrBattleData.UsedRearchPos = sUsedSearchPos;
        hasSearchPos = ptrBattleData.UsedRearchPos > 0 ? true : false;
        ptrBattleData.battleReplayEvents.Clear();
        DalteRen.instance.SetBattleTime();
        mFixedUpdateCount = 0;
        RandomManager.instance.seed = ptrBattleData.RandSeed;
    }

    public void SetRecordData(RecordData data)
    {
        if (isRecording)
        {
            ptrBattleData.BattleReplayData.Add(data);
        }
    }

    public void SetRecordEvent(RecordEvent evt)
    {
        if (isRecording)
        {
            // Overwrites any release time the event already carried with the current frame.
            evt.releaseTime = instance.fixedUpdateCount;
            ptrBattleData.battleReplayEvents.Add(evt);
        }
    }

    public void EndRecord()
    {
        isRecording = false;
    }

    public void StartReplay()
    {
        ReplaySceneManager sceneMgr = WOECamera.instance.activeSceneManager as ReplaySceneManager;
        sceneMgr.StartBattle();

        if (null != replayStart)
        {
            replayStart();
        }
        ptrBattleData = PlayerManager.instance.battleData;
        sceneMgr.replayResult = ptrBattleData.battleResult;
        // BattleTime is used as the playback length in frames.
        mReplayFrameCountTotal = ptrBattleData.BattleTime;
        RandomManager.instance.seed = ptrBattleData.RandSeed;
        isReplay = true;
        DalteRen.instance.SetReplayTime();
        currentRecordNo = 0;
        mFixedUpdateCount = 0;
        // Event cursors and hasRcEvents are reset only when the battle carries events; FixedUpdate
        // skips event playback for an empty list.
        if(ptrBattleData.battleReplayEvents.Count > 0)
        {
            replayRenameUidEventNo = 0;
            replayTargetEventNo = 0;
            replayDestroyEventNo = 0;
            replayMultiTargesEventNo = 0;
            hasRcEvents = true;
            hasSearchPos = ptrBattleData.UsedRearchPos > 0 ? true : false;
        }
    }

    public void EndReplay()
    {
        (WOECamera.instance.activeSceneManager as ReplaySceneManager).EndBattle();
        // Clearing isReplay stops FixedUpdate playback; replayComplete listeners run after the
        // scene's EndBattle.
        isReplay = false;
        hasRcEvents = false;
        if (null != replayComplete)
        {
            replayComplete();
        }
        try
        {
            FixedReplayResult();
        }
        catch (Exception)
        {
        }
    }

    public void OnClickReplayReturn()
    {
        EndReplay();
    }

    public void SetBattleResult(int star, int damageRatio)
    {
        // The result is stored only while recording; StartReplay later hands it to the scene as
        // replayResult.
        if (isRecording)
        {
            ptrBattleData.battleResult = new BattleResult();
            ptrBattleData.battleResult.star = star;
            ptrBattleData.battleResult.damageRatio = damageRatio;
        }
    }

    private void FixedReplayResult()
    {

    }


    private RecordEvent DeserializeCustomRecordEvent(Hashtable jsDt)
    {
        RecordEvent.MType m_type = RecordEvent.MType.ChangeState;
        RecordEvent entity = null;
        int msgType = 0;
        // Reads msgType as an integer and builds the matching subtype; a value matching none of
        // the four kinds returns null.
        msgType = Convert.ToInt32(jsDt["msgType"]);
        m_type = (RecordEvent.MType)(msgType);

        if (m_type == RecordEvent.MType.ChangeTarget)
        {
            entity = JsonDataReflector.Instance.getCustomObjectFromJsonData<ChangeTargetEvent>(jsDt);
        }
        else if (m_type == RecordEvent.MType.ChangeState)
        {
            entity = JsonDataReflector.Instance.getCustomObjectFromJsonData<ChangeStateEvent>(jsDt);
        }
        else if (m_type == RecordEvent.MType.RenameHeroUid)
        {
            entity = JsonDataReflector.Instance.getCustomObjectFromJsonData<RenameHeroEvent>(jsDt);
        }
        else if (m_type == RecordEvent.MType.ChangeMultiTargets)
        {
            entity = JsonDataReflector.Instance.getCustomObjectFromJsonData<ChangeMultiTargetsEvent>(jsDt);
        }

        return entity;
    }

    public CryptoIntVar AddBlessingAttack(WOEObject obj, int atk)
    {
        // Passes straight through to BlessingItemManager, as do the two methods below.
        return BlessingItemManager.Instance.AddBlessingAttack(obj, atk);
    }

    public CryptoIntVar AddBlessingHP(WOEObject obj, int hp)
    {
        return BlessingItemManager.Instance.AddBlessingHP(obj, hp);
    }

    public CryptoIntVar AddBlessingAnti(WOEObject obj, int type, WOEObjectID tgtId = WOEObjectID.ID_None)
    {
        return BlessingItemManager.Instance.AddBlessingAnti(obj, type, tgtId);
    }

    private System.Collections.Generic.Dictionary<BlessingItemManager.ItemPlace, System.Collections.Generic.List<BlessingItemData>> dicAttBlessingItems = null;
    private System.Collections.Generic.Dictionary<BlessingItemManager.ItemPlace, System.Collections.Generic.List<BlessingItemData>> dicDefBlessingItems = null;

    bool isBleesingOpen = false;
}
