/*
 * An icon cell for an item config that forwards click and double-click messages to optional
 * callbacks. The owner sets itemCf and then calls refreshUI to redraw the icon and quality frame.
 */
using UnityEngine;

public class UIConfigCellRef : MonoBehaviour 
{
    public UISprite spriteQuality;
    public UISprite spriteIcon;

    [HideInInspector]
    public ItemConfig itemCf = null;
    public System.Action<UIConfigCellRef> evtOnCellClick;
    public System.Action<UIConfigCellRef> evtOnDoubleClick;

	void Start () 
    {
	
	}

    void OnClick()
    {
        if (null == evtOnCellClick)
            return;
        evtOnCellClick(this);
    }

    void OnDoubleClick()
    {
        if (null == evtOnDoubleClick)
            return;
        evtOnDoubleClick(this);
    }

    public void refreshUI()
    {
        // A null itemCf hides both sprites, so no stale images stay on screen.
        if(null == itemCf)
        {
            spriteIcon.gameObject.SetActive(false);
            spriteQuality.gameObject.SetActive(false);
            return;
        }
        spriteIcon.gameObject.SetActive(true);
        spriteQuality.gameObject.SetActive(true);
        // The quality sprite name is "ITEM_" followed by the quality value's string form.
        spriteQuality.spriteName = "ITEM_" + itemCf.quality;
        spriteIcon.spriteName = itemCf.sprite;
        // Compound configs are drawn fully grayscale; any other config resets grayscale to 0
        // because a cell may be refreshed with a different config.
        if (itemCf is Conf.CompoundsConf)
            spriteIcon.grayScale = 1.0f;
        else
            spriteIcon.grayScale = 0.0f;
    }
}
