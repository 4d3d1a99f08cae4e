/*
 * Places a popup showing a chat player's name next to the clicked entry. Its visit button fades
 * clouds in and then moves to that player's base. Init stores the player and message, keeps the
 * popup's own x with the click's y and z, and clamps the background inside the given vertical
 * limit. The visit click sends "OnClickMove" to the old or new chat manager, as the NewChat
 * setting selects.
 */
using UnityEngine;
using Conf;

public class ChatPopupUI : MonoBehaviour
{
    private const float cBtnSideSpace = 52;
    private const float cBtnHeight = 56;
    public Transform m_TsfRoot;
    public Transform m_BackgroundRoot;
    public Transform m_BackgroundSprite;
    public UILabel m_MainName;
    public GameObject m_BtnVisit;
    private string PlayerUID;
    public string MessageID;

    public static Vector3 sClickPosition;
    float cHalfUIHeight;
    public void Init(string name, string uid, Vector3 pos, string messageID, float screenHeight)
    {
        this.gameObject.SetActive(true);
        m_MainName.text = name;
        this.PlayerUID = uid;
        this.MessageID = messageID;
        sClickPosition = new Vector3(this.transform.position.x, pos.y, pos.z);
        // The height passed in is used directly as the half-height limit in AdjustPosition.
        cHalfUIHeight = screenHeight;
        AdjustPosition(sClickPosition, m_TsfRoot, m_BackgroundRoot, m_BackgroundSprite, cHalfUIHeight);
    }
    private void OnVisitClick()
    {
        if (!BaseConf<GameSettingsConfManager>.Instance.NewChat)
        {
            ChatManager.instance.transform.gameObject.SendMessage("OnClickMove");
        }
        else
        {
            NewChatManagerV2.instance.transform.gameObject.SendMessage("OnClickMove");
        }
        CloudFadeUI.instance.FadeIn();
        // The base change runs only in the fade's end callback.
        CloudFadeUI.instance.animEndDelegate = CloudFadeInEnd;
    }
    private void CloudFadeInEnd()
    {
        CocGameManager.instance.BuildToFriend(PlayerUID);
    }
    private void AdjustPosition(Vector3 eventPosition, Transform root, Transform backgroundRoot, Transform backgroundSprite, float halfScreenHeight)
    {
        // Converts the click y to the root's parent space. The background sits half its height
        // above the root and is shifted back inside the limit. Example: eventY 300, background 200
        // high, limit 320: 400 exceeds 320, so the offset is -80 and the background root lands at
        // y 20.
        float eventY = root.parent.InverseTransformPoint(eventPosition).y;
        Vector3 dstPos = root.localPosition;
        dstPos.y = eventY;
        root.localPosition = dstPos;

        float backgroundHeight = backgroundSprite.localScale.y / 2f;

        float backgroundOffset = 0f;
        if (eventY + backgroundHeight > halfScreenHeight)
        {
            backgroundOffset += halfScreenHeight - eventY - backgroundHeight;
        }
        else if (eventY - backgroundHeight < -halfScreenHeight)
        {
            backgroundOffset += backgroundHeight - eventY - halfScreenHeight;
        }

        backgroundRoot.localPosition = new Vector3(0f, backgroundHeight + backgroundOffset, 0f);
    }
}
