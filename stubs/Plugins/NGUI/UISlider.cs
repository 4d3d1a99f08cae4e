// Stand-in for NGUI (2.x): UISlider, a bar whose foreground shows a value from 0 to 1: a filled sprite by its fill, any other by its width.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    /// <summary>The part that shows the value.</summary>
    public Transform foreground;

    /// <summary>The foreground's size at a value of 1; taken from the foreground when not set.</summary>
    public Vector2 fullSize = Vector2.zero;

    [SerializeField] float mValue = 1f;

    public float sliderValue
    {
        get { return mValue; }
        set
        {
            mValue = Mathf.Clamp01(value);
            if (foreground == null) return;
            UIFilledSprite filled = foreground.GetComponent<UIFilledSprite>();
            if (filled != null)
            {
                filled.fillAmount = mValue;
                return;
            }
            if (fullSize == Vector2.zero) fullSize = foreground.localScale;
            Vector3 scale = foreground.localScale;
            scale.x = fullSize.x * mValue;
            foreground.localScale = scale;
        }
    }
}
