using UnityEngine;
using Conf;
using CocData;

public class TrainingMagicCard : UnityEngine.MonoBehaviour
{
    public UILabel m_Count;
    public UILabel m_RemainTime;
    public UISprite m_Icon;
    public UIFilledSprite m_Progress;
    [System.NonSerialized]
    public bool mDestroyed = false;
    public GameObject m_RemainTimeRoot;//用于控制RemainTimeUI层级

    WOEObjectID mId;
    MagicTrainingUI mMessageReceiver;

    public void Init(MagicTrainingUI root, WOEObjectID id, string name, float progress, string remainTime, int count)
    {
        mMessageReceiver = root;
        mId = id;
        mDestroyed = false;
        UpdateData(name, progress, remainTime, count);
    }

    public void OnPress(bool isPress)
    {
        if (isPress)
        {
            mMessageReceiver.OnBeginCancelTrain(this);
        }
        else
        {
            mMessageReceiver.OnEndCancelTrain(mId);
        }
    }

    public void OnClick()
    {
        mMessageReceiver.OnCancelTrain(mId);
    }

    public void UpdateRemainTime(float progress, string remainTime)
    {
        if (remainTime != null)
        {
            m_RemainTimeRoot.SetActive(true);
            m_Progress.fillAmount = progress;
            m_RemainTime.text = remainTime;
        }
        else
        {
            m_RemainTimeRoot.SetActive(false);
            m_RemainTime.text = progress < 0 ? Conf.LangMappingKeys.ITT_STOPPED : string.Empty;
        }
    }

    public void UpdateData(string name, float progress, string remainTime, int count)
    {
        m_Count.text = "X" + count.ToString();
        m_Icon.spriteName = name;
        m_Icon.MakePixelPerfect();
        this.UpdateRemainTime(progress, remainTime);
    }

    void OnDestroy()
    {
        mDestroyed = true;
    }

    public WOEObjectID GetItemId()
    {
        return mId;
    }
}

public class TrainingSoldierCard : UnityEngine.MonoBehaviour
{
    public UILabel m_Count;
    public UILabel m_RemainTime;
    public UISprite m_Icon;
    public UIFilledSprite m_Progress;
    [System.NonSerialized]
    public bool mDestroyed = false;
    public GameObject m_RemainTimeRoot;//用于控制RemainTimeUI层级

    WOEObjectID mId;
    TrainingUI mMessageReceiver;

    // 新界面的UI操作
    CocUI.ITouchListener mListener = null;
    ArmyData mData = null;


    public void Init(CocUIBase root, WOEObjectID id, string name, float progress, string remainTime, int count)
    {
        mMessageReceiver = root as TrainingUI;
        mId = id;
        mDestroyed = false;
        UpdateData(name, progress, remainTime, count);
    }

    public void OnPress(bool isPress)
    {
        if (isPress)
        {
            if (null != mMessageReceiver)
            {
                mMessageReceiver.OnBeginCancelTrain(this);
            }
        }
        else
        {
            if (null != mMessageReceiver)
            {
                mMessageReceiver.OnEndCancelTrain(mId);
            }
        }
    }

    public void OnClick()
    {
        if (null != mMessageReceiver)
        {
            mMessageReceiver.OnCancelTrain(mId);
        }

        // 新界面的UI操作
        if (null != mListener)
        {
            mListener.OnCardClick(gameObject);
        }
    }

    public void UpdateRemainTime(float progress, string remainTime)
    {
        if (remainTime != null)
        {
            m_RemainTimeRoot.SetActive(true);
            m_Progress.fillAmount = progress;
            m_RemainTime.text = remainTime;
        }
        else
        {
            m_RemainTimeRoot.SetActive(false);
            m_RemainTime.text = progress < 0 ? Conf.LangMappingKeys.ITT_STOPPED : string.Empty;
        }
    }

    public void UpdateData(string name, float progress, string remainTime, int count)
    {
        m_Count.text = "X" + count.ToString();
        m_Icon.spriteName = name;
        m_Icon.MakePixelPerfect();
        this.UpdateRemainTime(progress, remainTime);
    }

    void OnDestroy()
    {
        mDestroyed = true;
    }

    public WOEObjectID GetItemId()
    {
        return mId;
    }


    // 新界面的UI操作
    public void SetArmyData(CocUI.ITouchListener lister, ArmyData dt)
    {
        mListener = lister;
        mData = dt;
    }

    public ArmyData Data
    {
        get
        {
            return mData;
        }
    }

    public void RefreshUI()
    {
        if (null == mData)
        {
            return;
        }

        WOEObjectID avtid = (WOEObjectID)mData.avatar_id;
        Conf.AvatarConf avtCf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(avtid);
        m_Count.text = "X" + mData.num.ToString();
        m_Icon.spriteName = avtCf.name;
        m_Icon.MakePixelPerfect();
    }
}
