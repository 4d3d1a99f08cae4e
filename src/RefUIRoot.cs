/*
 * Rescales the UI root each frame so that the layout stays at a fixed height on screens wider than
 * the reference ratio. Past a second ratio, only the x axis keeps stretching.
 */
using UnityEngine;

public class RefUIRoot : UIRoot 
{
    public float refRatio = 4.0f / 3.0f;
    public float scaleRatio = 1.5f;

    protected override void Update()
    {
        if (mTrans != null)
        {
            float calcHeight = activeHeight;

            if (calcHeight > 0f)
            {
                var screenRatio = (float)Screen.width / (float)Screen.height;
                float xfactor = 1f;

                // Mathf.Clamp with screenRatio as its own minimum gives min(screenRatio,
                // scaleRatio). At 16:9 (1.778) with refRatio 1.333 and scaleRatio 1.5, scale grows
                // by 1.5/1.333 = 1.125 and xfactor is 1.778/1.5 = 1.185.
                float scale = 2.0f / calcHeight;
                if (screenRatio > refRatio)
                {
                    var realRatio = Mathf.Clamp(screenRatio, screenRatio, scaleRatio);
                    scale *= (realRatio / refRatio);
                } 
                if (screenRatio > scaleRatio)
                {
                    xfactor = screenRatio / scaleRatio;
                }

                Vector3 sc = mTrans.localScale;
                // The scale is written only when some axis has moved, so an unchanged transform is
                // not marked dirty every frame.
                if (Mathf.Abs(sc.x - scale * xfactor) > float.Epsilon ||
                   Mathf.Abs(sc.y - scale) > float.Epsilon ||
                   Mathf.Abs(sc.z - scale) > float.Epsilon)
                {
                    mTrans.localScale = new Vector3(scale * xfactor, scale, scale);
                }
            }
        }
    }
}
