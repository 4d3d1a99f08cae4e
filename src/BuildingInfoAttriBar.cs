/*
 * Builds and fills one attribute row of a building info panel: an icon, a text label and one or
 * two filled bars. Every static factory clones a prefab through Internal_CreateInstance, then
 * calls one of the two Init overloads, and most of them build the label text first. Those that
 * build text share one rule for the separator, which reads the site ID from AssetsHelper's server
 * config on every call. Bar rates come either straight from the caller or from GetRate, and
 * upgrade rows add a second bar for the next value.
 */
using UnityEngine;

public class BuildingInfoAttriBar : MonoBehaviour {
    /// <summary>
    /// Separator placed between the attribute name and its value; for three site IDs the factories
    /// append a space to it.
    /// </summary>
    const string DescSplit = ":";

    public UISprite icon;
    public UILabel description;
    public UIFilledSprite progressBar;
    /// <summary>
    /// Second bar for the value after an upgrade; only the four-argument Init leaves it active.
    /// </summary>
    public UIFilledSprite progressBarInc;

    public BuildingInfoAttriBar() {
    }

    /// <summary>
    /// Sets the icon, text and main bar, and hides the increment bar, so rows built without a next
    /// value show a single bar.
    /// </summary>
    public void Init(string iconName, string descrpiton, float progressRate) {
        icon.spriteName = iconName;
        icon.MakePixelPerfect();
        description.text = descrpiton;
        progressBar.fillAmount = progressRate;
        progressBarInc.gameObject.SetActive(false);
    }

    public void Init(string iconName, string descrpiton, float progressRate, float progressRateInc) {
        // This call must come before activating the increment bar, because it hides that bar.
        this.Init(iconName, descrpiton, progressRate);
        progressBarInc.gameObject.SetActive(true);
        progressBarInc.fillAmount = progressRateInc;
    }

    /// <summary>
    /// Clones the prefab under the parent and resets local position to zero and scale to one, so
    /// the row sits at the parent's origin whatever transform the prefab had.
    /// </summary>
    static BuildingInfoAttriBar Internal_CreateInstance(BuildingInfoAttriBar prefab, Transform parent) {
        BuildingInfoAttriBar instance = GameObject.Instantiate(prefab) as BuildingInfoAttriBar;
        Transform instTransform = instance.transform;
        instTransform.parent = parent;
        instTransform.localPosition = Vector3.zero;
        instTransform.localScale = Vector3.one;

        return instance;
    }

    /// <summary>
    /// Uses the description and rate exactly as given, with no separator logic.
    /// </summary>
    public static BuildingInfoAttriBar CreateInstance(BuildingInfoAttriBar prefab, Transform parent, string iconName, string descrpiton, float progressRate) {
        BuildingInfoAttriBar instance = Internal_CreateInstance(prefab, parent);
        instance.Init(iconName, descrpiton, progressRate);

        return instance;
    }

    /// <summary>
    /// Shows both bars with caller-supplied rates and leaves the text unchanged.
    /// </summary>
    public static BuildingInfoAttriBar CreateInstance(BuildingInfoAttriBar prefab, Transform parent, string iconName, string descrpiton, float progressRate, float progressRateInc) {
        BuildingInfoAttriBar instance = Internal_CreateInstance(prefab, parent);
        instance.Init(iconName, descrpiton, progressRate, progressRateInc);

        return instance;
    }

    public static BuildingInfoAttriBar CreateInstance(BuildingInfoAttriBar prefab, Transform parent, string iconName, string attrName, int currentValue, float progressRate) {
        // Passes an empty suffix, so the text ends with the number, e.g. "Hp:40".
        BuildingInfoAttriBar instance = BuildingInfoAttriBar.CreateInstance(prefab, parent, iconName, attrName, currentValue, progressRate, string.Empty);

        return instance;
    }

    public static BuildingInfoAttriBar CreateInstance(BuildingInfoAttriBar prefab, Transform parent, string iconName, string attrName, int currentValue, float progressRate, string suffix) {
        string splitter = DescSplit;

        // The OK_GAME, MA_GAME and VK_GAME sites get "name: value" instead of "name:value"; every
        // other site ID keeps the bare colon.
        PlatformConfig.SITE_ID siteID = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        if (PlatformConfig.SITE_ID.OK_GAME == siteID
         || PlatformConfig.SITE_ID.MA_GAME == siteID
         || PlatformConfig.SITE_ID.VK_GAME == siteID)
        {
            splitter += " ";
        }

        BuildingInfoAttriBar instance = Internal_CreateInstance(prefab, parent);
        string desc = attrName + splitter + currentValue.ToString() + suffix;
        instance.Init(iconName, desc, progressRate);

        return instance;
    }

