/*
 * Shows only the sprite at the selected index. Clicks advance the index, wrap to the first sprite
 * and raise onStateChanged, while hovering tweens the scale and/or color of target objects. Awake
 * fills in defaults: targets fall back to this GameObject, sprites come from the children, and the
 * base scale is recorded for the hover tweens.
 */
using System;
using UnityEngine;

public class UISwitchEx : MonoBehaviour
{
    private int mSelIndex = 0;
    private Transform cachedTransform;

    public float duration = 0.2f;
    public bool useScale = true;
    public Vector3 scaleFrom = Vector3.one;
    public Vector3 scaleTo = new Vector3(1.05f, 1.05f, 1f);
    public UISprite[] selectedSprites;
    public GameObject tweenScaleTarget;
    public bool useColor = false;
    public GameObject tweenColorTarget;
    public Color colorFrom = Color.white;
    public Color colorTo = Color.green;

    public Action<UISwitchEx> onStateChanged;

    private Vector3 mScale = Vector3.one;

    public int SelectedIndex
    {
        get { return mSelIndex; }
    }

    /// <summary>
    /// Returns early when the index is unchanged, and unlike a click never raises onStateChanged.
    /// The index is not range-checked, so a value outside the array hides every sprite.
    /// </summary>
    public void setSelected(int index)
    {
        if (index == mSelIndex)
        {
            return;
        }
        mSelIndex = index;
        setShowSprite();
    }

	void Awake()
	{
		cachedTransform = transform;
		init();
	}

    /// <summary>
    /// Example: with 3 sprites, index 2 becomes 3, which wraps to 0.
    /// </summary>
    void OnClick()
    {
        mSelIndex++;
        if (mSelIndex >= selectedSprites.Length)
        {
            mSelIndex = 0;
        }
        Set();
    }

    private void Set()
    {
        setShowSprite();

        if (null != onStateChanged)
        {
            onStateChanged(this);
        }
    }

    protected virtual void OnHover(bool isOver)
    {
        if (useScale)
		{
			// Scales relative to the base captured in init: a base of (2,2,1) times scaleTo
			// (1.05,1.05,1) gives (2.1,2.1,1), and leaving tweens back to (2,2,1).
			TweenScale.Begin(this.tweenScaleTarget, duration, isOver ? Vector3.Scale(this.mScale, this.scaleTo): this.mScale).method = UITweener.Method.EaseInOut;
		}

		if (useColor)
		{
			TweenColor.Begin(tweenColorTarget, duration, isOver ? this.colorTo : this.colorFrom).method = UITweener.Method.EaseInOut;
		}
    }

    private void init()
    {
        if (useScale)
        {
            if (null == tweenScaleTarget)
            {
                tweenScaleTarget = gameObject;
            }

            // Read once here, so repeated hovers never compound the enlargement.
            mScale = tweenScaleTarget.transform.localScale;
        }


        if (useColor)
        {
            if (null == tweenColorTarget)
            {
                tweenColorTarget = gameObject;
            }
        }

        if (null == selectedSprites || selectedSprites.Length == 0)
        {
            // Passing true includes inactive children, so sprites that start hidden are still
            // collected.
            selectedSprites = GetComponentsInChildren<UISprite>(true);
        }

        // init status
        setShowSprite();
    }

    private void setShowSprite()
    {
        int i = 0;
        for (i = 0; i < selectedSprites.Length; i++)
        {
            if (i == mSelIndex)
            {
                selectedSprites[i].gameObject.SetActive(true);
            }
            else
            {
                selectedSprites[i].gameObject.SetActive(false);
            }
        }
    }
}
