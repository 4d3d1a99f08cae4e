/*
 * Keeps the list of building acceleration periods and computes how much a time-based process is
 * shortened by them. The list is loaded either through OnLoginAccBuildingDataReceived or by
 * GetAccelerateItemsFromServer, whose reply arrives in snsReceived. PurchaseAccelerateTime sends a
 * purchase; a successful reply updates gems, merges the new period into the list and applies it to
 * the remembered building. The time helpers intersect a process's interval with an acceleration
 * period and count the overlap at ratio speed, all in integer server time.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Conf;

public class ProductiveManager : MonoBehaviour
{
    /// <summary>
    /// Null until loaded. While it is null, GetAccelerateItem returns null, and
    /// CheckAndSetPurchaseData expects it to be set.
    /// </summary>
    private List<AccelerateData> accelerateDatas;
    /// <summary>
    /// Called on every list reply and never cleared.
    /// </summary>
    private Action<int> evtOnLoadedItems;
    private Action<int> evtOperateInfo;
    /// <summary>
    /// Building of the last purchase; a reply reaches the building only if its toGuid matches this
    /// one.
    /// </summary>
    private WOEBuilding mSvBld;

    private static ProductiveManager _instance = null;
    public static ProductiveManager Instance
    {
        get
        {
            if (null == _instance && UISingletonManager.IsCreated)
            {
                _instance = UISingletonManager.Instance.Singleton<ProductiveManager>();
            }
            return _instance;
        }
    }

    #region SNS GAMECODE

    void Start()
    {
        // Registers for all proxy replies; snsReceived picks out the two event types it handles.
        NSSnsProxy.SnsReceived eHandler = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(eHandler,false);
    }

    /// <summary>
    /// Get and Save the buildings' info from server.
    /// </summary>
    public void GetAccelerateItemsFromServer(Action<int> callBack)
    {
        evtOnLoadedItems = callBack;
        SendGetAccelerateItems();
    }

    /// <summary>
    /// Return the AccelerateData which has the right BuildingID in accelerateDatas.
    /// </summary>
    /// <param name="uid">the id of the building which need the acceleration effect.</param>
    /// <returns>data if find one.</returns>
    public AccelerateData GetAccelerateItem(int uid)
    {
        if (null == accelerateDatas)
            return null;

        // Accelerations are reported only while the build scene is active; elsewhere this returns
        // null.
        if (!(WOECamera.instance.activeSceneManager is BuildSceneManager))
            return null;

        foreach (AccelerateData data in accelerateDatas)
        {
            if (uid != data.toGuid)
                continue;
            return data;
        }

        return null;
    }

    /// <summary>
    /// Purchase a component of AccelerateData，which AccelerateTime equals last time.
    /// </summary>
    public void PurchaseAccelerateTime(WOEBuilding bld, ProType type, int lv, Action<int> callEvt)
    {
		SnsGameManager.instance.BindAllSendData ();
        mSvBld = bld;
        PurchaseAccelerateEvent evt = new PurchaseAccelerateEvent();
        evt.SetData(mSvBld.uID, (int)type, lv);
        NSSnsProxy.Instance.addToSendQueue(evt);
        // The callback is stored after queuing and cleared after its first successful reply. A
        // failed reply leaves it in place and calls nothing.
        evtOperateInfo = callEvt;
    }

    /// <summary>
    /// receive protocol data.
    /// </summary>
    /// <param name="evt">event model.</param>
    /// <returns>message destroy flag(true:destroy).</returns>
    public bool snsReceived(object evt)
    {
        GetAccelerateBuildingsEvent listEvt = null;
        PurchaseAccelerateEvent purchaseEvt = null;
        AccelerateData data = null;

        if (evt is GetAccelerateBuildingsEvent)
        {
            listEvt = evt as GetAccelerateBuildingsEvent;
            SetAccBuildingDatas(listEvt);

            if (null != evtOnLoadedItems)
            {
                evtOnLoadedItems(listEvt.CodeErr);
            }
        }
        else if (evt is PurchaseAccelerateEvent)
        {
            purchaseEvt = evt as PurchaseAccelerateEvent;
            if (0 == purchaseEvt.CodeErr)
            {
                data = purchaseEvt.Data;
                // The gem total comes from the server's reply, not from a local subtraction.
                PlayerManager.instance.Player.InitGem(purchaseEvt.LeftGem);
                // The list is merged before the building is updated. The building receives the
                // reply's object itself, not the merged list entry.
                CheckAndSetPurchaseData(data);
                SetAccToBuilding(data);

                if(null != evtOperateInfo)
                {
                    evtOperateInfo(purchaseEvt.CodeErr);
                    evtOperateInfo = null;
                }
            }
            else
            {
            }
          
        }

        return true;
    }

    #region private methods
    public class Segment
    {
        #region 变量
        public int start;
        public int end;
        #endregion

        #region 属性
        public static Segment NewSegment
        {
            get
            {
                Segment seg = null;
                seg = new Segment();
                return seg;
            }
        }
        #endregion

        #region 方法
        private Segment()
        {
            start = 0;
            end = 0;
        }

        /// <summary>
        /// 两条线段求交集
        /// </summary>
        public static Segment LineIntersection(int oneStart, int oneEnd, int twoStart, int twoEnd)
        {
            // The intersection runs from the later start to the earlier end; for (0,10) and (5,20)
            // it is 5..10. Disjoint ranges give an end before the start, which Length reports as
            // 0.
            Segment intersection = NewSegment;
            intersection.start = oneStart > twoStart ? oneStart : twoStart;
            intersection.end = oneEnd > twoEnd ? twoEnd : oneEnd;
            return intersection;
        }

        public int Length
        {
            get
            {
                int len = 0;
                len = end - start;
                len = len > 0 ? len : 0;
                return len;
            }
        }
        #endregion
    }

    /// <summary>
    /// 区间 start~end 的时间减速 startTime~endTime 部分需要加倍，返回最终的增量时间。
    /// </summary>
    /// <param name="startTime">起始时间</param>
    /// <param name="endTime">结束时间</param>
    /// <param name="ratio">倍率</param>
    /// <param name="data">加速数据</param>
    /// <param name="bScale">是否需要缩放</param>
    /// <returns>加速时间</returns>
    public int GetAccTime(int startTime, int endTime, int ratio, AccelerateData data, bool bScale)
    {
        int time = 0;
        int addTime = 0;
        Segment seg = null;

        // No acceleration is counted when there is no period or when the ratio is 1 or less.
        if (null == data || ratio <= 1)
            return 0;

        seg = Segment.LineIntersection(startTime, endTime, data.startTime, data.endTime);

        if (seg.Length > 0)
        {
            // time runs from the start of the overlap to the end of the queried range. For
            // startTime 100, endTime 200 and a period of 150..300, the overlap is 150..200 and
            // time is 50. With ratio 2 and scaling, integer division makes it 25.
            time = endTime - seg.start;

            if (bScale)
            {
                time /= ratio;
            }
            
            // Capped at the overlap length, so the result is never more than the accelerated span.
            addTime = (time > seg.Length) ? seg.Length : time;
        }

        return addTime;
    }

    public int GetCurAccTime(int startTime, int ratio, AccelerateData data)
    {
        int curTime = 0;
        int addTime = 0;

        curTime = DalteRen.instance.GetIntServerTime();
        // Unscaled: counts the accelerated time elapsed from startTime up to the current server
        // time.
        addTime = GetAccTime(startTime, curTime, ratio, data, false);
        return addTime;
    }

    public int GetTrainTime(int startTime, int realTime, int ratio, AccelerateData data)
    {
        int addTime = 0; 
        int passTime = 0;

        // Scaling by ratio turns the real duration into how long it actually runs inside the
        // period. With startTime 100, realTime 100, ratio 2 and a period of 150..300, passTime is
        // 25 and the result is 100 - 25 = 75: 50 units at normal speed plus 25 at double speed.
        passTime = GetAccTime(startTime, startTime + realTime, ratio, data, true);
        addTime = realTime - passTime * (ratio - 1);
        return addTime;
    }

    /// <summary>
    /// 得到剩余时间（减速倍率评估时间）
    /// </summary>
    /// <param name="startTime">开始时间</param>
    /// <param name="realTime">实际时间</param>
    /// <param name="ratio">倍率</param>
    /// <param name="data">加速数据</param>
    /// <returns>剩余时间</returns>
    public int GetLeftTime(int startTime, int realTime, int ratio, AccelerateData data)
    {
        int curTime = 0;
        int addTime = 0;
        int leftTime = 0;

        // This reading and the one inside GetCurAccTime are separate calls to the server clock.
        curTime = DalteRen.instance.GetIntServerTime();

        addTime = GetCurAccTime(startTime, ratio, data);

        // Elapsed time counts once, and each accelerated unit counts ratio - 1 more. With
        // startTime 100, realTime 100, ratio 2, a period of 150..300 and server time 170, elapsed
        // is 70 and accelerated is 20, so 100 - 70 - 20 = 10 remain.
        leftTime = realTime - (curTime - startTime);
        leftTime -= (ratio - 1) * addTime;

        return leftTime;

    }
    private void SendGetAccelerateItems()
    {
        GetAccelerateBuildingsEvent evt = new GetAccelerateBuildingsEvent();
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    private void SetAccBuildingDatas(GetAccelerateBuildingsEvent evt)
    {
        OnLoginAccBuildingDataReceived(evt.AccData);
    }

    private void SetAccToBuilding(AccelerateData data)
    {
        if (null == mSvBld || data.toGuid != mSvBld.uID)
            return;

        mSvBld.SetAccelerateData(data);
    }

    private void CheckAndSetPurchaseData(AccelerateData newData)
    {
        bool bExist = false;
        // A reply without a start time is stamped with the current server time.
        if (newData.startTime <= 0)
        {
            newData.startTime = (int)DalteRen.instance.GetServerTime();
        }

        // An existing entry for the same building takes only the new end time and keeps its own
        // start; otherwise the reply's object is appended.
        foreach (AccelerateData data in accelerateDatas)
        {
            if (newData.toGuid != data.toGuid)
                continue;

            data.endTime = newData.endTime;
            bExist = true;
            break;
        }

        if (!bExist)
        {
            accelerateDatas.Add(newData);
        }
    }

    #endregion
    #endregion

    #region Inter interface of scripts
    /// <summary>
    /// Init the data about AccelerateData.
    /// </summary>
    /// <param name="dt">List of AccelerateData.</param>
    public void OnLoginAccBuildingDataReceived(List<AccelerateData> dt)
    {
        // Stores the given list reference itself; no copy is made.
        accelerateDatas = dt;
    }
    #endregion
}
