/*
 * Shows a number with a one-shot animation and deactivates its own GameObject once the animation
 * is no longer playing.
 */
using UnityEngine;

public class CollectGemAnim : MonoBehaviour {

    public UILabel txtNumber;
    public Animation collectGemAnim;

    void Start()
    {
    }

    void Update()
    {
        if (!collectGemAnim.isPlaying)
        {
            gameObject.SetActive(false);
        }
    
    }

    public void Play(int num)
    {
        txtNumber.text = num.ToString();
        gameObject.SetActive(true);
        collectGemAnim.Play();
    }
}
