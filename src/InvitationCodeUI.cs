/*
 * Invitation code dialog. Start hides it when invitations are disabled in the game settings. OK or
 * submit strips symbols from the typed code and passes non-empty codes to InvitationManager,
 * registering this panel so that logic can close it later through CloseDialog.
 */
using UnityEngine;
using System;
using CocUI;
using Conf;

public class InvitationCodeUI : CocUIBase
{
    void Start()
    {
        if (!BaseConf<GameSettingsConfManager>.Instance.HasInvitation)
        {
            this.gameObject.SetActive(false);
            return;
        }
    }

    /// <summary>
    /// Init this panel
    /// </summary>
    public void Init()
    {
        this.gameObject.SetActive(true);
    }

    #region Components

    public GameObject m_InputBox;

    #endregion

    #region Callback

    /// <summary>
    /// A code that becomes empty after StripSymbols is not sent.
    /// </summary>
    void OnOKClick()
    {
        UIInput input = m_InputBox.GetComponent<UIInput>();
        string ret = NGUITools.StripSymbols(input.text);
        if (ret == String.Empty)
            return;
        InvitationManager.Instance().currentPanel = this;
        InvitationManager.Instance().InvitaionCodeMessage(ret);
    }

    void OnCancelClick()
    {
        CocGameManager.instance.showTutorialUI();
        Close(false);
    }

    void OnSubmit(string text)
    {
        OnOKClick();
    }

    #endregion

    #region CallbackFromLogic
    public void CloseDialog()
    {
        Close(false);
    }
    #endregion
}
