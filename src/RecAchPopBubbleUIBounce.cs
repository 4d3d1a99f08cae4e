/*
 * Plays a scale bounce on the bubble repeatedly while it is fully open, waiting mInterval seconds
 * between plays. The interval grows with PlayerManager.curRecAchieveIndex, and the component
 * switches itself off once that index passes 21.
 */
using UnityEngine;

public class RecAchPopBubbleUIBounce : MonoBehaviour {

    public AnimationCurve m_AnimationScaleX;
    public AnimationCurve m_AnimationScaleY;
    public float m_Duration;

    RecAchPopBubbleUI mMaster;
    float mInterval;
    PlayerManager mPlayerManager;
    Transform mTransform;

    float mAnimationTime;
    float mCountdownTime;

	void Start () {
        mMaster = GetComponent<RecAchPopBubbleUI>();
        mPlayerManager = PlayerManager.instance;
        mTransform = transform;
        
        SetInterval();

        // Zero animation time means the first bounce plays as soon as the bubble opens.
        mAnimationTime = 0f;
        mCountdownTime = 0f;
	}
	
	void Update () {
        // Only runs in Opened, when the bubble's own component is disabled, so the two never write
        // the scale in the same frame.
        if (mMaster.CurrentState != RecAchPopBubbleUI.State.Opened)
            return;

        if (mAnimationTime < m_Duration)
        {
            mAnimationTime += Time.deltaTime;
            float t = mAnimationTime / m_Duration;
            if (t > 1f)
                t = 1f;

            mTransform.localScale = new Vector3(m_AnimationScaleX.Evaluate(t), m_AnimationScaleY.Evaluate(t), 1f);
        }
        else
        {
            mCountdownTime += Time.deltaTime;

            // After the countdown both timers reset, restarting the bounce.
            if (mCountdownTime > mInterval)
            {
                mAnimationTime = 0f;
                mCountdownTime = 0f;
            }
        }
	}

    public void OnRecAchClaimed()
    {
        if (!IxleRia.WoeLuaProxy.Instance.InReview)
        {
            // Index 22 ends the newbie flow; this is skipped while InReview.
            if (mPlayerManager.curRecAchieveIndex == 22)    // 如果打完了最后一部
            {
                TutRoot.sInstance.StartNewbieEnd();
                CocGameManager.instance.empireAndRankUI.SendMessage("OnCloseClick");
            }
        }

        // Re-reads the index; after the final claim this disables the bounce.
        SetInterval();
    }

    void SetInterval()
    {
        if (mPlayerManager.curRecAchieveIndex > 21)
        {
            enabled = false;
            return;
        }

        // Index 0 waits 20 s, 1 to 5 wait 45 s, 6 to 15 wait 90 s and 16 to 21 wait 180 s; a
        // negative index leaves mInterval as it was.
        if (mPlayerManager.curRecAchieveIndex == 0)
        {
            mInterval = 20f;
        }
        else if (mPlayerManager.curRecAchieveIndex > 0 && mPlayerManager.curRecAchieveIndex <= 5)
        {
            mInterval = 45f;
        }
        else if (mPlayerManager.curRecAchieveIndex > 5 && mPlayerManager.curRecAchieveIndex <= 15)
        {
            mInterval = 90f;
        }
        else if (mPlayerManager.curRecAchieveIndex > 15 && mPlayerManager.curRecAchieveIndex <= 21)
        {
            mInterval = 180f;
        }
    }
}
