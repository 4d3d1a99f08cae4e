/*
 * An empty MonoBehaviour base class that EditDungeonMap and FixedAchievement derive from.
 */
using UnityEngine;


namespace DalsaVan {
    public class ILaunchpad : MonoBehaviour {

        
    }

}
