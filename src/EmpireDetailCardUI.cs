/*
 * Base for list cards in the empire screens. Init fills the shared point, level, banner and name
 * labels, remembers the root UI and links the card to the enclosing scroll panel. SetPlayerAvatar
 * adds an avatar under AvatarPanel. Subclasses call both from their own setup methods.
 */
using UnityEngine;

public abstract class EmpireDetailCardUI : MonoBehaviour
{
    public UILabel m_EmpirePoint;
    public UILabel m_LblLevel;
    public UISprite m_EmpireIcon;
    public UILabel m_MainName;
    public Transform AvatarPanel;

    /// <summary>
    /// Set by Init; subclasses send it messages on click or drag.
    /// </summary>
    protected EmpireAndRankUI           mMessageReceiver;

    protected void Init( string mainName, 
                         string empireBanner,
                         int level,
                         int empirePoint,
                         EmpireAndRankUI msgRecver )
    {
        m_EmpirePoint.text = empirePoint.ToString();
        m_LblLevel.text = level.ToString();
        // m_EmpireIcon may be unassigned and is then skipped. A null empireBanner hides the icon,
        // and any other value is used as its sprite name.
        if (m_EmpireIcon != null)
        {
            if (empireBanner != null)
            {
                m_EmpireIcon.gameObject.SetActive(true);
                m_EmpireIcon.spriteName = empireBanner;
                m_EmpireIcon.MakePixelPerfect();
            }
            else
            {
                m_EmpireIcon.gameObject.SetActive(false);
            }
        }
        m_MainName.text = mainName;
        mMessageReceiver = msgRecver;

        UIDragPanelContents dragContents = GetComponent<UIDragPanelContents>();
        dragContents.draggablePanel = transform.parent.parent.GetComponent<UIDraggablePanel>();
    }

    /// <summary>
    /// Each call adds a new, non-clickable avatar instance under AvatarPanel at its origin with
    /// unit scale. If the prefab fails to load, nothing is added.
    /// </summary>
    protected void SetPlayerAvatar(int avatarID, int frameID)
    {
        GameObject avatarPrefab = LoadPrefabManager.instance.LoadPrefab(LoadPrefabManager.PlayerAvatarName);
        if (avatarPrefab != null)
        {
            PlayerAvatar avatar = (Instantiate(avatarPrefab) as GameObject).GetComponent<PlayerAvatar>();
            avatar.transform.parent = AvatarPanel;
            avatar.transform.localScale = Vector3.one;
            avatar.transform.localPosition = Vector3.zero;
            avatar.EnableClick(false);
            avatar.ChangeAvatar(avatarID);
            avatar.ChangeAvatarFrame(frameID);
        }
    }
}
