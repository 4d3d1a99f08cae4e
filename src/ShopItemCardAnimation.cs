/*
 * Flips a shop card between its content face and its intro face by animating the root's x scale
 * toward +1 or -1. PlayAnimation sets the target and turns on Update, which switches the visible
 * face when the scale passes zero and then turns itself off at the target.
 */
using UnityEngine;

public class ShopItemCardAnimation : MonoBehaviour
{
    public GameObject m_ItemContentRoot;
    public GameObject m_ItemIntroRoot;
    public Transform m_RootTransform;
    public float m_AnimationDelta;

    float mTarget;

    void Awake()
    {
        m_RootTransform.localScale = Vector3.one;
        m_ItemContentRoot.SetActive(true);
        m_ItemIntroRoot.SetActive(false);
        enabled = false;
    }

    void Update()
    {
        Vector3 raw = m_RootTransform.localScale;
        float x = Mathf.MoveTowards(raw.x, mTarget, Time.deltaTime * m_AnimationDelta);
        // A negative product means the scale changed sign this frame, which is the midpoint of the
        // flip, so the other face is shown.
        if (x * raw.x < 0)
        {
            m_ItemContentRoot.SetActive(x > 0);
            m_ItemIntroRoot.SetActive(x < 0);
        }
        raw.x = x;
        m_RootTransform.localScale = raw;

        // Switching the component off stops Update from running until PlayAnimation is called
        // again.
        if (x == mTarget)
            enabled = false;
    }

    public void PlayAnimation(bool isShowInfo)
    {
        enabled = true;
        mTarget = isShowInfo ? -1 : 1;
    }

    public void Reset()
    {
        m_RootTransform.localScale = Vector3.one;
        m_ItemContentRoot.SetActive(true);
        m_ItemIntroRoot.SetActive(false);
    }
}
