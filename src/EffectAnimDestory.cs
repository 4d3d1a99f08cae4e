/*
 * Once a tk2d animation stops, the object is returned to ObjectPoolManager if OnlyDeactivate is
 * set and destroyed otherwise.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(tk2dSpriteAnimator))]
public class EffectAnimDestory : MonoBehaviour
{
    public bool OnlyDeactivate;
    private tk2dSpriteAnimator anim;

    void Awake()
    {
        anim = GetComponent<tk2dSpriteAnimator>();
    }

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            // Because the check runs every half second, removal can lag the end of the animation
            // by up to 0.5 s. Reactivation runs OnEnable again, which restarts the check.
            yield return new WaitForSeconds(0.5f);
            if (!anim.Playing)
            {
                if (OnlyDeactivate)
                    ObjectPoolManager.Unspawn(gameObject);
                else
                    Destroy(gameObject);
                break;
            }
        }
    }
}
