using UnityEngine;

public class InboxRefreshButton : MonoBehaviour {
    public float m_RotateAngle = 360f * 3f;
    public float m_Duration = 2f;
    public float m_Interval = 300f; // 5*60

    Transform mTransform;

    float mTime;
    float mLastRefreshTime;

    static InboxRefreshButton sBtnRefrsh = null;
    void Start() {
        sBtnRefrsh = this;
        mTransform = transform;
        mLastRefreshTime = Time.realtimeSinceStartup;
        enabled = false;
    }

    void Update() {
        mTime += Time.deltaTime;
        float t = Mathf.Clamp01(mTime / m_Duration);
        float angle = Mathf.Lerp(0f, m_RotateAngle, t);
        mTransform.localRotation = Quaternion.Euler(0f, 0f, angle);
        if(t == 1f) {
            mTransform.localRotation = Quaternion.identity;
            enabled = false;
        }
    }

    void OnClick() {
        if(enabled) {
            return;
        }
        #if !UNITY_EDITOR
        float now = Time.realtimeSinceStartup;
        if(now - mLastRefreshTime >= m_Interval) {
            SnsGameManager.instance.UpdateAllMails();
            mLastRefreshTime = now;
        }
        #endif
        enabled = true;
        mTime = 0f;
    }



    public static void ResetInboxRefreshButton() {
        if (null != sBtnRefrsh) {
            sBtnRefrsh.mLastRefreshTime = 0;
        }
    }

    public static void AutoClickInboxRefreshButton()
    {
        if (null == sBtnRefrsh)
        {
            return;
        }
        sBtnRefrsh.mLastRefreshTime = 0;
        sBtnRefrsh.OnClick();
    }
}
