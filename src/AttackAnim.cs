/*
 * Briefly enlarges the sprite to 1.2 times the scale captured in Awake, then restores it after 0.1
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class AttackAnim : MonoBehaviour {

    tk2dSpriteAnimator sprite;
    Vector3 baseScale;

    public void Awake() {
        sprite = GetComponent<tk2dSpriteAnimator>();
        baseScale = sprite.Sprite.scale;
    }

    public void Attack() {

        // Scaling from baseScale rather than the current scale keeps rapid repeated attacks from
        // compounding.
        sprite.Sprite.scale = baseScale * 1.2f;
        StartCoroutine(WaitAndReset());

    }

    IEnumerator WaitAndReset() {
        yield return new WaitForSeconds(0.1f);
        sprite.Sprite.scale = baseScale;
    }
}
