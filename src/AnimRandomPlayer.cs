/*
 * Plays clips from clipName in random order without end: each clip is forced to play once, and its
 * completion callback waits waitTime seconds before starting another.
 */
using UnityEngine;
using System.Collections;

public class AnimRandomPlayer : MonoBehaviour {
    public tk2dSpriteAnimator animSprite;
    public string[] clipName;
    public float waitTime;
    public int frameRate;

    private void Awake() {
        animSprite.AnimationCompleted = AnimatorCompleteDelegate;
        playRandom();
    }

    private void playRandom() {
        // With an empty array nothing plays, so no completion fires and the cycle never starts.
        if ( clipName.Length > 0) {
            int _randomIdx = Random.Range(0, clipName.Length);
            animSprite.Play( clipName[_randomIdx] );
            // Once wrap mode lets the clip finish, which fires AnimationCompleted and keeps the
            // loop going.
            animSprite.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
        }
    }

    private void AnimationCompleteDelegate( tk2dAnimatedSprite sprite, int clipId ) {
        StartCoroutine(NextAnim());
    }

    private void AnimatorCompleteDelegate( tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip ) {
        StartCoroutine(NextAnim());
    }

    IEnumerator NextAnim() {
        yield return new WaitForSeconds(waitTime);
        playRandom();
    }

}
