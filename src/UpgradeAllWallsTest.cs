/*
 * An empty MonoBehaviour that holds only the UpgradeKey string constant.
 */
using UnityEngine;
using Inv;
using Conf;

public class UpgradeAllWallsTest : MonoBehaviour
{
    /// <summary>
    /// 是否升级所有的墙
    /// </summary>
    public const string UpgradeKey = "UpgradeToggle";


}