    public static BuildingInfoAttriBar CreateInstance(BuildingInfoAttriBar prefab, Transform parent, string iconName, string attrName, int currentValue, int maxValue) {
        string splitter = DescSplit;

        PlatformConfig.SITE_ID siteID = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        if (PlatformConfig.SITE_ID.OK_GAME == siteID
         || PlatformConfig.SITE_ID.MA_GAME == siteID
         || PlatformConfig.SITE_ID.VK_GAME == siteID)
        {
            splitter += " ";
        }

        BuildingInfoAttriBar instance = Internal_CreateInstance(prefab, parent);
        // With current 3 and max 10 the text is "Hp:3/10" and the bar fills to 0.3.
        string desc = attrName + splitter + currentValue.ToString() + "/" + maxValue.ToString();
        instance.Init(iconName, desc, GetRate(currentValue, maxValue));

        return instance;
    }

    public static BuildingInfoAttriBar CreateInstance(BuildingInfoAttriBar prefab, Transform parent, string iconName, string attrName, int currentValue, int maxValue, string surffix) {
        string splitter = DescSplit;

        PlatformConfig.SITE_ID siteID = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        if (PlatformConfig.SITE_ID.OK_GAME == siteID
         || PlatformConfig.SITE_ID.MA_GAME == siteID
         || PlatformConfig.SITE_ID.VK_GAME == siteID)
        {
            splitter += " ";
        }

        BuildingInfoAttriBar instance = Internal_CreateInstance(prefab, parent);
        // Here the suffix replaces the "/max" part, so maxValue only sets the bar.
        string desc = attrName + splitter + currentValue.ToString() + surffix;
        instance.Init(iconName, desc, GetRate(currentValue, maxValue));

        return instance;
    }

    public static BuildingInfoAttriBar CreateUpgradeInstance(BuildingInfoAttriBar prefab, Transform parent, string iconName, string attrName, int currentValue, int nextValue, int maxValue) {
        string splitter = DescSplit;

        PlatformConfig.SITE_ID siteID = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        if (PlatformConfig.SITE_ID.OK_GAME == siteID
         || PlatformConfig.SITE_ID.MA_GAME == siteID
         || PlatformConfig.SITE_ID.VK_GAME == siteID)
        {
            splitter += " ";
        }

        BuildingInfoAttriBar instance = Internal_CreateInstance(prefab, parent);
        int nextInc = nextValue - currentValue;
        // Current 5, next 8, max 10 gives "Hp:5+3" with bars at 0.5 and 0.8; when next is not
        // greater than current only "Hp:5" is shown, though the increment bar is still active at
        // GetRate(next, max).
        string desc = (nextInc > 0) ? (attrName + splitter + currentValue.ToString() + "+" + nextInc.ToString()) : (attrName + splitter + currentValue.ToString());
        instance.Init(iconName, desc, GetRate(currentValue, maxValue), GetRate(nextValue, maxValue));

        return instance;
    }

    public static BuildingInfoAttriBar CreateUpgradeInstance(BuildingInfoAttriBar prefab, Transform parent, string iconName, string attrName, int currentValue, int nextValue, int maxValue, string surffix) {
        string splitter = DescSplit;

        PlatformConfig.SITE_ID siteID = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        if (PlatformConfig.SITE_ID.OK_GAME == siteID
         || PlatformConfig.SITE_ID.MA_GAME == siteID
         || PlatformConfig.SITE_ID.VK_GAME == siteID)
        {
            splitter += " ";
        }

        BuildingInfoAttriBar instance = Internal_CreateInstance(prefab, parent);
        int nextInc = nextValue - currentValue;
        // Same rule as the overload without a suffix, with the suffix appended after the increment
        // or, if there is none, after the current value.
        string desc = (nextInc > 0) ? (attrName + splitter + currentValue.ToString() + "+" + nextInc.ToString() + surffix) : (attrName + splitter + currentValue.ToString() + surffix);
        instance.Init(iconName, desc, GetRate(currentValue, maxValue), GetRate(nextValue, maxValue));

        return instance;
    }

    static public float GetRate(int currentValue, int maxValue) {
        // Both operands are cast to float, so 1 and 4 give 0.25 instead of integer 0; a maxValue
        // of 0 gives Infinity, or NaN when current is also 0, rather than an exception.
        return (float)(currentValue) / (float)(maxValue);
    }
}
