/*
 * Shows one finished magic card with its stock count, icon sprite and level stars, greying the
 * icon and background when nothing is in stock. Init stores the item id and hands the display
 * values to UpdateData, which runs UpdateCount first and then sets the icon and stars. SetLayer
 * moves the card and its descendants onto one layer, and GetItemId returns the id that Init
 * stored.
 */
using UnityEngine;

using Conf;

public class MagicCard_Complete : MonoBehaviour
{
    public UILabel m_Count;
    public GameObject[] m_LevelStars;

    public UISprite m_Icon;
    public UISprite m_Background;

    private WOEObjectID mId;

    public void Init(WOEObjectID id, int count, int level, string name)
    {
        mId = id;
        UpdateData(count, level, name);
    }

    public void UpdateCount(int count)
    {
        // Zero and negative counts are treated the same: the count label is hidden and both
        // sprites are fully greyed. A count of 3 shows "X3" in full colour.
        if (count <= 0)
        {
            m_Count.gameObject.SetActive(false);
            m_Icon.grayScale = 1f;
            m_Background.grayScale = 1f;
        }
        else
        {
            m_Count.gameObject.SetActive(true);
            m_Count.text = "X" + count.ToString();
            m_Icon.grayScale = 0f;
            m_Background.grayScale = 0f;
        }
    }

    public void UpdateData(int count, int level, string name)
    {
        UpdateCount(count);

        m_Icon.spriteName = name;
        m_Icon.MakePixelPerfect();

        // Level is clamped to the number of star objects. With three stars, level 2 shows stars 0
        // and 1 and hides star 2, and level 5 shows all three.
        int maxLevel = Mathf.Min(level, m_LevelStars.Length);
        for (int i = 0; i < maxLevel; ++ i)
        {
            m_LevelStars[i].SetActive(true);
        }
        for (int i = maxLevel; i < m_LevelStars.Length; ++ i)
        {
            m_LevelStars[i].SetActive(false);
        }
    }

    public void SetLayer(string layerName)
    {
        SetLayer(LayerMask.NameToLayer(layerName));
    }

    public void SetLayer(int layer)
    {
        GameObject go = this.gameObject;

        // The root's widget panel is cleared before the layer changes. The loop below does the
        // same for every Transform returned, and that list includes the root itself.
        UIWidget w = go.GetComponent<UIWidget>();

        if (w != null)
            w.panel = null;
        go.layer = layer;

        // This overload of GetComponentsInChildren skips inactive children, so an inactive
        // descendant keeps its old layer.
        var children = go.GetComponentsInChildren<Transform>();
        for (int i = 0; i != children.Length; ++i)
        {
            go = children[i].gameObject;
            w = go.GetComponent<UIWidget>();
            if (w != null) { w.panel = null; }
            go.layer = layer;
        }
    }

    public WOEObjectID GetItemId()
    {
        return mId;
    }
}
