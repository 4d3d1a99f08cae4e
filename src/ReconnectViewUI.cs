/*
 * Shows a reconnect overlay through static Open and Close. The first Open loads the prefab from
 * Resources, places it under the popup tips' parent and caches its Animator, and later Opens
 * replay the search animation and reactivate it. Close resets the animator and hides the view,
 * keeping the instance for reuse.
 */
using UnityEngine;

public class ReconnectViewUI : MonoBehaviour
{
    const string cUIKey = "NetLag/ReconnectViewUI";

    const string AnimSearching = "AnimSearching";

    Animator mAnim;

    static private ReconnectViewUI sInstance = null;
    
    void Awake()
    {
        sInstance = this;
    }

    static public void Open()
    {
        if (null == sInstance)
        {
            ReconnectViewUI prefabRC = Resources.Load<ReconnectViewUI>(cUIKey);
            sInstance = Instantiate(prefabRC);

            Transform parentRC = DalteRen.instance.popupTips.transform.parent;
            sInstance.transform.SetParent(parentRC);//设置父类
            sInstance.transform.localPosition = Vector3.zero;//设置位置
            sInstance.transform.localScale = Vector3.one;//设置缩放

            sInstance.mAnim = sInstance.gameObject.GetComponent<Animator>();

            // A fresh instance is already active and in its default animation, so it returns here.
            return;
        }

        sInstance.mAnim.Play(AnimSearching);
        sInstance.gameObject.SetActive(true);
    }

    static public void Close()
    {
        if(null == sInstance)
        {
            return;
        }

        sInstance.mAnim.Rebind();
        sInstance.gameObject.SetActive(false);
    }

	void Start ()
    {
	
	}

    public void OnCancelClick()
    {
        // Cancel hides the overlay and asks the game manager to go back to build mode.
        Close();
        CocGameManager.instance.SendMessage("BattleToBuild");
    }
}
