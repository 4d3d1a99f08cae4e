/*
 * Wraps a ResourceRobComponent for a resource collector. After each robbery it reduces the
 * collector's remaining stored amount, floored at zero, and moves lastClearTime so the stored
 * amount stays consistent. Awake creates the inner component, so Init and Robbed depend on Awake
 * having run.
 */
using UnityEngine;

public class CollectorRobComponent : MonoBehaviour
{
    private ResourceCollectorData mData;
    private ResourceRobComponent mRob;
    private int mCurCapacity;

    public int robCount
    {
        get { return mRob.robCount; }
    }

    private void Awake()
    {
        mRob = gameObject.AddComponent<ResourceRobComponent>();
    }

    public void Init(ResourceCollector collector, int totalRobCount, int curCapacity)
    {
        mData = collector.BuildingData as ResourceCollectorData;
        mRob.Init(collector.collectResource, totalRobCount, collector.totalHP, collector.anim);
        mCurCapacity = curCapacity;
    }

    public void Clear()
    {
        mRob.Clear();
    }
    
    public void Robbed(int curHP, int damage)
    {
        int plunderedNum = mRob.Robbed(curHP, damage);
        mCurCapacity -= plunderedNum;
        mCurCapacity = System.Math.Max(0, mCurCapacity);

        ResourceCollector collector = gameObject.GetComponent<ResourceCollector>();
        if (collector != null)
        {
            // Works out how long production would take to refill the remaining amount. For
            // example, 500 left at scale 1 and rate 1000 gives 500 * 3600 / 1000 = 1800 seconds,
            // and lastClearTime is set that far before server time.
            int fullSeconds = Mathf.CeilToInt(mCurCapacity * 3600 / (collector.productionScale * collector.productionRate));
            int curTime = (int)DalteRen.instance.GetServerTime();
            int startTime = curTime - fullSeconds;
            mData.lastClearTime = startTime;
        }
    }
}
