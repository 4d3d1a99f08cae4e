/*
 * Tower animation that, while isHide is set, hides its idle sprites after entering idle.
 */
using UnityEngine;


public class JupiterAnim : TowerAnim
{
    private bool hide = false;

    public bool isHide
    {
        get
        {
            return hide;
        }
        set
        {
            hide = value;
        }
    }

    /// <summary>
    /// 入巢
    /// </summary>
    public override void SetIdle()
    {
        // The base call runs first because it turns every idle sprite on.
        base.SetIdle();
        if (hide)
            for (int i = 0; i < IdleAnimList.Length; i++)
            {
                IdleAnimList[i].gameObject.SetActive(false);
            }
    }
  }
