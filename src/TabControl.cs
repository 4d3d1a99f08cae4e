/*
 * Switches a tab between two looks, leaving exactly one of its two sprites active.
 */
using UnityEngine;

public class TabControl : MonoBehaviour
{
    public UISprite backGround;
    public UISprite foreGround;

    void Start()
    {

    }

    public void SetForGround()
    {
        backGround.gameObject.SetActive(false);
        foreGround.gameObject.SetActive(true);
    }

    public void SetBackGround()
    {
        foreGround.gameObject.SetActive(false);
        backGround.gameObject.SetActive(true);
    }


}
