/*
 * A static rewards information popup: Open places the prefab under the given root, and OK destroys
 * it.
 */
using UnityEngine;

namespace EWar
{
    public class EWarRewardsInfo : MonoBehaviour
    {
        public static void Open(Transform tRoot)
        {
            EWarRewardsInfo prefab = PrefabAssets.Instance.ewarPfbs.pfbRewardsInfo;
            EWarRewardsInfo obj = Instantiate(prefab) as EWarRewardsInfo;
            obj.transform.SetParent(tRoot);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }

        public void OnOKClick()
        {
            GameObject.Destroy(gameObject);
        }
    }
}
