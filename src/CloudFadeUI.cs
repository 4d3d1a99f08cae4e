/*
 * Covers the screen by playing one animation clip backwards and uncovers it by playing forwards,
 * keeping every UICamera under the same root, and WOECamera input, off while covered. FadeIn jumps
 * to the clip end and cuts input at once. Update checks the clip time each frame: reaching zero
 * while reversing fires the one-shot callbacks, and playing forwards restores input at zero and
 * hides the panel at the end. FadeOut also starts a coroutine that restores input after one clip
 * length if it is still off.
 */
using System.Collections;
using UnityEngine;

public class CloudFadeUI : MonoBehaviour
{
    public delegate void AnimEndDelegate();
    public AnimEndDelegate animEndDelegate;

    private const float ANIM_SPEED = 1.5f;

    private static CloudFadeUI mInstance;
    private UIPanel mPanel;
    private UICamera[] mUICameras;
    private System.Action<object> evtOnFadeInEnd = null;
    private object evtArgs = null;

    private Animation mAnim;
    private AnimationState mAnimState;

    public static CloudFadeUI instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake()
    {
        mInstance = this;
        mPanel = this.gameObject.GetComponent<UIPanel>();
        mPanel.enabled = false;
        mUICameras = this.transform.root.GetComponentsInChildren<UICamera>();
	    mAnim = GetComponent<Animation>();
		mAnimState = mAnim["CloudFade"];
    }

	/// <summary>
	/// The callback is stored after FadeIn starts, so it runs once when the reverse play reaches
	/// zero and is then cleared.
	/// </summary>
	public void FadeInWithArgs(System.Action<object> evt, object args) {
		FadeIn();
		evtOnFadeInEnd = evt;
		evtArgs = args;
	}

    public void FadeIn()
    {
        mPanel.enabled = true;
	    mAnimState.speed = -ANIM_SPEED;
	    mAnimState.time = mAnimState.length;
		mAnim.Play("CloudFade");
        foreach (var cam in mUICameras)
        {
            cam.enabled = false;
        }
        WOECamera.instance.enableInput = false;
    }

    public void FadeOut()
    {
        // Does nothing unless a fade-in has enabled the panel.
        if (!mPanel.enabled) return;

	    mAnimState.speed = ANIM_SPEED;
		mAnim.Play("CloudFade");
        StartCoroutine(OnFadeoutTimeout(mAnimState.length));
    }

	private void Update() {
		if (GetComponent<Animation>().isPlaying) {
			// 动画是可以动态调整方向的.
			var time = Mathf.Clamp(mAnimState.time, 0.0f, mAnimState.length);
            if (mAnimState.speed < 0.0f && time < Mathf.Epsilon) {
                AnimEnd();
            } else if (mAnimState.speed > 0.0f) {
                // Clamped time near zero while playing forwards means uncovering has just begun,
                // so cameras and input return here.
                if (time < Mathf.Epsilon) {
                    foreach (var cam in mUICameras) {
                        cam.enabled = true;
                    }
                    WOECamera.instance.enableInput = true;
                }
                else if (Mathf.Abs(time - mAnimState.length) < Mathf.Epsilon) {
                    AnimEnd();
                    mPanel.enabled = false;
                }
            }
		}
	}

    /// <summary>
    /// Stopping first keeps Update from reaching this again; each callback is cleared after one
    /// call.
    /// </summary>
    private void AnimEnd() {
        GetComponent<Animation>().Stop();

        if (animEndDelegate != null)
        {
            animEndDelegate();
            animEndDelegate = null;
        }

        if (evtOnFadeInEnd != null)
        {
            evtOnFadeInEnd(evtArgs);
            evtOnFadeInEnd = null;
            evtArgs = null;
        }
    }

    IEnumerator OnFadeoutTimeout(float delay) {
        yield return new WaitForSeconds(delay);
        if (!WOECamera.instance.enableInput) {
            foreach (var cam in mUICameras) {
                cam.enabled = true;
            }
            WOECamera.instance.enableInput = true;
        }
    }
}
