/*
 * Fills a player row in an invite list from InvitePlayerData. On click it asks the root UI to show
 * a popup for that player, and dragging hides the popup.
 */
using UnityEngine;

public class InvitePlayerCardUI : EmpireDetailCardUI
{
    public Transform m_MenuIcon;

    private InvitePlayerData mData;
    public void Init(EmpireAndRankUI root, InvitePlayerData data)
    {
        mData = data;

        int level = WOEUtility.PlayerExp2Level(data.Exp);

        Init(data.NickName, null, level, data.ReputationPoint, root);

        Vector3 oldMenuIconPos = m_MenuIcon.localPosition;
        Transform nameTrans = m_MainName.cachedTransform;
        // Places the menu icon 10 units right of the name label's rendered right edge; a name at x
        // 50 with scale 20 and relativeSize 4 gives 140.
        float newX = nameTrans.localPosition.x + nameTrans.localScale.x * m_MainName.relativeSize.x + 10;

        m_MenuIcon.localPosition = new Vector3(newX, oldMenuIconPos.y, oldMenuIconPos.z);

    }

    void OnClick()
    {
        EmpirePopupUI.sClickPosition = transform.position;
        mMessageReceiver.SendMessage("OnShowPopup", mData);
	}

    public void OnDrag()
    {
        mMessageReceiver.SendMessage("HidePopup");
    }
}
