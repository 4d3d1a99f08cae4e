/*
 * Scrolling marquee popup that plays queued GM and player announcements one at a time. Adding text
 * while idle starts it. Each frame the label slides left by speed until it has passed its own
 * width, and then the next message is picked. When both queues are empty, the popup closes. A
 * message repeats by being requeued at the back of its list until its plays run out. sInstance
 * holds the live instance from Awake until OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAssistedText : AUiPop
{
    /// 是否忽略Time.timeScale对该组件的影响 
    public bool ignoreTimeScale = false;
    public UISprite sprBg;
    public UILabel txtMsg;
    public Transform startPos;

    public static UIAssistedText sInstance = null;

    private enum MsgType
    {
        Gm,
        Player,
    }

    private class MsgConfig
    {
        public MsgType type = MsgType.Player;
        public string message;
        /// <summary>
        /// A message added with times of 0 or less still plays once, because it is returned before
        /// the count is checked; it is just not requeued.
        /// </summary>
        public int times;
    }
    // 滚动速率
    public float speed = 2f;
    private List<MsgConfig> gmMessages;
    private List<MsgConfig> playerMessages;
    private MsgConfig curMessage;

    private float mLastRealTime = 0f;
    private Vector3 mTxtStartPos = Vector3.zero;
    private float mMsgWidth;

    void Awake()
    {
        sInstance = this;

        curMessage = null;
        gmMessages = new List<MsgConfig>();
        playerMessages = new List<MsgConfig>();
    }

    void OnDestroy()
    {
        sInstance = null;
    }

    void Start()
    {
        mLastRealTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        updateScrollingText();
    }

    public void addGmText(string txt, int times)
    {
        addDynamicText(MsgType.Gm, txt, times);
    }

    public void addPlayerText(string txt, int times = 1)
    {
        addDynamicText(MsgType.Player, txt, times);
    }

    private void addDynamicText(MsgType type, string txt, int times)
    {
        MsgConfig msg = null;

        msg = new MsgConfig();
        msg.type = type;
        msg.message = txt;
        msg.times = times;

        if (MsgType.Gm == type)
        {
            gmMessages.Add(msg);
        }
        else if (MsgType.Player == type)
        {
            playerMessages.Add(msg);
        }

        if (null == curMessage)
        {
            reloadText();
        }
    }

    /// <summary>
    /// With ignoreTimeScale, it returns the real seconds since the last read, counting from the
    /// mark set in Start, and advances that mark.
    /// </summary>
    private float DeltaTime
    {
        get
        {
            float dt = Time.deltaTime;
            if (ignoreTimeScale)
            {
                dt = Time.realtimeSinceStartup - mLastRealTime;
                mLastRealTime = Time.realtimeSinceStartup;
            }
            return dt;
        }
    }

    private void updateScrollingText()
    {
        bool isMsgOver = false;
        if (null == curMessage)
        {
            return;
        }

        // The step is speed per frame and is not scaled by time; speed 2 at 60 fps moves 120 units
        // per second.
        mTxtStartPos.x -= speed;
        // The message ends once x is further left than minus its width; width 300 ends past -300.
        // x is reset to the start so the next text begins there.
        if (mTxtStartPos.x < -mMsgWidth)
        {
            mTxtStartPos.x = startPos.localPosition.x;
            isMsgOver = true;
        }

        txtMsg.cachedTransform.localPosition = mTxtStartPos;
        if (isMsgOver)
        {
            reloadText();
        }
    }

    private void reloadText()
    {
        curMessage = nextMessage(curMessage);
        if (null == curMessage)
        {
            close();
            return;
        }
        repositionMsg();
    }

    private void repositionMsg()
    {
        mTxtStartPos.x = startPos.localPosition.x;
        txtMsg.text = curMessage.message;
        mMsgWidth = txtMsg.cachedTransform.localScale.x * txtMsg.relativeSize.x;
        open();
    }

    private MsgConfig nextMessage(MsgConfig curMsg)
    {
        // Player messages go first when nothing is showing; after that the queues alternate, and
        // each falls back to the other when empty.
        if (null == curMsg)
        {
            curMsg = getMsgWithCheck(playerMessages);

            if (null == curMsg)
            {
                curMsg = getMsgWithCheck(gmMessages);
            }
        }
        else if (MsgType.Gm == curMsg.type)
        {
            // 轮到玩家的消息
            curMsg = getMsgWithCheck(playerMessages);

            if (null == curMsg)
            {
                curMsg = getMsgWithCheck(gmMessages);
            }
        }
        else if (MsgType.Player == curMsg.type)
        {
            curMsg = getMsgWithCheck(gmMessages);

            if (null == curMsg)
            {
                curMsg = getMsgWithCheck(playerMessages);
            }
        }
        return curMsg;
    }

    private MsgConfig getMsgWithCheck(List<MsgConfig> srcMsgs)
    {
        MsgConfig msg = null;
        if (srcMsgs.Count <= 0)
        {
            return null;
        }

        // Takes the head and moves it to the tail while plays remain, so repeating messages
        // interleave with others in the same list.
        msg = srcMsgs[0];
        msg.times--;
        srcMsgs.Remove(msg);
        if (msg.times > 0)
        {
            srcMsgs.Add(msg);
        }
        return msg;
    }
}
