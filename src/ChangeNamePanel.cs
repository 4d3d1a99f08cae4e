/*
 * Collects a new player name and asks for a paid confirmation before dispatching ChangeName, whose
 * listener reads ChangedName. OnClickOK opens a popup quoting the configured gem cost; confirming
 * runs sendChangeName and cancelling runs closePop.
 */
using UnityEngine;
using Conf;

public class ChangeNamePanel : NewEventDispatcher
{
    public UIInput TxtInput;

    private PopTipPanel pop;

    // Use this for initialization
    void Start()
    {
        TxtInput.label.text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Clear()
    {
        TxtInput.text = string.Empty;

        closePop();
    }

    private void sendChangeName()
    {
        closePop();

        int gem = GameplayConfManager.Instance.GetConfig<GameplayConfManager.NormalConfig>().change_name_charge;
        // The cost must not exceed the player's gems. With a charge of 100, a player holding 80
        // gems gets the red tip, while one holding exactly 100 dispatches the event.
        if (gem > PlayerManager.instance.Player.GetGem())
        {
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("SCM_CHANGE_NAME_NO_RES"), Color.red, 2f);
        }
        else
        {
            DispatchEvent(new PlayerAvatarEvent(PlayerAvatarEvent.ChangeName));
        }
    }

    private void closePop()
    {
        if (null != pop)
        {
            pop.Clear();
            NewUIManager.Instance.ClearPopUI();
        }

        // Set to null even when no popup existed, so a repeated close does nothing.
        pop = null;
    }
    void OnClickOK()
    {
        pop = (NewUIManager.Instance.CreatePopUI() as PopTipPanel);

        string str = Conf.LangMappingKeys.GetString("POP_CHANGE_NAME");

        int gem = GameplayConfManager.Instance.GetConfig<GameplayConfManager.NormalConfig>().change_name_charge;

        str = string.Format(str, gem.ToString());

        pop.SetInfo(str, string.Empty, string.Empty, sendChangeName, closePop);
    }

    void OnClickCancel()
    {
        Clear();
        this.gameObject.SetActive(false);
    }

    public string ChangedName
    {
        get
        {
            return TxtInput.text;
        }
    }
}
