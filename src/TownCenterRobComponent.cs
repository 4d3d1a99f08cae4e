/*
 * Gives a town center two independent rob trackers, one for gold and one for food. Both use the
 * same total HP, so each hit drains both in proportion. Awake must run before Init. Robbed passes
 * the same HP and damage to each tracker, and neither has an animation.
 */
using UnityEngine;

public class TownCenterRobComponent : MonoBehaviour
{
    private ResourceRobComponent mGoldRob;
    private ResourceRobComponent mFoodRob;

    public int goldRobCount
    {
        get { return mGoldRob.robCount; }
    }

    public int foodRobCount
    {
        get { return mFoodRob.robCount; }
    }

    private void Awake()
    {
        mGoldRob = gameObject.AddComponent<ResourceRobComponent>();
        mFoodRob = gameObject.AddComponent<ResourceRobComponent>();
    }

    public void Init(int totalGoldRobCount, int totalFoodRobCount, int totalHP)
    {
        mGoldRob.Init(Resource.RESOURCE_Gold, totalGoldRobCount, totalHP);
        mFoodRob.Init(Resource.RESOURCE_Food, totalFoodRobCount, totalHP);
    }

    public void Clear()
    {
        mGoldRob.Clear();
        mFoodRob.Clear();
    }

    public void Robbed(int curHP, int damage)
    {
        mGoldRob.Robbed(curHP, damage);
        mFoodRob.Robbed(curHP, damage);
    }
}
