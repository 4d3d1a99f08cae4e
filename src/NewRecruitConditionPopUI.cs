/*
 * A recruit dialog that builds one condition panel for each ConditionType value tagged for the
 * player's situation and, on send, formats the panel values into a recruit horn message. init must
 * run first: it stores the cooldown object and creates panels in enum order, Condition-tagged ones
 * for a guild member and Ask-tagged ones otherwise. OnClickSend and OnClickClose rely on the list
 * init fills. Closing clears and destroys every panel, then the dialog itself.
 */
using UnityEngine;
using protocol.c2s;
using Conf;
using System.Collections.Generic;
using System;

public class NewRecruitConditionPopUI : MonoBehaviour {


    public RecruitConditionPanel ConditionPanel;

    public Transform GridConditonPanel;

    public GameObject BtnSend;

    private List<RecruitConditionPanel> listConditionPanel;

    /// <summary>
    /// None has no tag, so it never gets a panel. With a guild the list is Achievement, Level, Job,
    /// in that order; without one it is PlayerState, GuildState.
    /// </summary>
    public enum ConditionType 
    {
        None,
        [EnumEx("Condition")]
        Achievement,
        [EnumEx("Condition")]
        Level,
        [EnumEx("Condition")]
        Job,

        [EnumEx("Ask")]
        PlayerState,
        [EnumEx("Ask")]
        GuildState
    }
    private const string Str_Condition = "Condition";
    private const string Str_Ask = "Ask";


    private ButtonEnableCD btnCD;


    private bool isHasGuild;

    #region action
    public void init(bool guild, ButtonEnableCD btnCD)
    {
        this.btnCD = btnCD;
        isHasGuild = guild;

        listConditionPanel = new List<RecruitConditionPanel>();

        Array arr = Enum.GetValues(typeof(ConditionType));


        foreach (ConditionType type in arr)
        {
            if (isHasGuild)
            {
                if (EnumExAttribute.GetName(type) == Str_Condition)
                {
                    createPanel(type);
                }
            }
            else {
                if (EnumExAttribute.GetName(type) == Str_Ask)
                {
                    createPanel(type);
                }
            }

        }
    }
    
    private RecruitConditionPanel createPanel(ConditionType type) {
        // Each copy of the template is reparented under the grid and reset to unit scale and zero
        // local position.
        RecruitConditionPanel panel = Instantiate(ConditionPanel) as RecruitConditionPanel;

        panel.init(type);
        panel.transform.SetParent(GridConditonPanel);
        panel.transform.localScale = Vector3.one;
        panel.transform.localPosition = Vector3.zero;

        listConditionPanel.Add(panel);
        return panel;
    }
	
	public void OnClickSend() {
		// Nothing is sent while the cooldown check fails. The invite reads panels 0 to 2, the
		// three Condition panels. The ask reads panels 0 and 1, the two Ask panels, mixed with the
		// player's nickname, level and achievement points.
		if (btnCD.ClickRecruitCD ()) {
			if (isHasGuild) {
				string inviteMsg = Conf.LangMappingKeys.IET_RECRUIT_INVITE;
				inviteMsg = string.Format (inviteMsg, PlayerManager.instance.Player.GuildInfo.GuildName,
                                           listConditionPanel [0].GetValue, listConditionPanel [1].GetValue, listConditionPanel [2].GetValue);
                SendHornManager.instance.SendRecruit(SendHornEvent.HornType.RecruitInvite, inviteMsg);
			} else {
				string askMsg = Conf.LangMappingKeys.IET_RECRUIT_ASK;

                PlayerData player = PlayerManager.instance.Player;
                askMsg = string.Format(askMsg, player.GetNickName(),
                             listConditionPanel[0].GetValue , player.GetLevel(), player.GetAcheivePoint(), listConditionPanel[1].GetValue);

				SendHornManager.instance.SendRecruit (SendHornEvent.HornType.RecruitAsk, askMsg);
			}
			OnClickClose();
		}
	}
	
	public void OnClickClose() {
        if (listConditionPanel != null)
        {
            foreach (RecruitConditionPanel panel in listConditionPanel)
            {
                panel.Clear();
                Destroy(panel.gameObject);
            }
            listConditionPanel = null;
        }

		btnCD = null;
		Destroy(this.gameObject);
    }
    #endregion action

}
