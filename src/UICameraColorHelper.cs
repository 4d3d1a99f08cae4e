/*
 * On Awake, sets this object's camera clear color to white for the PPS, CITY_UNION and JALVOLIA
 * sites and to black for every other site.
 */
using UnityEngine;

public class UICameraColorHelper : MonoBehaviour
{
    void Awake()
    {
        ReinitBackgroundColor();
    }

    void ReinitBackgroundColor()
    {
        // Needs a Camera component on the same GameObject.
        Camera cam = GetComponent<Camera>();
        PlatformConfig.SITE_ID site = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        if (site == PlatformConfig.SITE_ID.PPS || site == PlatformConfig.SITE_ID.CITY_UNION || site == PlatformConfig.SITE_ID.JALVOLIA)
        {
            cam.backgroundColor = Color.white;
        }
        else
        {
            cam.backgroundColor = Color.black;
        }
    }
}
