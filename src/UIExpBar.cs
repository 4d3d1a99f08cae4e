/*
 * Reuses the training-bar widget from the pool to show an icon, an experience fill and an optional
 * description. Init sets no visibility flag, so the caller has to show the widget through Show.
 */
using System;
using UnityEngine;

public class UIExpBar : WOEObjectUI
{
    protected UISprite mIcon;
    protected UISlider mSlider;
    protected UILabel mTxtDesc;


    public UIExpBar()
    {
    }

    public void Init(float yOffset, int curExp, int totalExp, string spriteName, string desc)
    {
        mYOffset = yOffset;

        if (null == mObjectUI)
        {
            InitObjectUI(ObjectUIType.TrainingBar);
        }

        if (null == mIcon)
        {
            Transform t = mObjectUI.ui.transform.FindChild("IconRoot/Icon");
            mIcon = t.GetComponent<UISprite>();
        }

        mIcon.spriteName = spriteName;
        mIcon.MakePixelPerfect();

        if (null == mSlider)
        {
            Transform t = mObjectUI.ui.transform.FindChild("Progress Bar");
            mSlider = t.GetComponent<UISlider>();
        }

        // A total of zero or below gives a small fixed fill of 0.01 instead of a division;
        // otherwise, for example, 40 of 200 gives 0.2.
        float percent = curExp;
        if (totalExp <= 0)
        {
            percent = 0.01f;
        }
        else
        {
            percent = percent/totalExp;
        }

        mSlider.sliderValue = percent;

        // The description is optional: when the widget has no Time child, the text is skipped.
        if (null == mTxtDesc)
        {
            Transform t = mObjectUI.ui.transform.FindChild("Time");
            if (null != t)
            {
                mTxtDesc = t.GetComponent<UILabel>();
            }
        }

        if (null != mTxtDesc)
        {
            mTxtDesc.text = desc;
        }
    }

    public override void Clear()
    {
        base.Clear();

        mIcon = null;
        mSlider = null;
        mTxtDesc = null;
    }
}
