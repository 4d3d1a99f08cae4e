/*
 * When the application resumes from pause, marks each active UILabel that uses a dynamic font as
 * changed, so that its text is rebuilt.
 */
using UnityEngine;

/// <summary>
/// NGUI的插件---》解决动态字体在Android下始终无法显示问题
/// </summary>
public class UIDynamicFontPlugins : MonoBehaviour
{
    void OnApplicationPause(bool pause)
    {
        // Only resuming triggers a refresh; pausing is ignored.
        if (!pause)
        {
            RefreshLabels();
        }
    }

    /// <summary>
    /// 刷新当前场景下使用动态字体的Label 
    /// </summary>
    void RefreshLabels()
    {
        // FindObjectsOfType returns only active objects, so labels on inactive objects are
        // skipped.
        UILabel[] labels = FindObjectsOfType(typeof(UILabel)) as UILabel[];
        foreach (var label in labels)
        {
            // 确定指定的文本有动态字体
            if (null != label.font)
            {
                if (label.font.UseDynamicFont)
                {
                    label.MarkAsChanged();
                }
            }
        }
    }
}
