/*
 * Building shop cards get their data either from the shop item database or from a
 * NewShopItemConfig. Both paths share the same steps. First, availability is worked out from the
 * town limit, the letter-decoration limit or the decoration flag. Next, the building icon prefab
 * is rebuilt and fitted into the card's bounds. Then _Init stores the data, and the name, build
 * time, price and intro are filled in from the building or decoration config. Last, CheckResource
 * colours the price.
 */
using Conf;
using UnityEngine;

public class ShopItemCard_Building : ShopItemCard
{
    public GameObject m_TimeIcon;   // gold chest does not need this
    public UILabel m_BuiltCount;    // gold chest does not need this
    public Transform m_BuildingIconRoot;
    public UISprite m_RootBounds;
    public Transform m_IconBottomLine;

    UIButtonEx2 m_BuildingIconEffects;
    Vector3 mCachedSize = Vector3.one;

    /// <summary>
    /// The isAvailable argument is ignored, because every branch below replaces it.
    /// </summary>
    public override void Init(ShopItemDatabase.ItemBuilding data, bool isAvailable)
    {
        WOEObjectID id = data.Id;
        // An id whose enum name contains "_Time" is moved down by 50 to reach the id used for the
        // built-count lookup and the GameObject name. For example, an enum value of 150 becomes
        // 100. The config lookups and the prefab still use data.Id.
        if (id.ToString().Contains("_Time"))
            id = (WOEObjectID)((int)id - 50);

        int builtCount;
        // A building with no cache entry counts as never built.
        if (!ShopItemDatabase.sCachedBuildingOverview.TryGetValue(id, out builtCount))
            builtCount = 0;

        BuildingCountConf bcc = BaseConf<TownLimitedConfManager>.Instance.GetData(data.Id);
        if (bcc != null)
        {
            // A limit Count of 0 means the building is locked at this level. Since builtCount is
            // never below 0, the card also becomes unavailable.
            if (bcc.Count == 0)
                m_BuiltCount.text = string.Format(LangMappingKeys.IST_LEVELLIMIT, bcc.Requirement);
            else
                m_BuiltCount.text = LangMappingKeys.IST_BUILT + builtCount.ToString() + "/" + bcc.Count;
            // For example, 2 built out of a limit of 3 shows "2/3" and stays available; 3 out of 3
            // makes the card unavailable.
            isAvailable = builtCount < bcc.Count;
        }
        else if (WOEUtility.IsLetterDecoration(data.Id))
        {
            var letterCount = WOECamera.instance.buildSceneManager.CachedLetterCount;
            var limitedConf = BaseConf<GameplayConfManager>.Instance.GetConfig<DecorationLimitedConf>();
            int limit = (int)limitedConf.letterTotalCount;
            m_BuiltCount.text = LangMappingKeys.IST_BUILT + letterCount.ToString() + "/" + limit.ToString();

            isAvailable = letterCount < limit;
        }
        else
        {
            m_BuiltCount.text = string.Empty;
            // Without a count limit, only decorations are enabled; other buildings must first have
            // a suitable place found on the map.
            isAvailable = data.m_IsDecoration; //不是装饰物的话，就要看地图是否有合适的位置
        }

        // Icons from earlier Init calls are destroyed before a new icon is loaded, so a reused
        // card never shows two icons.
        mCachedSize = m_RootBounds.cachedTransform.localScale;
        foreach (Transform child in m_BuildingIconRoot)
            Destroy(child.gameObject);

        Object prefab = Resources.Load("NGUIBuildings/NGUI_" + data.Id.ToString(), typeof(GameObject));
        if (prefab != null)
        {
            WOEUtility.BoundsRect bounds = null;
            Vector3 scale = Vector3.one;
            GameObject icon = Instantiate(prefab) as GameObject;
            Transform iconTransform = icon.transform;
            iconTransform.parent = m_BuildingIconRoot;
            iconTransform.localPosition = Vector3.zero;
            iconTransform.localScale = Vector3.one;

            bounds = WOEUtility.GetConstrainBounds(iconTransform, mCachedSize);
            iconTransform.localScale = bounds.scale;
            iconTransform.localPosition = bounds.positon;
            // The position from the bounds is overwritten with zero, so only the fitted scale
            // takes effect.
            icon.transform.localPosition = Vector3.zero;

            // 建笩图标添加点击效果
            if (m_BuildingIconEffects == null)
                m_BuildingIconEffects = gameObject.AddComponent<UIButtonEx2>();
            // The click effect component is added once per card; later calls only point it at the
            // new icon's widgets.
            m_BuildingIconEffects.m_Targets = icon.GetComponentsInChildren<UIWidget>(true);
        }
        else
        {
        }
        // _Init must run before the code below, because that code reads mData.
        _Init(data, isAvailable);

        //处理房屋被错误地设置为装饰物的问题
        if (mData.Id == WOEObjectID.BID_Arch)
        {
            // This changes the shared item data itself, so Arch also counts as a non-decoration
            // for later readers of m_IsDecoration.
            data.m_IsDecoration = false;
        }
        // Decorations read their name and price from the natural decoration config, and have no
        // build time and no info button.
        if (data.m_IsDecoration)
        {
            var natureData = Conf.BaseConf<Conf.DecorationNaturalConfManager>.Instance.GetDecorationData(mData.Id);

            m_ItemName.text = LangMappingKeys.GetString(natureData.name);

            m_TimeIcon.SetActive(false);
            m_TimeLabel.gameObject.SetActive(false);

            m_OutgoResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(natureData.buildResource);
            m_OutgoResourceIcon.MakePixelPerfect();
            int costCount = (int)natureData.buildCost;
            m_OutgoResourceCount.text = costCount.ToString();

            m_BtnInfo.SetActive(false);

            CheckResource(natureData.buildResource, costCount);
        }
        else
        {
            BuildingConfManager bcm = Conf.BaseConf<BuildingConfManager>.Instance;
            BuildingConf bc = bcm.GetData(data.Id);
            // Level 0 upgrade data supplies the first build's time and cost.
            BuildingUpgradeConf buc = bcm.GetUpgradeData(data.Id, 0);

            m_ItemName.text = LangMappingKeys.GetString(bc.name);

            string time = WOEUtility.ConvertToString((int)buc.buildTimeDay, (int)buc.buildTimeHour, (int)buc.buildTimeMinute, (int)buc.buildTimeSecond);
            // The build time is hidden when the building is locked at this level (Count 0).
            if (time != null && (bcc == null || bcc.Count != 0))
            {
                m_TimeIcon.SetActive(true);
                m_TimeLabel.gameObject.SetActive(true);
                m_TimeLabel.text = time;
            }
            else
            {
                m_TimeIcon.SetActive(false);
                m_TimeLabel.gameObject.SetActive(false);
            }

            m_OutgoResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(bc.buildResource);
            m_OutgoResourceIcon.MakePixelPerfect();

            int costCount = 0;
            if(data.Id == WOEObjectID.BID_Hut)
            {
                var _cost = (bc as HutConf).CnfGemNeed;
                if (builtCount > _cost.Length)
                {
                    costCount = 0;
                }
                else
                {
                    // Hut prices come from CnfGemNeed, indexed by how many huts are already built:
                    // with 2 built the price is _cost[1]. Once more huts are built than the table
                    // holds, the price becomes 0.
                    costCount = (int)_cost[builtCount - 1];
                }
            }
            else
            {
                costCount = (int)buc.buildCost;
            }
            m_OutgoResourceCount.text = costCount.ToString();

            m_BtnInfo.SetActive(true);
            m_Intro.text = LangMappingKeys.GetString("INTRO_" + data.Id.ToString());

            CheckResource(bc.buildResource, costCount);
        }

        // The name uses the adjusted id, so a "_Time" variant is named after its base building.
        gameObject.name = id.ToString();
    }
    public override void Init(NewShopItemConfig  data)
    {
        // param_1 holds the enum name of the building; Enum.Parse throws for a name that does not
        // match.
        WOEObjectID id =(WOEObjectID)System.Enum.Parse(typeof(WOEObjectID),data.param_1);
        

        int builtCount;
        if (!ShopItemDatabase.sCachedBuildingOverview.TryGetValue(id, out builtCount))
            builtCount = 0;
        // Unlike the database path, availability starts as true and stays true when neither limit
        // applies, and there is no decoration branch.
        bool isAvailable = true;
        BuildingCountConf bcc = BaseConf<TownLimitedConfManager>.Instance.GetData(data.Id);
        if (bcc != null)
        {
            if (bcc.Count == 0)
                m_BuiltCount.text = string.Format(LangMappingKeys.IST_LEVELLIMIT, bcc.Requirement);
            else
                m_BuiltCount.text = LangMappingKeys.IST_BUILT + builtCount.ToString() + "/" + bcc.Count;
            isAvailable = builtCount < bcc.Count;
        }
        else if (WOEUtility.IsLetterDecoration(data.Id))
        {
            var letterCount = WOECamera.instance.buildSceneManager.CachedLetterCount;
            var limitedConf = BaseConf<GameplayConfManager>.Instance.GetConfig<DecorationLimitedConf>();
            int limit = (int)limitedConf.letterTotalCount;
            m_BuiltCount.text = LangMappingKeys.IST_BUILT + letterCount.ToString() + "/" + limit.ToString();

            isAvailable = letterCount < limit;
        }
        else
        {
            // With no limit config, the built-count label is cleared.
            m_BuiltCount.text = string.Empty;
        }

        mCachedSize = m_RootBounds.cachedTransform.localScale;
        foreach (Transform child in m_BuildingIconRoot)
            Destroy(child.gameObject);

        Object prefab = Resources.Load("NGUIBuildings/NGUI_" + data.Id.ToString(), typeof(GameObject));
        if (prefab != null)
        {
            WOEUtility.BoundsRect bounds = null;
            Vector3 scale = Vector3.one;
            GameObject icon = Instantiate(prefab) as GameObject;
            Transform iconTransform = icon.transform;
            iconTransform.parent = m_BuildingIconRoot;
            iconTransform.localPosition = Vector3.zero;
            iconTransform.localScale = Vector3.one;

            bounds = WOEUtility.GetConstrainBounds(iconTransform, mCachedSize);
            iconTransform.localScale = bounds.scale;
            iconTransform.localPosition = bounds.positon;
            icon.transform.localPosition = Vector3.zero;

            // 建笩图标添加点击效果
            if (m_BuildingIconEffects == null)
                m_BuildingIconEffects = gameObject.AddComponent<UIButtonEx2>();
            m_BuildingIconEffects.m_Targets = icon.GetComponentsInChildren<UIWidget>(true);
        }
        else
        {
        }
        _Init(data, isAvailable);

        BuildingConfManager bcm = Conf.BaseConf<BuildingConfManager>.Instance;
        BuildingConf bc = bcm.GetData(data.Id);
        BuildingUpgradeConf buc = bcm.GetUpgradeData(data.Id, 0);

        m_ItemName.text = LangMappingKeys.GetString(bc.name);

        string time = WOEUtility.ConvertToString((int)buc.buildTimeDay, (int)buc.buildTimeHour, (int)buc.buildTimeMinute, (int)buc.buildTimeSecond);
        if (time != null && (bcc == null || bcc.Count != 0))
        {
            m_TimeIcon.SetActive(true);
            m_TimeLabel.gameObject.SetActive(true);
            m_TimeLabel.text = time;
        }
        else
        {
            m_TimeIcon.SetActive(false);
            m_TimeLabel.gameObject.SetActive(false);
        }

        m_OutgoResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(bc.buildResource);
        m_OutgoResourceIcon.MakePixelPerfect();

        int costCount = 0;
        if (data.Id == WOEObjectID.BID_Hut)
        {
            var _cost = (bc as HutConf).CnfGemNeed;
            if (builtCount > _cost.Length)
            {
                costCount = 0;
            }
            else
            {
                costCount = (int)_cost[builtCount - 1];
            }
        }
        else
        {
            costCount = (int)buc.buildCost;
        }
        m_OutgoResourceCount.text = costCount.ToString();

        m_BtnInfo.SetActive(true);
        m_Intro.text = LangMappingKeys.GetString("INTRO_" + data.Id.ToString());

        CheckResource(bc.buildResource, costCount);

        gameObject.name = id.ToString();
    }

