/*
 * A cell that takes drop and click messages and forwards them to optional callbacks. It also shows
 * a lock sprite and can show an artifact sketch looked up from item config.
 */
using UnityEngine;

public class UICell : MonoBehaviour
{
    public UISprite sprLocked;
    public UISprite sketchSprite;
    public System.Action<UICell> evtOnCellClick;
    public System.Action<UICell, UIItemRef> evtOnCellDrop;
    public EConfig.Parts mParts = EConfig.Parts.all;
    private bool mIsLocked;

    /// <summary>
    /// Drops from objects without a UIItemRef component are ignored, so only item references reach
    /// the drop callback.
    /// </summary>
    private void OnDrop(GameObject goDrag)
    {
        UIItemRef uiRef = null;

        uiRef = goDrag.GetComponent<UIItemRef>();
        if (null == uiRef)
            return;

        if(null != evtOnCellDrop)
            evtOnCellDrop(this,uiRef);
    }

    private void OnClick()
    {
        if (null != evtOnCellClick)
            evtOnCellClick(this);
    }

    public bool IsLocked
    {
        get { return mIsLocked; }
        set
        {
            // The lock sprite's active state follows the flag, so sprLocked must be assigned
            // before this setter runs.
            mIsLocked = value;
            sprLocked.gameObject.SetActive(mIsLocked);
        }
    }

    /// <summary>
    /// Comparison for sorting cells by GameObject name with culture-sensitive string comparison, so
    /// "Cell10" sorts before "Cell2".
    /// </summary>
    static public int sortCell(UICell one, UICell two)
    {
        return string.Compare(one.name, two.name);
    }

    public void SetCellSketch(WOEObjectID hid)
    {
        if (null == sketchSprite)
            return;
        // mParts narrows which artifact is looked up; when nothing matches, the sprite keeps its
        // previous name.
        Conf.ArtifactConf itemConf = Conf.BaseConf<Conf.ItemConfManager>.Instance.GetArtifact(hid, mParts);
        if (itemConf != null)
        {
            sketchSprite.spriteName = itemConf.sketch_sprite;
            sketchSprite.MakePixelPerfect();
        }
    }
}
