/*
 * Toggles a slide-out chat panel between shown and hidden when its move control is clicked,
 * playing the show or hide clip and swapping which arrow is visible. A game-settings flag picks
 * which of two chat managers is opened, closed and asked to refresh message tips. Update copies
 * whether the animation is playing into isMoving, and clicks are ignored while it is true, so a
 * toggle can't start mid-animation.
 */
using UnityEngine;

public class ScrollView : MonoBehaviour
{
    public GameObject MoveButton;
    public GameObject LeftArrow;
    public GameObject RightArrow;
    public bool isDisplay = false; //是否显示
    public bool isMoving = false;

    public Animation moveAnim;
    public AnimationClip clipMoveShow;
    public AnimationClip clipMoveHide;

    public System.Action<bool> evtScrollChanged;

    void Start()
    {
        LeftArrow.SetActive(false);
        RightArrow.SetActive(true);
    }

    void OnClickMove()
    {
        if (null != evtScrollChanged && isMoving == false)
        {
            // Listeners get isDisplay before it flips, so true means the panel is about to hide.
            evtScrollChanged(isDisplay);
        }
        if (isMoving == false)
        {
            if (isDisplay == true)
            {
                moveAnim.Play(clipMoveHide.name);
                LeftArrow.SetActive(false);
                RightArrow.SetActive(true);
                isDisplay = false;

                if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat == false)
                {
                    ChatManager.instance.CloseChat();
                    // On the older chat path, hiding also stores the server time under the
                    // total-chat timestamp.
                    SaveDataManager.instance.SaveTimeStamp(SaveDataManager.SAVETIMESTAMP.TotalChat, System.Convert.ToInt32(DalteRen.instance.GetServerTime()));
                }
                else
                {
                    NewChatManagerV2.instance.Close();
                }

            }
            else
            {
                moveAnim.Play(clipMoveShow.name);
                LeftArrow.SetActive(true);
                RightArrow.SetActive(false);
                isDisplay = true;
                if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat)
                {
                    NewChatManagerV2.instance.Open();
                }
            }
            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat == false)
            {
                ChatManager.instance.UpdateMessageTips();
            }
            else
            {
                NewChatManagerV2.instance.UpdateMessageTips();
            }
        }
    }

    void Update()
    {
        // isMoving is refreshed only once per frame, so it stays false until the next Update after
        // a clip starts.
        if (moveAnim.isPlaying)
        {
            isMoving = true;
        }
        else
        {
            isMoving = false;
        }
    }

    public void addMessage()
    {

    }
}
