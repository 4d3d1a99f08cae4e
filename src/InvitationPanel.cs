/*
 * Displays the invitation page. It shows the player's own code, an input for a code received from
 * someone else, and a two-column list of invited players. Each row has a button for claiming the
 * next diamond reward stage. updateDisplay pulls everything from InvitationManager and rebuilds
 * the input area, the rows and the background size. OnClickSubmit and OnSubmitInvReward queue
 * server requests, and OnInputReturn and OnAwardReturn apply the result codes and gem totals they
 * are given. Error results and the refresh button call refreshPanel, and a once-per-second
 * countdown throttles manual refreshes. getNextStep picks each row's stage and, through the shared
 * clickEnable field, whether it can be pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Conf;
using SgJson;


public class InvitationPanel : CocUIBase
{
    public UILabelEx info_myInvitationCode;
    public GameObject panelBackground;
    public UIInput inputSystem;
    public UILabelEx submittedCode;
    public UICheckbox submitButton;
    public UILabel submitLabel;
    /// <summary>
    /// True once this player has entered someone's code. It decides whether updateInputInfo shows
    /// the input box or the submitted code.
    /// </summary>
    private bool hasBeenInvited = false;

    public Transform listPrefab;
    public UILabelEx invitedPlayersLabel;
    
    /// <summary>
    /// Stage one, then an enabled or disabled variant for stages two to four.
    /// </summary>
    public enum awardType
    { 
        StageOne = 0,
        StageTwoEnable = 1,
        StageTwoDisable = 2,
        StageThreeEnable = 3,
        StageThreeDisable = 4,
        StageFourEnable = 5,
        StageFourDisable = 6,
        
    }

    private InvitationManager.InvitationData[] invitedPlayerList;
    
    private int debugCount = 1;

    public UILabelEx invitedMsg;
    public UILabelEx inviteMsg;

    /// <summary>
    /// Row layout: the first cell's x and y, the column spacing and the row spacing, used by both
    /// updatePlayerList and updateMsgAndBackground.
    /// </summary>
    private const int LIST_SX = -205;
    private const int LIST_SY = -140;
    private const int LIST_W_GAP = 282;
    private const int LIST_H_GAP = 57;

    /// <summary>
    /// Base height of the background before rows and message labels are added.
    /// </summary>
    private const int ORIGINAL_PANEL_HEIGHT = 151;
    private const int ORIGINAL_PANEL_Y = -48;


    public UICheckbox btnRefresh;
    public UILabelEx labelRefresh;
    /// <summary>
    /// Length of the refresh cooldown, counted in updateRefreshCount ticks of one second each.
    /// </summary>
    public static int FRESH_COUNT = 300;
    private int mFreshCount;
    void Start()
    {
        // The panel starts hidden and stays hidden when invitations are turned off in the game
        // settings. Otherwise it registers itself with InvitationManager and updateDisplay
        // reactivates it.
        gameObject.SetActive(false);
        if(!GameSettingsConfManager.Instance.HasInvitation)
        {
            return;
        }
        mFreshCount = FRESH_COUNT;
        InvitationManager.Instance().currentPanel = this;
        updateDisplay();
    }

    public void onRefreshBtnClick()
    {
        // The button's enabled flag acts as the cooldown lock. It is disabled, greyed and loses
        // its collider until updateRefreshCount restores it.
        if (btnRefresh.enabled)
        {
            btnRefresh.enabled = false;
            btnRefresh.isChecked = true;
            btnRefresh.transform.FindChild("Foreground").GetComponent<UISlicedSprite>().grayScale = 1;
            refreshPanel();
            mFreshCount = FRESH_COUNT;
            btnRefresh.transform.GetComponent<BoxCollider>().enabled = false;
            // Ticks every second starting immediately, so the label shows the full count at once.
            InvokeRepeating("updateRefreshCount", 0, 1);
        }
    }


    /// <summary>
    /// Shows the remaining seconds, then decrements. On the tick that shows 0 or less, it stops the
    /// repeating call, restores the button's colour and collider and puts back the button text.
    /// </summary>
    private void updateRefreshCount()
    {
        labelRefresh.text = mFreshCount+string.Empty;
        if (mFreshCount <=0 )
        {
            mFreshCount = FRESH_COUNT;
            CancelInvoke("updateRefreshCount");
            btnRefresh.enabled = true;
            btnRefresh.isChecked = true;
            btnRefresh.transform.FindChild("Foreground").GetComponent<UISlicedSprite>().grayScale = 0;
            btnRefresh.transform.GetComponent<BoxCollider>().enabled = true;
            labelRefresh.text = "刷新";
        }
        mFreshCount--;
    }
    public void updateDisplay()
    {
        // Called from Start and reactivates a panel that refreshPanel had hidden.
        gameObject.SetActive(true);
        InvitationManager manager = InvitationManager.Instance();
        info_myInvitationCode.text = "[EE7600]"+ manager.my_invitationCode;
        hasBeenInvited = false;
        if (!string.IsNullOrEmpty(manager.my_inputtedCode))
        {
            hasBeenInvited = true;
            submittedCode.text = manager.my_inputtedCode;
        }

        invitedPlayerList = manager.my_invitationList;
        // The denominator is a fixed 10, whatever the list length.
        invitedPlayersLabel.text = LangMappingKeys.OM_INVITED_NUM + ": " + invitedPlayerList.Length + " / 10";

        updateInputInfo();
        updatePlayerList();
        updateMsgAndBackground();
        // The parent grid is told to re-layout, since the panel's height changes with the row
        // count.
        transform.parent.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Maps a reward stage to its diamond amount: 1 gives 10, 2 gives 50, 3 gives 100, 4 gives 200,
    /// and anything else gives 0.
    /// </summary>
    private int getDiamondByStage(int stageLevel)
    {
        switch (stageLevel)
        {
            case 1:
                return 10;
            case 2:
                return 50;
            case 3:
                return 100;
            case 4:
                return 200;
            default:
                return 0;
        }
    }

    private void updatePrefabButton(Transform submittedButton , InvitationManager.InvitationData data)
    {
        awardType type = getType(data);

        UICheckbox checkBox = submittedButton.GetComponent<UICheckbox>();

        // getNextStep must run before clickEnable is read below, because it sets that field as a
        // side effect.
        int stageLevel = getNextStep(data);

        // Stage 5 means all four stages are already claimed, so the button is hidden.
        if (stageLevel == 5)
        {
            submittedButton.gameObject.SetActive(false);
            return;
        }

        // Written after getType has also set this field, so the stage later sent by
        // OnSubmitInvReward is the one from getNextStep.
        data.Inv_targetStage = stageLevel;
        int number = getDiamondByStage(stageLevel);
        submittedButton.FindChild("lblSubmit").GetComponent<UILabelEx>().text = number+string.Empty;

        if (clickEnable)
        {

            // Routes the click to OnSubmitInvReward on this panel, passing the button's
            // GameObject. That object is the key into dataDictionary.
            UIButtonMessage uimessage = checkBox.GetComponent<UIButtonMessage>();
            uimessage.target = gameObject;
            uimessage.trigger = UIButtonMessage.Trigger.OnClick;
            uimessage.functionName = "OnSubmitInvReward";
            checkBox.enabled = true;
            checkBox.isChecked = true;
            submittedButton.GetComponent<BoxCollider>().enabled = true;
            submittedButton.FindChild("Foreground").GetComponent<UISlicedSprite>().grayScale = 0;
        }
        else
        {
            submittedButton.GetComponent<BoxCollider>().enabled = false;
            submittedButton.FindChild("Foreground").GetComponent<UISlicedSprite>().grayScale = 1;
            checkBox.isChecked = true;
            checkBox.enabled = false;
        }
    }


    private Transform[] labelList;

    private void updatePlayerList()
    {
        int num = invitedPlayerList.Length;
        // Rows from the previous build are destroyed before new ones are made, so calling this
        // again doesn't stack duplicates.
        if (labelList != null)
        {
            foreach (Transform tran in labelList)
            {
                if (tran is Transform)
                {
                    DestroyObject(tran.gameObject);
                }
            }
        }

        ArrayList arrayList = new ArrayList();

        // Rebuilt every time, so only buttons belonging to the current rows are accepted by
        // OnSubmitInvReward.
        dataDictionary = new Dictionary<Transform, InvitationManager.InvitationData>();
        
        for (int i = 0; i < num; i++)
        {
            Transform tran = Instantiate(listPrefab) as Transform;

            Transform labelPlayerName = tran.FindChild("PlayerInviteUnit");
            InvitationManager.InvitationData data = invitedPlayerList[i];

            UILabelEx nameLabel = labelPlayerName.GetComponent<UILabelEx>();
            // The row shows a level worked out from the player's total experience, not the raw
            // value.
            int lv = WOEUtility.PlayerExp2Level(data.Inv_curExp);
            nameLabel.text = data.Inv_nickname;

            UILabel levelLabel = tran.FindChild("txtLevel").GetComponent<UILabel>();
            levelLabel.text = lv + string.Empty;

            Transform submittedButton = tran.FindChild("btnSubmit");
            updatePrefabButton(submittedButton , data);


            // Two columns, filled left then right. For example, row index 3 lands at x = -205 +
            // 282 = 77 and y = -140 - 57 = -197.
            int x = LIST_SX + (i % 2)*LIST_W_GAP;
            int y = LIST_SY -LIST_H_GAP*(i/2);
            tran.transform.parent = this.gameObject.transform;
            tran.transform.localPosition = new Vector3(x, y, -10);
            tran.localScale = new Vector3(1, 1, 1);

            arrayList.Add(tran);
            dataDictionary.Add(submittedButton, data);
        }

        labelList = (Transform[])arrayList.ToArray(typeof(Transform));
    }

    private InvitationManager.InvitationData currentActiveData;
    private Transform currentActiveBtn;

    /// <summary>
    /// Result 0 advances the row's stage to the stage just claimed, redraws that row's button for
    /// its next stage, and sets the gem total to the value sent back. Codes -1 to -5 show an error
    /// and refresh the panel. Any other code is ignored. It relies on the row remembered by
    /// OnSubmitInvReward.
    /// </summary>
    public void OnAwardReturn(int  result , int gem)
    {

        switch (result)
        { 
            case 0:
                currentActiveData.Inv_stage = currentActiveData.Inv_targetStage;
                updatePrefabButton(currentActiveBtn, currentActiveData);

                PlayerManager.instance.Player.InitGem(gem);
                DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.WM_INVITE_GET_AWARD_SUC);
                break;
            case -1:
                DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.WM_INVITE_GET_AWARD_ERROR);
                refreshPanel();
                break;
            case -2:
                DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.WM_INVITE_GET_AWARD_ERROR);
                refreshPanel();
                break;
            case -3:
                DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.WM_INVITE_GET_AWARD_ERROR);
                refreshPanel();
                break;
            case -4:
                DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.WM_INVITE_GET_AWARD_ERROR);
                refreshPanel();
                break;
            case -5:
                DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.WM_INVITE_GET_AWARD_ERROR);
                refreshPanel();
                break; 
        }
    }

    /// <summary>
    /// Result 0 keeps the typed code as the submitted one and sets the gem total. -1 means a code
    /// was already entered, so the panel is refreshed. -2, -4 and -3 leave the input box available
    /// for another try.
    /// </summary>
    public void OnInputReturn(int result , int gem)
    { 
        switch(result)
        {
            case 0:
                hasBeenInvited = true;
                submittedCode.text = inputSystem.text;
                updateInputInfo();
                DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.WM_INVITE_INPUT_SUC);
                PlayerManager.instance.Player.InitGem(gem);
                break;
            case -1:
                DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.WM_INVITE_HAS_INPUT);
                hasBeenInvited = true;
                refreshPanel();
                break;
            case -2:
            case -4:
                DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.WM_INVITE_INVALID_CODE);
                hasBeenInvited = false;
                break;
            case -3:
                hasBeenInvited = false;
                DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.WM_INVITE_FULL_LIST);
                break;
        }
    }

    /// <summary>
    /// The panel stays hidden until updateDisplay runs again.
    /// </summary>
    private void refreshPanel()
    {
        gameObject.SetActive(false);
        InvitationManager.Instance().RequireInvitationMessage();
    }

    public void onInputSubmit()
    {
        updateInputInfo();
    }

    public void OnSubmitInvReward(GameObject obj)
    {
        if (dataDictionary.ContainsKey(obj.transform))
        {
            obj.GetComponent<UICheckbox>().isChecked = true;
            // BindAllSendData is called before the event is queued, as OnClickSubmit also does.
            SnsGameManager.instance.BindAllSendData();
            InvitationManager.InvitationData data = dataDictionary[obj.transform];
            InvitationRewardEvent reward = new InvitationRewardEvent();
            reward.setData(data.Inv_uid , data.Inv_targetStage);
            // The row and its button are remembered so OnAwardReturn can update the right row when
            // the result arrives.
            currentActiveData = data;
            currentActiveBtn = obj.transform;
            NSSnsProxy.Instance.addToSendQueue(reward);
        }
    }

    private Dictionary<Transform, InvitationManager.InvitationData> dataDictionary;

    /// <summary>
    /// Set by getNextStep and read by updatePrefabButton right after, so the two calls must stay
    /// paired per row.
    /// </summary>
    private  bool clickEnable = false;

    /// <summary>
    /// Returns the stage a row's button should offer and sets clickEnable. Stage 0 offers stage 1,
    /// always clickable. Stage 4 returns 5, meaning done. Otherwise the next stage's threshold is
    /// the total experience for level 20, 30 or 40 (stages 2, 3 and 4). Stages whose threshold is
    /// below Inv_awardExp are skipped, and the button is clickable once Inv_curExp reaches the
    /// chosen threshold.
    /// </summary>
    private int getNextStep(InvitationManager.InvitationData data)
    {
        int stageLevel = data.Inv_stage;

        int targetStageLevel = stageLevel + 1;

        if (targetStageLevel == 1)
        {
            clickEnable = true;
            return targetStageLevel;
        }

        if (targetStageLevel == 5)
        {
            return targetStageLevel;
        }


        int currentExp = data.Inv_curExp;
        int awardExp = data.Inv_awardExp;

        int targetExp = 0;
        switch(targetStageLevel)
        { 
            case 2:
                targetExp = WOEUtility.TotalExpFromlv1(20);
                break;
            case 3:
                targetExp = WOEUtility.TotalExpFromlv1(30);
                break;
            case 4:
                targetExp = WOEUtility.TotalExpFromlv1(40);
                break;

        }

        // An award experience beyond the level-40 total jumps straight to a clickable stage 4.
        int maximumExp = WOEUtility.TotalExpFromlv1(40);
        if (awardExp > maximumExp)
        {
            clickEnable = true;
            return 4;
        }

        // For example, from stage 1 with Inv_awardExp between the level-20 and level-30 totals,
        // this moves to stage 3 with the level-30 threshold. The check above ensures the loop
        // stops by stage 4, whose threshold is the maximum.
        while (targetExp < awardExp)
        {

            targetStageLevel++;
            switch (targetStageLevel)
            {
                case 2:
                    targetExp = WOEUtility.TotalExpFromlv1(20);
                    break;
                case 3:
                    targetExp = WOEUtility.TotalExpFromlv1(30);
                    break;
                case 4:
                    targetExp = WOEUtility.TotalExpFromlv1(40);
                    break;

            }

        }

        if (currentExp >= targetExp)
        {
            clickEnable = true;
            return targetStageLevel;
        }
        else
        {
            clickEnable = false;
            return targetStageLevel;
        }


    }

    /// <summary>
    /// Stage 0 maps to StageOne. Otherwise the level reached by Inv_awardExp chooses stage two,
    /// three or four, for levels 20, 30 or 40. Any other level falls back to StageOne. It also
    /// writes that level into Inv_targetStage.
    /// </summary>
    private awardType getType(InvitationManager.InvitationData data)
    {
        int currentExp = data.Inv_curExp;    //总经验
        int awardlv = data.Inv_awardExp;     //已消耗经验,必须要求等级提升才给经验
        int stageLv = data.Inv_stage;        //阶段

        if (stageLv == 0)
        {
            return awardType.StageOne;
        }
        int LEVEL = WOEUtility.PlayerExp2Level(awardlv);


        data.Inv_targetStage = LEVEL;

        if (currentExp<LEVEL)
        {
            switch (LEVEL)
            { 
                case 20:
                    return awardType.StageTwoDisable;
                case 30:
                    return awardType.StageThreeDisable;
                case 40:
                    return awardType.StageFourDisable;
            }
        }
        else
        {
            switch (LEVEL)
            {
                case 20:
                    return awardType.StageTwoEnable;
                case 30:
                    return awardType.StageThreeEnable;
                case 40:
                    return awardType.StageFourEnable;
            }

        }

        return awardType.StageOne;
    }

    private void updateMsgAndBackground()
    {



        // 文字的
        int num = invitedPlayerList.Length;


        // Places the message labels just under the last row. For example, 3 players give 2 rows,
        // so target = -140 - 114 + 28 = -226.
        int target = LIST_SY - (((num+1)/2) * LIST_H_GAP);

        target += 28;

        int invitedMsgHeight = (int)(invitedMsg.relativeSize.y * invitedMsg.cachedTransform.localScale.y);

        invitedMsg.transform.localPosition = new Vector3(invitedMsg.transform.localPosition.x, target, invitedMsg.transform.localPosition.z);


        int inviteMsgHeight = (int)(inviteMsg.relativeSize.y * inviteMsg.cachedTransform.localScale.y);

        // The second message sits directly below the first, offset by the first's scaled height.
        inviteMsg.transform.localPosition = new Vector3(inviteMsg.transform.localPosition.x, target - invitedMsgHeight, inviteMsg.transform.localPosition.z);



        // 整体的 


        int panelSY = 27;
        // Base height, plus one row spacing per row plus one extra, plus both message heights.
        // With 3 players and zero-height messages that is 151 + 3 × 57 = 322.
        int height = ORIGINAL_PANEL_HEIGHT + ((((num + 1)/2)+1) * LIST_H_GAP) + inviteMsgHeight + invitedMsgHeight;
        // Centring at 27 minus half the height keeps the background's top edge fixed at 27 while
        // it grows downward. For a height of 322 the centre is at -134.
        int y = panelSY - height / 2;
        panelBackground.transform.localScale = new Vector3(panelBackground.transform.localScale.x, height, panelBackground.transform.localScale.z);
        panelBackground.transform.localPosition = new Vector3(panelBackground.transform.localPosition.x, y, panelBackground.transform.localPosition.z);
        
        
        BoxCollider boxCollider  = this.gameObject.GetComponent<BoxCollider>();

        // The collider is resized to match the background so the whole panel area receives input.
        boxCollider.center = new Vector3(boxCollider.center.x, y, boxCollider.center.z);
        boxCollider.size = new Vector3(boxCollider.size.x, height, boxCollider.size.z);

    }

    /// <summary>
    /// Shows either the input box or the already-submitted code, never both. When the box is shown,
    /// its button text is set as well.
    /// </summary>
    public void updateInputInfo()
    {
        if (hasBeenInvited)
        {
            inputSystem.gameObject.SetActive(false);
            submittedCode.gameObject.SetActive(true);
        }
        else
        {
            inputSystem.gameObject.SetActive(true);
            submittedCode.gameObject.SetActive(false);
            submitLabel.text = LangMappingKeys.OM_INVITATION_SUBMIT;
        }
    }

    public void OnClickSubmit()
    {
        SnsGameManager.instance.BindAllSendData();
        InvitationInputEvent inputEvent = new InvitationInputEvent();
        // Sends whatever is in the input box as the code to claim.
        inputEvent.setData(inputSystem.text);
        NSSnsProxy.Instance.addToSendQueue(inputEvent);
    }

    private IEnumerator wait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    } 

    /// <summary>
    /// Shows the submitted-code label without changing hasBeenInvited.
    /// </summary>
    public void hideSubmit()
    {
        inputSystem.gameObject.SetActive(false);
        submittedCode.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
    }
}
