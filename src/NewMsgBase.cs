/*
 * Base behaviour for message entries: it keeps sender labels and a relative time label, and fades
 * all child widgets in and out over frames. Subclasses fill player info, guild info and ladder
 * icons through the protected helpers and then call FadeIn; DestoryMessage starts FadeOut. Update
 * moves alpha by 0.05 per frame, so a full fade takes about 20 frames. allWidget from Start must
 * exist before any alpha is applied.
 */
using UnityEngine;

/// <summary>
/// New message base.
/// </summary>
public class NewMsgBase : MonoBehaviour {

	//info
	public UILabel lblPlayerName;
	public UILabel lblEmpireName;
	public UILabel lblTime;
	public UILabelEx lblJob;	
	public UISprite empireIcon;
	public UISprite sptBar;
	public Transform AvatarPanel;
	
	//data
	public NSMessage WData;
	public float height;
	public string MessageID;
	public string PlayerID;
	public string Name;
	public int Job;
	public int TimeStamp;
	
	private UIWidget[] allWidget;
	private float currentAlpha;
	private bool needFadeIn;
	private bool needFadeOut;
	
	void Awake () {
		
	}
	
	protected void Start () {		
		allWidget = gameObject.GetComponentsInChildren<UIWidget> ();
		
		// Widgets start fully transparent; the off/on toggle that follows re-runs the object's
		// OnDisable and OnEnable callbacks.
		SetUIAlpha (0);

		gameObject.SetActive (false);
		gameObject.SetActive (true);
	}
	
	// Update is called once per frame
	protected void Update () {
		// Fade-in wins if both flags are set; each flag clears itself once alpha is clamped to 1
		// or 0.
		if (needFadeIn) {
			currentAlpha += 0.05f;
			if (currentAlpha > 1) {
				currentAlpha = 1;
				needFadeIn = false;
			}
			
			SetUIAlpha(currentAlpha);
		}else if (needFadeOut) {
			currentAlpha -= 0.05f;
			if (currentAlpha < 0) {
				currentAlpha = 0;
				needFadeOut = false;
			}
			
			SetUIAlpha(currentAlpha);
		}
	}
	
	protected void setPlayerInfo(string id, string name, int job)
	{
		this.PlayerID = id;
		
		// Name keeps the ban-filtered full name, while the label shows the name shortened by
		// DalteRen and then ban-filtered. Job text appears only for ranks 1 to 4 and 100.
		string banedWords = Conf.BaseConf<Conf.BanConfManager>.Instance.GetBanStringEx(name, true);
		this.Name = banedWords;
		this.Job = job;

		string constrainedName = DalteRen.instance.ConstrainPlayerName(name);
		string conBanName = Conf.BaseConf<Conf.BanConfManager>.Instance.GetBanStringEx(constrainedName, true);
		lblPlayerName.text = conBanName;
		
		if ((1 <= this.Job && this.Job <= 4) || this.Job == 100) {
			lblJob.text = CocUIUtility.ConvertJob(this.Job);
		}else {
			lblJob.text = string.Empty;
		}
	}
	
	protected void SetEmpireInfo()
	{
		// Uses the local player's guild, not data from the message.
		GuildInfoData guildData = PlayerManager.instance.Player.GuildInfo;
		lblEmpireName.text = guildData.GuildName;			
		empireIcon.spriteName = "ES" + guildData.BannerId.ToString();
	}
	
	public void UpdateTime()
	{
		if (null == lblTime) {
			return;
		}
		
		int span = System.Convert.ToInt32 ( DalteRen.instance.GetServerTime() ) - TimeStamp;
		if (Mathf.Abs(span) < 5) {
			lblTime.text = Conf.LangMappingKeys.CT_RIGHTNOW;
		}else {
			lblTime.text = WOEUtility.ConvertToString(span);
		}
	}

	protected void DestoryMessage()
	{
		// Starts the fade-out and drops the data; the object itself stays active.
		FadeOut ();
		WData = null;
	}
	
	protected void FadeIn()
	{
		needFadeIn = true;
		currentAlpha = 0;
	}
	
	protected void FadeOut()
	{
		needFadeOut = true;
		currentAlpha = 1;
	}
	
	protected void SetUIAlpha(float alpha)
	{
		for (int i = 0; i < allWidget.Length; i++) {
			allWidget[i].alpha = alpha;
		}
	}
	
	public virtual void OnClick()
	{
		Vector3 pos = gameObject.transform.position;
		pos.y -= 0.1f;
	}
	
	protected void SetLadderIcons(UISprite sprBg, UISprite sprLv, int upwardsLv)
	{
		// Does nothing when the Ladder setting is off. With no config for the level, the level
		// sprite is hidden and the background sprite is left as it was.
		if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.Ladder) {
			return;
		}
		
		LadderConfgData ladderCfg = PlayerManager.instance.mLadderCfg;
		LadderConfig cfg = ladderCfg.GetConfig (upwardsLv);
		if (cfg != null) {
			sprBg.spriteName = cfg.icon_bg;
			sprBg.MakePixelPerfect ();
			
			if (string.IsNullOrEmpty(cfg.icon_lv)) {
				sprLv.gameObject.SetActive (false);
			}else {
				sprLv.gameObject.SetActive (true);
				sprLv.spriteName = cfg.icon_lv;
				sprLv.MakePixelPerfect ();
			}
		}else {
			sprLv.gameObject.SetActive (false);
		}
	}
}
