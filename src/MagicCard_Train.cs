/*
 * Drives one trainable magic card. The card has an enabled state that shows count, cost, resource
 * icon and level stars, and a disabled state that shows a requirement text. The UnavailableReason
 * stored by the two UpdateData overloads decides what a press does. With None it forwards to the
 * MagicTrainingUI receiver. With other reasons it shows a tip. A release always notifies the
 * receiver. One of the Init overloads must run before any input arrives, because OnPress and
 * OnInfoClick call mMessageReceiver. HideCard can later force a locked look from config.
 */
using UnityEngine;
using Conf;

public class MagicCard_Train : MonoBehaviour
{
    public UILabel m_Count;
    public UILabel m_Cost;
    public GameObject[] m_LevelStars;

    public UISprite m_Icon;
    public UISprite m_ResourceIcon;

    public UILabel m_RequirementText;
    public UISprite m_Background;

    public GameObject m_EnabledUIRoot;
    public GameObject m_DisabledUIRoot;

    public GameObject m_BtnInfo;

    /// <summary>
    /// Opaque white for the enabled icon. The disabled colour differs only in its 0.3 alpha, so
    /// greyed icons also look faded.
    /// </summary>
    private readonly static Color sNormalColor = new Color(1, 1, 1, 1);
    private readonly static Color sDisabledColor = new Color(1, 1, 1, 0.3f);

    public enum UnavailableReason
    {
        None,
        NoSpace,
        LevelLimited
    }

    private WOEObjectID mId;
    /// <summary>
    /// Holds the value that OnPress switches on. It stays at None until an UpdateData overload sets
    /// it.
    /// </summary>
    private UnavailableReason mUnavailableReason;
    private MagicTrainingUI mMessageReceiver;

    /// <summary>
    /// This overload sets up the enabled state. The icon sprite is set only here, because
    /// UpdateData does not touch it.
    /// </summary>
    public void Init(MagicTrainingUI root, WOEObjectID id, int count, int cost, Resource resourceType, int level,string name)
    {
        mMessageReceiver = root;
        mId = id;
        m_Icon.spriteName = name;
        m_Icon.MakePixelPerfect();
        UpdateData(count, cost, resourceType, level);
    }

    /// <summary>
    /// This overload sets up the disabled state. Its count parameter is not used.
    /// </summary>
    public void Init(MagicTrainingUI root, WOEObjectID id, int count, string name, string requirementText, UnavailableReason reason)
    {
        mMessageReceiver = root;
        mId = id;
        m_Icon.spriteName = name;
        m_Icon.MakePixelPerfect();
        UpdateData(requirementText, reason);
    }
    public void HideCard()
    {
        Conf.MagicConfManager magicConfManager = Conf.BaseConf<Conf.MagicConfManager>.Instance;
        Conf.MagicBaseConf magicConf = magicConfManager.GetData(mId);
        // Only a negative enable value in the config locks the card. The lock hides the info
        // button and the enabled UI and disables the BoxCollider. It leaves mUnavailableReason as
        // it was.
        if (magicConf.enable < 0)
        {
            m_DisabledUIRoot.SetActive(true);
            m_EnabledUIRoot.SetActive(false);
            m_BtnInfo.SetActive(false);
            m_Icon.grayScale = 1f;
            m_Icon.color = sDisabledColor;
            m_Background.grayScale = 1f;
            m_RequirementText.text = Conf.LangMappingKeys.ITT_MAGIC_LOCK;
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }
    public void OnPress(bool isPress)
    {
        // True means press-down and false means release, so each touch normally produces one of
        // each.
        if (isPress)
        {
            switch (mUnavailableReason)
            {
                case UnavailableReason.None:
                    // OnBeginAddTrain receives the card before OnTrain receives the id. The
                    // receiver is told a press started before the first train request.
                    mMessageReceiver.OnBeginAddTrain(this);
                    mMessageReceiver.OnTrain(mId);
                    break;
                case UnavailableReason.NoSpace:

                    DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.ITT_MAGIC_NOMORESPACE); //no space tip
                    break;
                case UnavailableReason.LevelLimited:
                    // The tip is formatted with the config's alchemyLevel, the level needed to
                    // unlock the spell.
                    Conf.MagicConfManager magicConfManager = Conf.BaseConf<Conf.MagicConfManager>.Instance;
                    Conf.MagicBaseConf magicConf = magicConfManager.GetData(mId);
                    DalteRen.instance.popupTips.PushTipDefault(string.Format(Conf.LangMappingKeys.ITT_MAGIC_LEVEL_LIMIT, magicConf.alchemyLevel)); //level limited
                    break;
                default:
                    break;
            }
        }
        else
        {
            // A release reaches the receiver whatever the unavailable reason, so it gets
            // OnEndAddTrain even when the press only showed a tip.
            mMessageReceiver.OnEndAddTrain(mId);
        }
    }

    public void OnInfoClick()
    {
        // Info clicks are ignored while the tutorial is running.
        if (!TutRoot.sTutorialMode)
        {
            mMessageReceiver.OnInfoClick(mId);
        }
    }

    public void UpdateCount(int count)
    {
        // Unlike the completed card, a zero count here only hides the label. Greying is handled by
        // the UpdateData overloads.
        if (count <= 0)
        {
            m_Count.gameObject.SetActive(false);
        }
        else
        {
            if (!m_Count.gameObject.activeSelf)
            {
                m_Count.gameObject.SetActive(true);
            }
            m_Count.text = "X" + count.ToString();
        }
    }

    public void UpdateData(int count, int cost, Resource resourceType, int level)
    {
        // Returns the card to the enabled state and resets the reason to None. Calling this undoes
        // an earlier disabled UpdateData, including the greyed, faded icon.
        m_DisabledUIRoot.SetActive(false);
        m_EnabledUIRoot.SetActive(true);
        mUnavailableReason = UnavailableReason.None;
        m_Icon.grayScale = 0f;
        m_Icon.color = sNormalColor;
        m_Background.grayScale = 0f;

        UpdateCount(count);

        m_Cost.text = cost.ToString();
        m_ResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(resourceType);
        m_ResourceIcon.MakePixelPerfect();

        // Uses the same clamping as the completed card: level 2 with three stars shows the first
        // two.
        int maxLevel = Mathf.Min(level, m_LevelStars.Length);
        for (int i = 0; i < maxLevel; ++ i)
        {
            m_LevelStars[i].SetActive(true);
        }
        for (int i = maxLevel; i < m_LevelStars.Length; ++ i)
        {
            m_LevelStars[i].SetActive(false);
        }
    }

    public void UpdateData(string requirementText, UnavailableReason reason)
    {
        // Switches to the disabled state. Count, cost and stars are left unchanged, but they sit
        // under the enabled root, which is now hidden.
        m_DisabledUIRoot.SetActive(true);
        m_EnabledUIRoot.SetActive(false);
        mUnavailableReason = reason;
        m_Icon.grayScale = 1f;
        m_Icon.color = sDisabledColor;
        m_Background.grayScale = 1f;
        m_RequirementText.text = requirementText;
    }

    public WOEObjectID GetItemId()
    {
        return mId;
    }

    public UnavailableReason unavailableReason
    {
        get { return mUnavailableReason; }
    }
}
