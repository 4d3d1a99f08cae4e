/*
 * One action button in the chat popup that remembers which action it stands for and raises a CLICK
 * event when tapped.
 */
using UnityEngine;

public class NewChatSelect : NewEventDispatcher
{
    public UILabelEx    LabelEx;        // 名子UI
    private PopNewChatSelect.SelectType currType;
    private NewChatInfoPop.SelectType newCurrType;

    public NewChatSelect()
    {

    }

    // 初始化UI
    public void init(PopNewChatSelect.SelectType type)
    {
        currType = type;
        LabelEx.text = Conf.LangMappingKeys.GetString(EnumExAttribute.GetName(type));
    }

    /// <summary>
    /// Sets only newCurrType, leaving currType at its default; NewChatInfoPop reads this field.
    /// </summary>
    public void init(NewChatInfoPop.SelectType type)
    {
        newCurrType = type;
        LabelEx.text = Conf.LangMappingKeys.GetString(EnumExAttribute.GetName(type));
    }

    // 清除資料
    public void Clear()
    {

    }

    /// <summary>
    /// Called through NGUI's click message; listeners registered for CLICK receive a
    /// NewChatSelectEvent.
    /// </summary>
    public void OnClick()
    {
        DispatchEvent(new NewChatSelectEvent(NewChatSelectEvent.CLICK));
    }

    public PopNewChatSelect.SelectType CurrType
    {
        get
        {
            return currType;
        }
    }

    public NewChatInfoPop.SelectType NewCurrType
    {
        get
        {
            return newCurrType;
        }
    }
}