    /// <summary>
    /// Finds the lowest bottom edge among root's widgets and moves root relative to
    /// m_IconBottomLine. A widget turned more than 45 degrees uses its x scale as its height.
    /// </summary>
    void CalculateIconBottomLine(GameObject root)
    {
        UIWidget[] children = root.GetComponentsInChildren<UIWidget>();
        float minY = 0;
        foreach (UIWidget child in children)
        {
            float height = child.transform.localScale.y;
            if (child.transform.localEulerAngles.z > 45)
                height = child.transform.localScale.x;

            // The bottom edge is divided by the root's y scale, so it is compared in the same
            // units as the bottom line. Because minY starts at 0, only edges below 0 can change
            // it.
            float currentY = child.transform.localPosition.y - height / 2;
            currentY /= root.transform.localScale.y;

            if (minY > currentY)
                minY = currentY;
        }
        float minYBuilding = m_IconBottomLine.localPosition.y - minY;
        Vector3 newRootPosition = root.transform.localPosition;
        // The old y is added twice. For example, a line at -50, minY -20 and root y 10 give 10 +
        // (-30) + 10 = -10.
        newRootPosition.y += minYBuilding + root.transform.localPosition.y;
        root.transform.localPosition = newRootPosition;
    }

    /// <summary>
    /// Nested config type read through GameplayConfManager.GetConfig; its field initializer sets
    /// the letter-decoration limit to 30.
    /// </summary>
    public class DecorationLimitedConf
    {
        public CryptoIntVar letterTotalCount = (CryptoIntVar)30;
    }
}
