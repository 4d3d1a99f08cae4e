/*
 * Runs per-frame countdowns for four horn buttons (ask, invite, provoke person, provoke guild),
 * showing whole seconds left on each label and keeping each button grey and unclickable until its
 * countdown ends. A caller starts a countdown by setting one of the four delay properties, which
 * also turns this component back on. Update then ticks every non-negative delay, and turns the
 * component off again once all four sit at zero. The ask and invite buttons also depend on
 * SendHornManager's remaining horn counts and on the hide flags set by HideAskBtn and
 * HideInviteBtn, which exclude each other.
 */
using UnityEngine;

public class GlobalTimerManager : MonoBehaviour
{
    #region Prefab
    public GameObject Btn_AskHorn;
    public UISprite BG_AskHorn;
    public UILabel L_AskHorn;

    public GameObject Btn_InviteHorn;
    public UISprite BG_InviteHorn;
    public UILabel L_InviteHorn;

    public GameObject Btn_ProvokePersonHorn;
    public UISprite BG_ProvokePersonHorn;
    public UILabel L_ProvokePersonHorn;

    public GameObject Btn_ProvokeGuildHorn;
    public UISprite BG_ProvokeGuildHorn;
    public UILabel L_ProvokeGuildHorn;
    #endregion

    #region Buttton Times
    /// <summary>
    /// Seconds left per button, where zero means idle. Update still runs a check while a value is
    /// exactly zero, so an idle timer re-applies its button's resting state on every frame the
    /// component is enabled.
    /// </summary>
    float Delay_AskHorn = 0;            //借来剩余时间
    float Delay_InviteHorn = 0;         //求助剩余时间
    float Delay_ProvokePersonHorn = 0;  //挑衅个人剩余时间
    float Delay_ProvokeGuildHorn = 0;   //挑衅公会剩余时间
    #endregion

    /// <summary>
    /// While set, the matching countdown's expiry leaves that button disabled and grey instead of
    /// restoring it.
    /// </summary>
    private bool isHideAskBtn = false;
    private bool isHideInviteBtn = false;

    private static GlobalTimerManager _instance = null;
    public static GlobalTimerManager instance
    {
        get { if (null == _instance) { } return _instance; }
    }

    void Awake()
    {
        // A second instance only logs an assertion and then replaces the stored one, so the
        // instance that ran Awake last is the one returned.
        if (null != _instance) { Debugger.LogAssert("GlobalTimerManager Is Instantiate More Than Once"); }
        _instance = this;
    }

    void Start()
    { 
        // The component runs only when NewChat is on and HideHorn is off, but any delay setter can
        // switch it back on later.
        this.enabled = Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat;        
		this.enabled = this.enabled && !Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HideHorn;
    }

    void Update()
    {
        if (!this.enabled)
            return;

        if (Delay_AskHorn >= 0)
            checkAskHorn();

        if (Delay_InviteHorn >= 0)
    	    checkInviteHorn();

        if (Delay_ProvokePersonHorn >= 0)
            checkProvokePerson();

        if (Delay_ProvokeGuildHorn >= 0)
            checkProvokeGuild();

        // Each expired check clamps its delay to 0, so once all four timers sit at 0 the component
        // turns itself off until a setter turns it on again.
        if (Delay_AskHorn == 0 && Delay_InviteHorn == 0 && Delay_ProvokePersonHorn == 0 && Delay_ProvokeGuildHorn == 0)
        {
            this.enabled = false;
        }
    }

    #region Timer
    private void checkAskHorn()
    {
        Delay_AskHorn -= Time.deltaTime;
        // On expiry the delay is clamped and the label hidden. Unless the ask button is hidden, it
        // is clickable again only while SendHornManager reports ask horns left; with none left it
        // stays grey (grayScale 1) with its collider off.
        if (Delay_AskHorn <= 0)
        {
            Delay_AskHorn = 0;
            L_AskHorn.gameObject.SetActive(false);

            if (!isHideAskBtn)
            {
                if (SendHornManager.instance.AskHornNumber <= 0)
                {
                    Btn_AskHorn.GetComponent<BoxCollider>().enabled = false;
                    BG_AskHorn.grayScale = 1;
                }
                else
                {
                    Btn_AskHorn.GetComponent<BoxCollider>().enabled = true;
                    BG_AskHorn.grayScale = 0;
                }
            }
        }

        // Rounds up so the label never shows 0 while time remains: 2.3 s left shows "3" and 0.4 s
        // shows "1".
        L_AskHorn.text = Mathf.CeilToInt(Delay_AskHorn).ToString();
    }

