using UnityEngine;

/// <summary>
/// 解锁建筑卡片
/// </summary>
public class UnlockBuildingCard : MonoBehaviour {

    /// <summary>
    /// 建筑的根节点
    /// </summary>
    public Transform m_BuildingIconRoot;

    /// <summary>
    /// 建筑的数量
    /// </summary>
    public UILabel m_Count;

    /// <summary>
    /// 根节点的节点边界
    /// </summary>
    public UISprite m_RootBounds;

    /// <summary>
    /// 初始化方法--》主要初始化建筑的显示
    /// </summary>
    /// <param name="buildingId">建筑的WOEID</param>
    /// <param name="count">建筑的数量</param>
    public void Init(WOEObjectID buildingId, string count)
    {
        // 显示建筑
        var res = Resources.Load("NGUIBuildings/NGUI_" + buildingId.ToString(), typeof(GameObject));
		if (res != null)
		{
			//建筑创建
			WOEUtility.BoundsRect bound = null;

			GameObject building = GameObject.Instantiate(res) as GameObject; //初始化建筑

			Transform buildingTransform = building.transform;	//初始化建筑

			buildingTransform.parent = m_BuildingIconRoot;	//建筑父节点
			buildingTransform.localPosition = Vector3.zero; //建筑局部坐标
			buildingTransform.localScale = Vector3.one;		//建筑局部缩放

			bound = WOEUtility.GetConstrainBounds(buildingTransform, m_RootBounds.cachedTransform.localScale);//计算整体比例的边界
			buildingTransform.localScale = bound.scale;										//按比例进行整体缩放
			buildingTransform.localPosition = bound.positon;	//按根节点比例坐标设定
		}

		m_Count.text = count;	//显示数量
	}

}
