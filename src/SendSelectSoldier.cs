/*
 * Runs one soldier card in the troop-sending panel. The first Init binds the card to a soldier
 * type and its housing space. The second binds it to a chat message and sets the soldier count and
 * level stars. While the card is held down, Update sends one soldier per interval through the old
 * or the new chat manager. A static lock blocks any other send until the server callback releases
 * it, and the count then drops on success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SendSelectSoldier : MonoBehaviour
{
    /// <summary>
    /// Shared by every card, so only one send request from any card can be pending at a time.
    /// </summary>
    public static bool globalLocked = false;
    public UISprite m_Icon;
    public UILabel m_Count;

    public float m_SendTimeInterval = 0.3f;

    private string mCachedMsgID = string.Empty;
    private string mCachedPlayerID = String.Empty;

    private WOEObjectID mId;
    private int mCount;
    private UIDisabled2 mDisabled2;
    private bool mDisabled;
    private bool mPressed;
    private float mTime;
    private int mLeftStorage;
    private int mHouseSpace;

    public GameObject pfbStar;
    private List<GameObject> mLvStars;
    

    public void Init(WOEObjectID id, string name)
    {
        mId = id;
        m_Icon.spriteName = name;

        mDisabled2 = GetComponent<UIDisabled2>();
        // A card starts disabled and stays that way until UpdateLeftStorage finds room for this
        // soldier.
        mDisabled = true;
        mPressed = false;
        mTime = 0f;

        mHouseSpace = (int)Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetData(mId).housingSpace;
    }

    public void Init(string msgID, string playerID, int level, int count)
    {
        mCachedMsgID = msgID;
        mCachedPlayerID = playerID;
        mCount = count;
        m_Count.text = string.Format(Conf.LangMappingKeys.SENDSOLDIER_02, mCount);

        if (mLvStars == null)
        {
            mLvStars = new List<GameObject>();
        }
        SoldierCard_Train.SetSoldierStars(pfbStar, mLvStars, level);
        UpdateLeftStorage();
    }

    private void Update()
    {
        float now = Time.time;
        // OnPress resets mTime to 0, so the first send happens at once. If pressed at Time.time
        // 12.0, 12.0 - 0 > 0.3 sends, and the next send comes after 12.3.
        if (mPressed && now - mTime > m_SendTimeInterval)
        {
            DoSendSoldier();
            mTime = now;
        }
    }

    void OnDisable()
    {
        // Clears the press so that a hidden card stops sending.
        mPressed = false;
    }

    void OnPress(bool isPress)
    {
        mPressed = isPress;

        if (isPress)
        {
            mTime = 0f;
        }
    }

    void DoSendSoldier()
    {
        if (globalLocked) return;
        if (mDisabled) return;
        if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat)
        {
            ChatManager.instance.SendSoldier(mId);
        }
        else
        {
            NewChatManagerV2.instance.SendSoldier(mId, mCachedPlayerID, mCachedMsgID);
        }

        // The lock is set after the request goes out. The callback is a single field, so this
        // card's handler replaces any earlier one.
        globalLocked = true;
        SnsGameManager.instance.onSendSoldierComplete = OnSendSoldierBack;
    }

    public void OnSendSoldierBack(bool ret)
    {
        globalLocked = false;

        // Only a successful send decrements the shown count. Enabling and disabling is left to
        // UpdateLeftStorage.
        if (ret)
        {
            mCount -= 1;
            m_Count.text = string.Format(Conf.LangMappingKeys.SENDSOLDIER_02, mCount);
        }
    }

    /// <summary>
    /// The card is disabled when no soldiers are left or when the soldier does not fit the
    /// message's remaining space. For example, housing space 5 against 3 left disables it, and the
    /// stars turn gray.
    /// </summary>
    public void UpdateLeftStorage()
    {
        // 为 0 的时候已经处理完
        if (mCount <= 0)
        {
            mDisabled2.Disable();
            mDisabled = true;
            SoldierCard_Train.SetStarsGrayScale(mLvStars, 1);
        }
        else
        {
            if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat)
            {
                mLeftStorage = ChatManager.instance.GetLeftStorage(mCachedMsgID);
            }
            else
            {
                mLeftStorage = NewChatManagerV2.instance.GetLeftStorage(mCachedMsgID);
            }

            if (mHouseSpace > mLeftStorage)
            {
                mDisabled2.Disable();
                mDisabled = true;
                SoldierCard_Train.SetStarsGrayScale(mLvStars, 1);
            }
            else
            {
                mDisabled2.Enable();
                mDisabled = false;
                SoldierCard_Train.SetStarsGrayScale(mLvStars, 0);
            }
        }
    }
}
