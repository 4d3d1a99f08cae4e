using UnityEngine;

// 城墙动画：按与相邻城墙的连接方向显示对应的城墙段
public class WallAnim : ObjectAnim
{
    public tk2dBaseSprite[] DirectList;     // 按 WallDirect 的顺序排列

    protected WallDirect mDirect = WallDirect.Center;

    public void SetDirect(WallDirect direct)
    {
        mDirect = direct;
        for (int i = 0; i < DirectList.Length; i++)
        {
            DirectList[i].gameObject.SetActive(i == (int)direct);
        }
    }
}
