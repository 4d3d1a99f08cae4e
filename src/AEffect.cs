/*
 * Base for Animator-driven effect components. Play starts a named state on the Animator of the
 * same GameObject. For a non-looping play with a callback, it also schedules a stop after the
 * delay, then runs the callback once and clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public abstract class AEffect : MonoBehaviour
{
    public AtkType type;
    public enum AtkType
    {
        None = 0,
        Slime = 1,
        Bomb = 2,
        SlimeDebuff = 3,
    }
    private Animator mAnim;
    private Action mDlg;
    private Coroutine mStopRoutine;

    public abstract void Play();
    public int cachedNumber = 2;
    public virtual void Play(string aName, bool isLoop, float delay = 1.0f, Action dlg = null)
    {
        if (null == mAnim)
        {
            mAnim = GetComponent<Animator>();
        }
        if (null != mAnim)
        {
            
            mAnim.Play(aName);
        }
        mDlg = dlg;
        if (!isLoop && null != mDlg)
        {
            if (null != mStopRoutine)
            {
                StopCoroutine(mStopRoutine);
            }
            // Any pending stop from an earlier play is cancelled first, so only the latest delay
            // and callback apply. A looping play, or one without a callback, schedules no
            // automatic stop.
            mStopRoutine = StartCoroutine(StopEffectAnimation(delay));
        }
    }

    public virtual void Stop()
    {
        if (null != mAnim)
        {
            mAnim.Stop();
        }
    }

    IEnumerator StopEffectAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        Stop();
        if (null != mDlg)
        {
            mDlg();
            mDlg = null;
        }
    }
}