    private void checkInviteHorn()
    {
        Delay_InviteHorn -= Time.deltaTime;
	    if (Delay_InviteHorn <= 0 )
       	{
            Delay_InviteHorn = 0;
            L_InviteHorn.gameObject.SetActive(false);			

            if (!isHideInviteBtn)
            {
                if (SendHornManager.instance.InviteHornNumber <= 0)
                {
                    Btn_InviteHorn.GetComponent<BoxCollider>().enabled = false;
                    BG_InviteHorn.grayScale = 1;
                }
                else
                {
                    Btn_InviteHorn.GetComponent<BoxCollider>().enabled = true;
                    BG_InviteHorn.grayScale = 0;
                }
            }
       	}
       	L_InviteHorn.text = Mathf.CeilToInt(Delay_InviteHorn).ToString();
    }

    private void checkProvokePerson()
    {
        Delay_ProvokePersonHorn -= Time.deltaTime;
        if (Delay_ProvokePersonHorn <= 0)
        {
            Delay_ProvokePersonHorn = 0;
            // Provoke buttons have no count or hide check, so expiry always restores the collider
            // and clears the grey.
            Btn_ProvokePersonHorn.GetComponent<BoxCollider>().enabled = true;
            BG_ProvokePersonHorn.grayScale = 0;
            L_ProvokePersonHorn.gameObject.SetActive(false);
        }
        L_ProvokePersonHorn.text = Mathf.CeilToInt(Delay_ProvokePersonHorn).ToString();
    }

    private void checkProvokeGuild()
    {
        Delay_ProvokeGuildHorn -= Time.deltaTime;
        if (Delay_ProvokeGuildHorn <= 0)
        {
            Delay_ProvokeGuildHorn = 0;
            Btn_ProvokeGuildHorn.GetComponent<BoxCollider>().enabled = true;
            BG_ProvokeGuildHorn.grayScale = 0;
            L_ProvokeGuildHorn.gameObject.SetActive(false);
        }
        L_ProvokeGuildHorn.text = Mathf.CeilToInt(Delay_ProvokeGuildHorn).ToString();
    }
    #endregion
    public void HideAskBtn()
    {
        // Hides the ask button and clears the invite hide flag, making the invite button clickable
        // at once whatever its own countdown shows. HideInviteBtn is the mirror image.
        isHideAskBtn = true;
        isHideInviteBtn = false;
        Btn_AskHorn.GetComponent<BoxCollider>().enabled = false;
        BG_AskHorn.grayScale = 1;
       	Btn_InviteHorn.GetComponent<BoxCollider>().enabled = true;
        BG_InviteHorn.grayScale = 0;
    }

    public void HideInviteBtn()
    {
        isHideInviteBtn = true;
        isHideAskBtn = false;
        Btn_InviteHorn.GetComponent<BoxCollider>().enabled = false;
        BG_InviteHorn.grayScale = 1;
       	Btn_AskHorn.GetComponent<BoxCollider>().enabled = true;
        BG_AskHorn.grayScale = 0;
    }

    public float AskHornDelay
    {
        get { return Delay_AskHorn; }
        set
        {
            // Setting a delay restarts its timer, locks and greys the button and shows its label.
            // A value of 0 still gets one check on the next frame, which restores the button.
            Delay_AskHorn = value;
            this.enabled = true;
           	Btn_AskHorn.GetComponent<BoxCollider>().enabled = false;
            BG_AskHorn.grayScale = 1;
            L_AskHorn.gameObject.SetActive(true);
        }
    }
    public float InviteHornDelay
    {
        get { return Delay_InviteHorn; }
        set
        {
            Delay_InviteHorn = value;
            this.enabled = true;
           	Btn_InviteHorn.GetComponent<BoxCollider>().enabled = false;
            BG_InviteHorn.grayScale = 1;
            L_InviteHorn.gameObject.SetActive(true);
        }	
    }

    public float ProvokePersonHornDelay
    {
        get { return Delay_ProvokePersonHorn; }
        set
        {
            Delay_ProvokePersonHorn = value;
            this.enabled = true;
            Btn_ProvokePersonHorn.GetComponent<BoxCollider>().enabled = false;
            BG_ProvokePersonHorn.grayScale = 1;
            L_ProvokePersonHorn.gameObject.SetActive(true);
        }
    }

    public float ProvokeGuildHornDelay
    {
        get { return Delay_ProvokeGuildHorn; }
        set
        {
            Delay_ProvokeGuildHorn = value;
            this.enabled = true;
            Btn_ProvokeGuildHorn.GetComponent<BoxCollider>().enabled = false;
            BG_ProvokeGuildHorn.grayScale = 1;
            L_ProvokeGuildHorn.gameObject.SetActive(true);
        }
    }
}
