/*
 * Shows a popup for sending troops to a chat message. init finds the UIRoot, clamps the panel
 * vertically inside the screen and shows how many soldiers have been sent so far. The panel hides
 * itself at five sent or for another message. init then builds or refreshes one SendSelectSoldier
 * card per enabled avatar, with the troop counts from camp. The cards are created once and given
 * the new message on each later init.
 */
using System;
using System.Collections.Generic;
using Conf;
using UnityEngine;

public class SendSoldierPanel : MonoBehaviour
{
    public float halfPanelHight = 150f;
    public UILabel lblNum;
    private string msgID;
    public UIGrid m_SendSoldierCardGrid;
    public SendSelectSoldier m_SendSoldierCardPrefab;
    private float hight;
    private UIRoot mUIRoot;
    private SendSelectSoldier[] mSendSoldierCards;

    public void init(string msgID, string playerID, Vector3 localPosition)
    {
        // The UIRoot is found by walking up the parents, and it is cached after the first
        // successful lookup.
        if (this.mUIRoot == null)
        {
            for (var tr = gameObject.transform; tr != null && this.mUIRoot == null; tr = tr.parent)
            {
                this.mUIRoot = tr.GetComponent<UIRoot>();
            }
        }
        
        this.msgID = msgID;
        this.hight = this.mUIRoot.activeHeight;
        var localY = localPosition.y;
        // The panel's center is kept between 0 and -activeHeight. With halfPanelHight 150 and
        // activeHeight 640, -50 becomes -150 and -600 becomes -490.
        if (localY + this.halfPanelHight > 0)
        {
            localY = -this.halfPanelHight;
        }
        else if (localY - this.halfPanelHight < -this.mUIRoot.activeHeight)
        {
            localY = -this.mUIRoot.activeHeight + this.halfPanelHight;
        }

        var newLocal = localPosition;
        newLocal.y = localY;
        this.gameObject.transform.localPosition = newLocal;
        // The number already sent comes from the selected message under the old chat, or from
        // saved data under the new chat.
        if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat)
        {
            this.SetSentNumbers((ChatManager.instance.SelectMessage as MsgSendSoldier).localSendNum, msgID);
        }
        else
        {
            this.SetSentNumbers(SaveDataManager.instance.GetSendSoldierNumber(msgID), msgID);
        }

        this.InitSendSoldierCards(msgID, playerID);
        SnsGameManager.instance.BindAllSendData();
    }

    /// <summary>
    /// Anything but the current message, or five or more sent, hides the panel. A count of 3 gives
    /// SENDSOLDIER_01 + "3/5".
    /// </summary>
    public void SetSentNumbers(int num, string msgID)
    {
        if (string.Equals(msgID, this.msgID))
        {
            if (num < 5)
            {
                this.lblNum.text = LangMappingKeys.SENDSOLDIER_01 + num + "/5";
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    private void OnClickClose()
    {
        this.gameObject.SetActive(false);
    }

    private void InitSendSoldierCards(string msgID, string playerID)
    {
        bool needReposition = false;

        var troopInCamp = WOECamera.instance.buildSceneManager.GetMilitary();
        var player = PlayerManager.instance.Player;
        var fatherTrans = this.m_SendSoldierCardGrid.transform;
        var avatarConfMgr = Conf.BaseConf<Conf.AvatarConfManager>.Instance;
        List<WOEObjectID> lstSoldierIds = new List<WOEObjectID>();

        // Only avatars whose enable value is above zero get a card, in the order the config lists
        // them.
        foreach (Conf.ShopItemBaseConf conf in BaseConf<ShopItemConfManager>.Instance.cnf_avatars)
        {
            if (conf.enable <= 0)
            {
                continue;
            }
            lstSoldierIds.Add(conf.m_Id);
        }
            
        // The array is sized on the first call only, and later calls reuse its cards by index.
        if (this.mSendSoldierCards == null)
        {
            needReposition = true;
            this.mSendSoldierCards = new SendSelectSoldier[lstSoldierIds.Count];
        }

        for (int i = 0; i != lstSoldierIds.Count; ++i)
        {
            var soldierId = lstSoldierIds[i];
            CryptoIntVar count;
            // Soldiers not found in camp get a count of 0, which disables their card.
            if (!troopInCamp.TryGetValue(soldierId, out count))
            {
                count = 0;
            }

            var level = player.GetSoldierLevel(soldierId);

            var soldierCard = this.mSendSoldierCards[i];
            if (soldierCard == null)
            {
                soldierCard = CocUIUtility.CreateInstance<SendSelectSoldier>(this.m_SendSoldierCardPrefab, fatherTrans);
                soldierCard.Init(soldierId, avatarConfMgr.GetData(soldierId).name);
                this.mSendSoldierCards[i] = soldierCard;
            }

            soldierCard.Init(msgID, playerID, level, (int)count);
        }

        // The grid is laid out only after the cards have been created, not on later refreshes.
        if (needReposition)
        {
            this.m_SendSoldierCardGrid.Reposition();
        }
    }

    /// <summary>
    /// Rechecks every card's remaining storage, for example after a send changes it.
    /// </summary>
    public void UpdataSoliderCard()
    {
        for (int i = 0; i < this.mSendSoldierCards.Length; i++)
        {
            if (this.mSendSoldierCards[i] != null)
            {
                this.mSendSoldierCards[i].UpdateLeftStorage();
            }
        }
    }

    public string MessageId
    {
        get { return this.msgID; }
    }
}
