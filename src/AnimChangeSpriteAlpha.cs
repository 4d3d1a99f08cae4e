/*
 * Copies the ratio field into the sprite's alpha whenever ratio changes, in the editor too, so
 * animations can drive alpha through ratio.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UISprite))]
public class AnimChangeSpriteAlpha : MonoBehaviour {

    private UISprite mSprite;
    private float mLastRatio;

    public float ratio = 1f;

    void Awake()
    {
        mSprite = gameObject.GetComponent<UISprite>();
        mLastRatio = ratio;
    }

    void Update()
    {
        if ( !ratio.Equals(mLastRatio) )
        {
            mSprite.alpha = ratio;
            mLastRatio = ratio;
        }
    }
}
