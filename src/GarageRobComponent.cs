/*
 * Thin wrapper that adds a ResourceRobComponent in Awake and gives it the storage building's
 * resource, rob total, HP and animation. Robbed discards the plundered amount the inner component
 * returns.
 */
using UnityEngine;

public class GarageRobComponent : MonoBehaviour
{
    private ResourceRobComponent mRob;

    public int robCount
    {
        get { return mRob.robCount; }
    }

    private void Awake()
    {
        mRob = gameObject.AddComponent<ResourceRobComponent>();
    }
    
    public void Init(ResourceGarage garage, int totalRobCount)
    {
        mRob.Init(garage.storageResource, totalRobCount, garage.totalHP, garage.anim);
    }

    public void Clear()
    {
        mRob.Clear();
    }
    
    public void Robbed(int curHP, int damage)
    {
        mRob.Robbed(curHP, damage);
    }
}
