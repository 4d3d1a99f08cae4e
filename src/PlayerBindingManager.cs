/*
 * Runs the account binding asked for at login (GameSettings NewBinding): OpenLogin shows the
 * e-mail binding of EMailManager, and when the binding completes bindingOver is called, which
 * LoginMode sets to go on to the server choice; CloseLogin hides it again.
 */

public class PlayerBindingManager
{
    private static PlayerBindingManager _instance = null;
    public static PlayerBindingManager instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = new PlayerBindingManager();
            }
            return _instance;
        }
    }

    public System.Action bindingOver = null;

    public void OpenLogin()
    {
        EMailManager mail = EMailManager.sInstance;
        if (null == mail)
            return;
        mail.gameObject.SetActive(true);
        mail.evtBindingComplete = OnBindingComplete;
        mail.Open();
    }

    public void CloseLogin()
    {
        EMailManager mail = EMailManager.sInstance;
        if (null == mail)
            return;
        mail.evtBindingComplete = null;
        mail.gameObject.SetActive(false);
    }

    void OnBindingComplete()
    {
        if (null != bindingOver)
        {
            bindingOver();
        }
    }
}
