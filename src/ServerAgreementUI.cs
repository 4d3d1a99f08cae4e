/*
 * Shows the server's user agreement by using the announcement log. Init loads its text from the
 * configured agreement URL, and InitWithData displays the data it is given and stores a callback.
 * The buttons switch between a new agreement, which has accept and decline, and an agreement
 * already seen, which has close. Accept passes 1 to the callback. Decline asks for confirmation
 * and quits the game if the player confirms.
 */
using System;
using UnityEngine;
using Conf;

public class ServerAgreementUI : ServerAnnounceLog
{
    /// <summary>
    /// Adds the reply code and the current and cached MD5 strings to the announcement data.
    /// </summary>
    public class AgreementData : ServerAnnounceLog.AnnounceData
    {
        public int code;
        public string curMd5 = string.Empty;
        public string cachedMd5 = string.Empty;
    }

    [System.Serializable]
    public class UIBtnRef
    {
        public UIButton btnAccept;
        public UICheckbox ckAccept;
        public UIButton btnDecline;
        public UIButtonEx btnClose;

        /// <summary>
        /// For a new agreement, accept and decline are shown and clickable and close is hidden.
        /// Otherwise close is shown and accept and decline are grayed with their colliders off. The
        /// checkbox is hidden in both cases.
        /// </summary>
        public void SetNew(bool isNew)
        {
            ckAccept.isChecked = !isNew;

            btnClose.gameObject.SetActive(!isNew);
            btnAccept.gameObject.SetActive(isNew);
            btnDecline.gameObject.SetActive(isNew);

            // set on
            var ckCol = ckAccept.GetComponent<BoxCollider>();
            ckCol.enabled = isNew;

            // btn Accept
            var accCol = btnAccept.GetComponent<BoxCollider>();
            var accSp = btnAccept.tweenTarget.GetComponent<UISprite>();
            accCol.enabled = isNew;
            accSp.grayScale = isNew ? 0f : 1f;
            // btn Decline
            var decCol = btnDecline.GetComponent<BoxCollider>();
            var decSp = btnDecline.tweenTarget.GetComponent<UISprite>();
            decCol.enabled = isNew;
            decSp.grayScale = isNew ? 0f : 1f;

            // 勾选框显示游戏内时隐藏
            ckAccept.gameObject.SetActive(false);
        }

        /// <summary>
        /// Turns off clicks on the checkbox, accept and decline without changing what is visible.
        /// </summary>
        public void SetInvalid()
        {
            // set off
            var ckCol = ckAccept.GetComponent<BoxCollider>();
            ckCol.enabled = false;

            // btn Accept
            var accCol = btnAccept.GetComponent<BoxCollider>();
            accCol.enabled = false;

            // btn Decline
            var decCol = btnDecline.GetComponent<BoxCollider>();
            decCol.enabled = false;
        }

    }

    public UILabel txtTitle;
    public UIBtnRef uiRef;

    // callback
    System.Action<int> mCallback;

    override public void Init()
    {
        Open();

        string url = AssetsHelper.Instance.SvConfig.agreementUrl;

        StartCoroutine(AsyncLoadAnnounce(url));
    }

    public void InitWithData(AgreementData data, System.Action<int> call)
    {
        Open();

        Data = data;

        DisplayAnnounce();

        mCallback = call;

        SettingButtons(data);
    }

    /// <summary>
    /// The final state follows data.code: any positive code shows the agreement as new.
    /// </summary>
    void SettingButtons(AgreementData data)
    {
        bool isNew = true;
        if (data.cachedMd5.Equals(data.curMd5))
        {
            isNew = false;
        }
        isNew = data.code > 0 ? true : false;

        uiRef.SetNew(isNew);
    }

    private void OnDeclineClick()
    {
        DalteRen.instance.dialogUI.InitComplex(GameQuit, LangMappingKeys.FLT_AgreementWarning, LangMappingKeys.WM_QUITWARNING, LangMappingKeys.DC_OK, LangMappingKeys.DC_CANCEL, false);
    }

    private void GameQuit(bool result)
    {
        // Cancelling the warning dialog keeps the game running.
        if (!result) return;
        DalteRen.GameQuit(result);
    }

    private void OnAcceptClick()
    {
        // Without a callback set by InitWithData, accepting does nothing.
        if (mCallback == null) return;

        //1.Accept, 0.Decline 
        int code = 1;
        mCallback(code);
    }
}
