/*
 * Declares the boss-battle panel as an SBExploringStepPanel; its private constructor blocks
 * outside construction.
 */
using UnityEngine;

public class SBBattlePanel : SBExploringStepPanel
{
    private SBBattlePanel()
    {
    }
}
