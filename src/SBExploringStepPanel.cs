/*
 * Drives the boss-battle step panel through its handlers and update loop. A round start resets the
 * auto-fight count, the damage labels, the skill state and the line fills. Each Update sets the
 * magic-skill state from whether the current turn belongs to the player. A fight end closes this
 * window and opens the result panel.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public partial class SBExploringStepPanel : PanelCtrl
{
    public SBExploringStepPanel()
    {
    }

    private void OnRoundStart(object obj)
    {
        // The label shows the remaining auto-raid count, formatted with the invariant culture so
        // it looks the same in every locale.
        this.m_btnAutoFight.GetComponentInChildren<UILabel>().text = SSSingleton<ChapterRaidManager>.Instance.GetAutoRaidTimes().ToString(CultureInfo.InvariantCulture);
        this.m_AutoFight = true;
        base.FindTransform("txtHitDamageBossValue").GetComponent<UILabel>().text = "0";
        base.FindTransform("txtHitDamageMyTeamValue").GetComponent<UILabel>().text = "0";
        // The skill is turned off at round start; the next Update sets it again from whose turn it
        // is.
        this.SetMegicSkillState(false, this.m_SkillName, this.m_SkillDescription);
        // Two empty transform lists are passed, one for each line group.
        this.ReSetLineFill(new List<List<Transform>>
        {
            new List<Transform>(),
            new List<Transform>()
        });
    }

    private void OnFightEnd(object obj)
    {
        // The current window is closed before PanelSBResult opens; the open callback does nothing.
        base.ExitCurrentWindow();
        base.OpenWindow("PanelSBResult", null, false, WindowOpenedFrom.FromEvent, delegate (GameObject go)
        {
        });
    }

    private void OnSBDotEffect(object obj)
    {
    }

    public override void Init()
    {
        base.Init();
    }

    public override void Update()
    {
        base.Update();
        this.SetMegicSkillState(Gof.Singleton<SBManager>.Instance.GetCurrentTurnIsPlayer(), this.m_SkillName, this.m_SkillDescription);
    }
}
