/*
 * Boss-battle panel with public round-start, fight-end and dot-effect handlers; only the fight-end
 * handler does work.
 */
using UnityEngine;

public class SBPanel : PanelCtrl
{
    public SBPanel()
    {
    }

    public void OnRoundStart(object obj)
    {
    }

    public void OnFightEnd(object obj)
    {
        // As in SBExploringStepPanel, this closes the current window and then opens PanelSBResult.
        base.ExitCurrentWindow();
        base.OpenWindow("PanelSBResult", null, false, WindowOpenedFrom.FromEvent, delegate (GameObject go)
        {
        });
    }

    public void OnSBDotEffect(object obj)
    {
    }

    public override void Init()
    {
        base.Init();
    }
}
