/*
 * Runs step-by-step guided tutorials by pointing an arrow at one on-screen collider at a time and
 * moving on when the player taps it. Sequences (GuildCollection) are either built from config
 * templates, keyed by id and cached in static dictionaries, or taken from a fixed table keyed by
 * int; starting one resets it and schedules its first step. Each step's Execute finds its target
 * and calls ApplyOnCollider, which moves this singleton beside the target, attaches a
 * RecAchMessagerSender so taps come back through OnTargetTapped, and positions the arrow. A step
 * whose target is not ready re-runs itself on a later frame, until cMaxRetry is reached. Update
 * and LateUpdate check input every frame and end the guide when the player touches anything but
 * the target. State lives in static fields set in Awake, so an instance must exist before any
 * static entry point is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gof;
using Conf;

public class RecAchArrowRoot : MonoBehaviour, IRecAchMessageHandler
{
	#region hide game object
	/// <summary>
	/// Cap on a step's Retry count: DoExecute ends the guide and resets the collection once a step
	/// reaches it, so a target that never appears stops the guide after 30 failed attempts.
	/// </summary>
	const int cMaxRetry = 30;
	/// <summary>
	/// Key of the hut sequence in sGuildCollections, kept apart from the numbered keys 1 to 22.
	/// </summary>
	public const int cRecAchHut = 128; //new hut in haven, all buildings lvl 4 and hut lvl 1

	/// <summary>
	/// Static caches, so a collection generated once is reused, step objects included, on later
	/// starts of the same id. Intros are keyed by intro_id.
	/// </summary>
	private static Dictionary<string, GuildCollection> sIntrosDict;
	/// <summary>
	/// Shared by StartTutorialsV2 and StartGuide, so an id cached by one path is returned to the
	/// other.
	/// </summary>
	private static Dictionary<string, GuildCollection> sTutorialsDict = null;
	private GameObject mGlobalGo;
	private RecAchGlobalSender mGlobalMsg;
	private TutMask mMask; //Tutorial mask used to diable click not target button
	/// <summary>
	/// Config of the running tutorial; AddGlobalBox reads its force value each time a target is
	/// applied.
	/// </summary>
	private Conf.ATutConf mCurTutorial = null;

	/// <summary>
	/// Creates, on the first call only, a child holding a 4096 by 4096 BoxCollider and a
	/// RecAchGlobalSender, then points it at the current target's sender. It stays inactive unless
	/// a tutorial config is set and its force is positive (force 0 leaves it off, force 1 turns it
	/// on). Any set config also makes sure the mask exists.
	/// </summary>
	void AddGlobalBox(RecAchMessagerSender msg)
	{
		// Global box is used to handle raycast when mask is active
		if (null == mGlobalGo) 
		{
			mGlobalGo = new GameObject("GlobalClick");
			mGlobalGo.transform.SetParent(transform);
			mGlobalGo.transform.localPosition = Vector3.zero;
			mGlobalGo.transform.localEulerAngles = Vector3.zero;
			mGlobalGo.transform.localScale = Vector3.one;
			BoxCollider bc = mGlobalGo.AddComponent<BoxCollider>();
			// A two-argument Vector3 leaves z at zero, so the box is flat in x and y.
			bc.size = new Vector3(4096f, 4096f);
			mGlobalMsg = mGlobalGo.AddComponent<RecAchGlobalSender>();
		}
		
		// Copied on every call because successive targets can sit on different layers.
		mGlobalGo.layer = msg.gameObject.layer;
		mGlobalMsg.mMessageReceiver = this;
		mGlobalMsg.tgtGo = msg;

		bool IsActive = false;
		if (null != mCurTutorial)
		{
			AddGlobalMask();
			if (mCurTutorial.force > 0) //if it is a force one, we need to add a global mask to limite click if outside of the target.
				IsActive = true;
		}

		mGlobalGo.SetActive(IsActive); 
	}

	/// <summary>
	/// Creates the mask only once: the prefab is instantiated under the camera found by path, and
	/// the TutMask on its "Mask" child is kept. Later calls return at once. ResetArrowPosition and
	/// HideSelf then use it through ApplyOperateMask and HideMask.
	/// </summary>
	void AddGlobalMask()
	{
		if (null != mMask) //just invoke apply mask.
			return;
		
		GameObject tutmaskprefab = Resources.Load<GameObject>("TutGlobalMask");
		GameObject global_go = GameObject.Instantiate(tutmaskprefab) as GameObject;
		// The camera object must exist at this exact hierarchy path, or the next line fails.
		GameObject target_camera = GameObject.Find("GlobalObject/GlobalMessage/Camera");
		global_go.transform.SetParent(target_camera.transform);
		global_go.transform.localPosition = Vector3.zero;
		global_go.transform.localEulerAngles = Vector3.zero;
		global_go.transform.localScale = Vector3.one;

		Transform tm = global_go.transform.FindChild("Mask");
		mMask = tm.GetComponent<TutMask>();
		global_go.SetActive(false);
	}

	void OnClick()
	{
		//just for debug.
		Debug.LogError("NewTutorialRoot Click!");
	}

	/// <summary>
	/// Gets or builds the collection for a tutorial id and caches it, then makes it current and
	/// schedules its first step for the end of the frame. If no collection can be built (no config,
	/// no templates, no usable steps), nothing changes and the guide state is left as it was.
	/// </summary>
	static public void StartTutorialsV2(string id)
	{
		GuildCollection col = null;
		if (null == sTutorialsDict) //means there's no recap guide in current sence
			sTutorialsDict = new Dictionary<string, GuildCollection>();

		// A null result is not cached, so generation is tried again on the next call with that id.
		if (sTutorialsDict.ContainsKey(id)) //already exsited
			col = sTutorialsDict[id];
		else {
			col = GenerateTutorials(id);
			if (null != col) //create an instance
				sTutorialsDict.Add(id, col);
		}

		if (null != col)
		{
			// Set before GoToNext, so AddGlobalBox sees this config's force value when the first
			// step applies its target.
			sInstance.mCurTutorial = BaseConf<AchievementConfManager>.Instance.GetTutorial(id);
			sInstance.mGuilding = true;
			sCurrentGuildCollection = col;
			sCurrentGuildCollection.Reset();
			sCurrentGuildCollection.GoToNext();
		}
	}

	/// <summary>
	/// Same flow as StartTutorialsV2, but the collection and mCurTutorial come from the guide
	/// config.
	/// </summary>
	static public void StartGuide(string id)
	{
		GuildCollection col = null;
		if (null == sTutorialsDict) //means there's no recap guide in current sence
			sTutorialsDict = new Dictionary<string, GuildCollection>();
		
		if (sTutorialsDict.ContainsKey(id)) //already exsited
			col = sTutorialsDict[id];
		else {
			col = GenerateGuides(id);
			if (null != col) //create an instance
				sTutorialsDict.Add(id, col);
		}
		
		if (null != col)
		{
			sInstance.mCurTutorial = BaseConf<AchievementConfManager>.Instance.GetGuideConf(id);
			sInstance.mGuilding = true;
			sCurrentGuildCollection = col;
			sCurrentGuildCollection.Reset();
			sCurrentGuildCollection.GoToNext();
		}
	}

	/// <summary>
	/// Maps the tutorial id to its intro_id and starts that intro. It returns quietly when the
	/// tutorial config is missing.
	/// </summary>
	static public void StartIntros(string tut_id)
	{
		WoeTut.WoeTutorialConf tutconf = BaseConf<WoeTut.WoeTutorialConfManager>.Instance.GetConf(tut_id);
		if(tutconf == null)
		{
			return;
		}

		string intro_id = tutconf.intro_id;
		
		GuildCollection col = null;
		if (null == sIntrosDict) //means there's no recap guide in current sence
			sIntrosDict = new Dictionary<string, GuildCollection>();
		
		if (sIntrosDict.ContainsKey(intro_id)) //already exsited
			col = sIntrosDict[intro_id];
		else 
		{
			col = GenerateIntros(tut_id, intro_id);
			if (null != col) //create an instance
				sIntrosDict.Add(intro_id, col);
		}

		// The cache holds the mixed container, so the category is chosen again on each start from
		// the tutorial manager's category for tut_id. If that lookup yields null, nothing starts.
		if(col is WoeTut.MixedGuildCollection)
		{
			WoeTut.MixedGuildCollection mixedcol = col as WoeTut.MixedGuildCollection;
			if(mixedcol != null)
			{
				string category = Singleton<WoeTut.WoeTutorialManager>.Instance.GetTutorialCategory(tut_id);
				col = mixedcol.GetGuildCollectionByCategory(category);
			}
		}
		
		if (null != col)
		{
			sInstance.mCurTutorial = BaseConf<WoeTut.WoeTutorialConfManager>.Instance.GetIntroConf(intro_id);
			sInstance.mGuilding = true;
			sCurrentGuildCollection = col;
			sCurrentGuildCollection.Reset();
			sCurrentGuildCollection.GoToNext();
		}
	}

	/// <summary>
	/// Replaces a template argument with its value from the config table, or keeps the argument
	/// itself. Example: key "btn" with table {btn: "UI/Ok"} gives "UI/Ok"; a missing key or a null
	/// value gives "btn"; an empty key comes back unchanged. hs must not be null whenever key is
	/// non-empty.
	/// </summary>
	static string ParseArg(string key, Hashtable hs)
	{
		string res = key;
		if (!string.IsNullOrEmpty(key) && hs.ContainsKey(key))
		{
			object rhs = hs[key];
			if (null != rhs)
				res = hs[key].ToString();
		}
		
		return res;
	}

	/// <summary>
	/// The guide config's own category picks the template list.
	/// </summary>
	static GuildCollection GenerateGuides(string id)
	{
		AcvBaseConf cfg = BaseConf<AchievementConfManager>.Instance.GetGuideConf(id);
		if (null == cfg)
			return null;
		return GenerateTutorials(cfg.category, cfg);
	}

	static GuildCollection GenerateTutorials(string tut_id)
	{
		AcvBaseConf cfg = BaseConf<AchievementConfManager>.Instance.GetTutorial(tut_id);
		if (null == cfg)
			return null;
		return GenerateTutorials(cfg.category, cfg);
	}

	/// <summary>
	/// A tutorial with fewer than two categories gets one collection built from tutcfg.category.
	/// With two or more, the intro config is marked Mixed and one collection per category goes into
	/// a MixedGuildCollection. For example, ["a","b"] gives two GenerateTutorials calls, and null
	/// results are stored too.
	/// </summary>
	static GuildCollection GenerateIntros(string tut_id, string intro_id)
	{
		WoeTut.WoeTutorialConf tutcfg = BaseConf<WoeTut.WoeTutorialConfManager>.Instance.GetConf(tut_id);
		WoeTut.WoeTutIntroConf cfg = BaseConf<WoeTut.WoeTutorialConfManager>.Instance.GetIntroConf(intro_id);
		if (null == cfg)
			return null;
		string[] cats = tutcfg.Categorys;
		
		if(cats.Length < 2)
		{
			return GenerateTutorials(tutcfg.category, cfg);
		}
		else
		{
			// Set before the loop, so every GenerateTutorials call below sees a mixed config.
			cfg.Mixed = true;
			WoeTut.MixedGuildCollection mixmie = new WoeTut.MixedGuildCollection();
			for(int i=0; i<cats.Length; i++)
			{
				GuildCollection col = GenerateTutorials(cats[i], cfg);
				mixmie.SetCategoryGuildCollection(cats[i], col);
			
			}
			
			return mixmie;
		}
	}
	
	/// <summary>
	/// Turns each template row of the category into a step, filling its four arguments through
	/// ParseArg. Intro configs supply per-category arguments; other configs supply their Args
	/// table. A row with an unrecognised action adds no step. Returns null when no step results, so
	/// callers do not cache it.
	/// </summary>
	static GuildCollection GenerateTutorials(string category, Conf.ATutConf tutCfg)
	{
		if (null == tutCfg)
			return null;
		
		List<NewTutorialsTemplateConf> temps = BaseConf<AchievementConfManager>.Instance.GetTemplate(category);		
		if (null == temps || temps.Count <= 0)
			return null;
		
		Hashtable details = null;
		if(tutCfg is WoeTut.WoeTutIntroConf)
		{
			details = (tutCfg as WoeTut.WoeTutIntroConf).CategoryArgs(category);
		}
		else
		{
			details = tutCfg.Args;
		}
				
		List<IGuildStep> steps = new List<IGuildStep>();
		for (int i = 0; i < temps.Count; ++i)
		{
			NewTutorialsTemplateConf tmpCfg = temps[i];
			string arg1 = ParseArg(tmpCfg.args_1, details);
			string arg2 = ParseArg(tmpCfg.args_2, details);
			string arg3 = ParseArg(tmpCfg.args_3, details);
			string arg4 = ParseArg(tmpCfg.args_4, details);
			IGuildStep step = null;
			
			// Actions are matched by enum name, so a template action must be spelled exactly like
			// an ActionSk member, for example "ClickButton".
			if (ActionSk.ClickButton.ToString() == tmpCfg.action)
			{
				step = new GuildStepClickButton(arg1);
			}
			else if (ActionSk.SelectBuilding.ToString() == tmpCfg.action)
			{
				int paraCount = 0;
				// Enum.Parse throws on an unknown name, so arg1 must be a WOEObjectID member name.
				WOEObjectID bid = (WOEObjectID)Enum.Parse(typeof(WOEObjectID), arg1);
				paraCount += 1;
				
				int maxLevel = 0;
				if (!string.IsNullOrEmpty(arg2))
				{
					// The template gives an exclusive level: arg2 "4" yields maxLevel 3, which
					// matches buildings of level 3 or lower. Without arg2 paraCount stays 1 and
					// the uncapped constructor is used.
					maxLevel = int.Parse(arg2) - 1;
					paraCount += 1;
				}
				
				if (1 == paraCount)
					step = new GuildStepSelectBuilding(bid);
				else if (2 == paraCount)
					step = new GuildStepSelectBuilding(bid, maxLevel);
			}
			else if (ActionSk.ShowAvatar.ToString() == tmpCfg.action)
			{
				step = new GuildStepShowAvatar(arg1);
			}
			else if(ActionSk.SelectResearchCard.ToString() == tmpCfg.action)
			{
				// arg1 is the root object path and arg2 the research id name; both reach the
				// constructor, which parses the id.
				step = new GuildStepSelectResearchCard(arg1, arg2);
			}
			
			if (null != step)
				steps.Add(step);
		}
		
		if (steps.Count > 0)
		{
			GuildCollection res= new GuildCollection(steps);
			return res;
		}
		return null;
	}

	#endregion

	#region show/hide arrow

	private static RecAchArrowRoot sInstance;
	private static Transform sTransform;
	private static GameObject sGameObject;
	/// <summary>
	/// Visible arrow set in the Inspector; its layer is switched along with the root's to match
	/// each target.
	/// </summary>
	public GameObject m_VisibleArrow;
	/// <summary>
	/// The sender component added to the current target and its object. Both are cleared by
	/// DestroyMessageSender.
	/// </summary>
	private static GameObject sMessagerSenderGameObject;
	/// <summary>
	/// The target's collider; ResetArrowPosition sizes the arrow offset from it.
	/// </summary>
	private static BoxCollider sMessagerSenderBoxCollider;
	private static RecAchMessagerSender sMessagerSender;
	/// <summary>
	/// Per-frame flags: a press or touch began this frame, and the target itself got a press or
	/// tap. LateUpdate compares them, then clears the second.
	/// </summary>
	private static bool sHasOperation;
	private static bool sHasClickTarget;
	private static GuildCollection sCurrentGuildCollection;
	private static Dictionary<int, GuildCollection> sGuildCollections;
	/// <summary>
	/// True while a guide runs. It is cleared when the steps run out, when retries are exhausted,
	/// or when the player touches elsewhere, and LateUpdate hides the arrow whenever it is false.
	/// </summary>
	private bool mGuilding;

	/// <summary>
	/// Publishes this instance through the statics, builds the fixed table, starts hidden and
	/// survives scene loads. A second instance would overwrite every static.
	/// </summary>
	void Awake()
	{
		sInstance = this;
		sTransform = transform;
		sGameObject = gameObject;
		InitGuildCollections();
		HideSelf();
		DontDestroyOnLoad(sGameObject);
	}

	/// <summary>
	/// Clears both flags so input seen before enabling cannot end the guide.
	/// </summary>
	void OnEnable()
	{
		sHasOperation = false;
		sHasClickTarget = false;
	}

	void OnDisable()
	{
		DestroyMessageSender();
	}

	/// <summary>
	/// Records whether a mouse press or any touch began this frame. Moving the arrow every frame
	/// keeps it on the target while the target moves.
	/// </summary>
	void Update()
	{
		sHasOperation = Input.GetMouseButtonDown(0);
		if (!sHasOperation)
		{
			int touchCount = Input.touchCount;
			if (touchCount > 0)
			{
				for (int i = 0; i != touchCount; ++i)
				{
					if (Input.GetTouch(i).phase == TouchPhase.Began)
					{
						sHasOperation = true;
						break;
					}
				}
			}
		}

		ResetArrowPosition();
	}

	void LateUpdate()
	{
		// Example: a touch began and the target did not report a press, so the guide stops and the
		// check below hides the arrow.
		if (sHasOperation && !sHasClickTarget)
		{
			mGuilding = false;
		}
		else if (sMessagerSenderGameObject != null)
		{
			// If the target's active state differs from the arrow's, the arrow mirrors it and the
			// current step is restarted on a later frame. Each restart counts as one retry toward
			// cMaxRetry.
			bool isActive = sMessagerSenderGameObject.activeInHierarchy;
			if (isActive != sGameObject.activeSelf)
			{
				sGameObject.SetActive(isActive);
				if (sCurrentGuildCollection != null)
					DalteRen.instance.StartCoroutine(sCurrentGuildCollection.RestartGuildOnNextFrame());
			}
		}

		sHasClickTarget = false;
		if (sGameObject.activeSelf && !mGuilding)
		{
			HideSelf();
		}
	}

	/// <summary>
	/// Called by the target's sender on tap. The click is counted as on target, the arrow and
	/// sender are removed, and the next step is scheduled for the end of the frame.
	/// </summary>
	public void OnTargetTapped()
	{
		sHasClickTarget = true;
		HideSelf();
		if (null != sCurrentGuildCollection)
			sCurrentGuildCollection.GoToNext();
	}

	/// <summary>
	/// Only a press marks the target as clicked; a release is ignored.
	/// </summary>
	public void OnTargetPressed(bool press)	//pressed = true, released = false
	{
		if (press)
			sHasClickTarget = true;
	}

	/// <summary>
	/// Detaching from the parent stops the arrow from following the old target. Deactivating runs
	/// OnDisable, which calls DestroyMessageSender; the direct call after it finds nothing left to
	/// remove.
	/// </summary>
	void HideSelf()
	{
		sTransform.parent = null;
		if (sGameObject.activeSelf)
			sGameObject.SetActive(false);
		DestroyMessageSender();

		if (null != sInstance.mMask)
			sInstance.mMask.HideMask();
	}

	/// <summary>
	/// Only the component is destroyed, not the target object. Clearing the statics right away
	/// stops ResetArrowPosition from using it, even though Unity's Destroy takes effect later in
	/// the frame.
	/// </summary>
	static void DestroyMessageSender()
	{
		if (sMessagerSender != null)
		{
			Destroy(sMessagerSender);
			sMessagerSender = null;
			sMessagerSenderGameObject = null;
		}
	}

	/// <summary>
	/// The object at bcPath must exist and carry a BoxCollider.
	/// </summary>
	public static void ApplyOnCollider(string bcPath)
	{
		GameObject go = GameObject.Find(bcPath);
		ApplyOnCollider(go.GetComponent<Collider>() as BoxCollider);
	}

	/// <summary>
	/// Points the arrow at a collider. It activates the root, matches the target's layer so the
	/// arrow is drawn by the same camera, and becomes a sibling of the target so the target's
	/// localPosition is in the arrow's own space. It then attaches the tap sender, records the
	/// collider, sets up the global box and mask, and positions the arrow.
	/// </summary>
	public static void ApplyOnCollider(BoxCollider bc)
	{		
		if (!sGameObject.activeSelf)
			sGameObject.SetActive(true);

		GameObject bcGameObject = bc.gameObject;
		int layer = bcGameObject.layer;
		if (sInstance.m_VisibleArrow.layer != layer)
		{
			sInstance.m_VisibleArrow.SetActive(false);
			sGameObject.layer = layer;
			sInstance.m_VisibleArrow.layer = layer;
			sInstance.m_VisibleArrow.SetActive(true);
		}

		sTransform.SetParent(bc.transform.parent);

		// A new sender is added on every call; taps and presses on the target reach this instance
		// through it.
		sMessagerSender = bcGameObject.AddComponent<RecAchMessagerSender>();
		sMessagerSender.mMessageReceiver = sInstance;
		sMessagerSenderGameObject = sMessagerSender.gameObject;

		sMessagerSenderBoxCollider = bc;

		sInstance.AddGlobalBox(sMessagerSender);
		ResetArrowPosition();
		if (!sGameObject.activeSelf)
			sGameObject.SetActive(true);
	}
	
	/// <summary>
	/// Places the arrow at the horizontal centre of the top edge of the target's box. Example:
	/// localPosition (10,20), scale (2,2), size y 30, center (0,5) gives x = 10 + 0*2 = 10, y = 20
	/// + (15+5)*2 = 60, z = -100. The mask update runs whether or not a sender exists, using the
	/// last recorded collider.
	/// </summary>
	static void ResetArrowPosition()
	{
		if (sMessagerSender != null)
		{
			Transform arrowTarget = sMessagerSenderBoxCollider.transform;
			Vector3 arrowTargetLocalScale = arrowTarget.localScale;
			Vector3 arrowTargetSize = sMessagerSenderBoxCollider.size;
			Vector3 arrowTargetCenter = sMessagerSenderBoxCollider.center;

			// Reset so only the shared parent's scale applies to the arrow.
			sTransform.localScale = Vector3.one;

			Vector3 arrowTargetLocalPosition = arrowTarget.localPosition;
			arrowTargetLocalPosition.x += arrowTargetCenter.x * arrowTargetLocalScale.x;
			arrowTargetLocalPosition.y += (0.5f * arrowTargetSize.y + arrowTargetCenter.y) * arrowTargetLocalScale.y;
			arrowTargetLocalPosition.z = -100f;

			sTransform.localPosition = arrowTargetLocalPosition;
		}

		if (null != sInstance.mMask)
			sInstance.mMask.ApplyOperateMask(sMessagerSenderBoxCollider);
	}

	#endregion

	#region guild
	/// <summary>
	/// Starts a sequence from the fixed table. The index must be a key there (1 to 22 or
	/// cRecAchHut), or the dictionary lookup throws. mCurTutorial is left as it was.
	/// </summary>
	public static void StartGuild(int index)
	{
		sInstance.mGuilding = true;
		sCurrentGuildCollection = sGuildCollections[index];
		sCurrentGuildCollection.Reset();
		sCurrentGuildCollection.GoToNext();
	}

	/// <summary>
	/// Checks only that a tutorial config with that numeric id has a category; it does not consult
	/// the fixed table StartGuild uses.
	/// </summary>
	public static bool CheckGuild(int index)
	{
		string id = index.ToString();
		AcvBaseConf tutCfg = BaseConf<AchievementConfManager>.Instance.GetTutorial(id);
		if (null == tutCfg || string.IsNullOrEmpty(tutCfg.category))
			return false;

		return true;
	}

	public static bool IsGuilding
	{
		get {
			return sInstance.mGuilding;
		}
	}

	/// <summary>
	/// Builds the fixed sequences. Step objects such as buildButton are shared by several
	/// collections, so resetting one collection also clears those steps' cached colliders. Keys 1
	/// to 4 repeat as 6 to 9, and 5 repeats as 15.
	/// </summary>
	private void InitGuildCollections()
	{
		GuildStepClickButton buildButton = new GuildStepClickButton("BuildUI/PanelAdv/AnchorButtomRight/Build");
		GuildStepClickButton defenceButton = new GuildStepClickButton("ShopUIRoot/PanelAdv/6-GO-1ndMenu/6-Grid-Grid/6B-Btn-Army");
		GuildStepClickButton resourceButton = new GuildStepClickButton("ShopUIRoot/PanelAdv/6-GO-1ndMenu/6-Grid-Grid/6C-Btn-Resources");
		GuildStepClickButton infrastructureButton = new GuildStepClickButton("ShopUIRoot/PanelAdv/6-GO-1ndMenu/6-Grid-Grid/6D-Btn-Defenses");
		GuildStepClickButton confirmButton = new GuildStepClickButton("ObjectUI/BuildOrNot(Clone)/Confirm");
		GuildStepClickButton modeButton = new GuildStepClickButton("BuildUI/PanelAdv/AnchorButtomRight/Mode");
		GuildStepClickButton singleplayerModeButton = new GuildStepClickButton("BattleChooseUI/PanelChoiceMode/1-Multiplayer");
		GuildStepClickButton multiplayerModeButton = new GuildStepClickButton("BattleChooseUI/PanelChoiceMode/3-Singleplayer");
		GuildStepClickButton multiplayerMap1StageButton = new GuildStepClickButton("BattleChooseUI/PanelSingleMap/Map/StageRoot/Stage1");
		GuildStepClickButton multiplayerMap1Stage1ChallengeButton = new GuildStepClickButton("BattleChooseUI/ClipPanelChallenges/Grid/SinglePlayChallengeCard(Clone)");
        GuildStepClickButton selectedBuildingUpgradeButton = new GuildStepClickButton("CommonUI/AnchorButtom/BuildingOperate/3-Upgrade");
		GuildStepClickButton barnButton = new GuildStepClickButton("ShopUIRoot/PanelClip/MenuIems/Grid/BID_Barn");
		GuildStepClickButton farmButton = new GuildStepClickButton("ShopUIRoot/PanelClip/MenuIems/Grid/BID_Farm");
		GuildStepClickButton goldStorageButton = new GuildStepClickButton("ShopUIRoot/PanelClip/MenuIems/Grid/BID_GoldStorage");
		GuildStepClickButton goldMineButton = new GuildStepClickButton("ShopUIRoot/PanelClip/MenuIems/Grid/BID_GoldMine");
		GuildStepClickButton turretButton = new GuildStepClickButton("ShopUIRoot/PanelClip/MenuIems/Grid/BID_BallistaTower");
		GuildStepClickButton barrackButton = new GuildStepClickButton("ShopUIRoot/PanelClip/MenuIems/Grid/BID_MilitaryCamp");
		GuildStepClickButton shrineButton = new GuildStepClickButton("ShopUIRoot/PanelClip/MenuIems/Grid/BID_Shrine");
        GuildStepClickButton hutButton = new GuildStepClickButton("ShopUIRoot/PanelClip/MenuIems/Grid/BID_Hut");
		GuildStepSelectBuilding townHallGuild = new GuildStepSelectBuilding(WOEObjectID.BID_TownCenter);
		GuildStepSelectBuilding barnGuild = new GuildStepSelectBuilding(WOEObjectID.BID_Barn, 1);
		GuildStepSelectBuilding farmGuild = new GuildStepSelectBuilding(WOEObjectID.BID_Farm, 2);
		GuildStepSelectBuilding goldStorageGuild = new GuildStepSelectBuilding(WOEObjectID.BID_GoldStorage, 1);
		GuildStepSelectBuilding goldMineGuild = new GuildStepSelectBuilding(WOEObjectID.BID_GoldMine, 2);
		GuildStepSelectBuilding barnGuild3 = new GuildStepSelectBuilding(WOEObjectID.BID_Barn, 3);
		GuildStepSelectBuilding barrackGuild = new GuildStepSelectBuilding(WOEObjectID.BID_Barracks, 2);
        GuildStepSelectBuilding empireCastle = new GuildStepSelectBuilding(WOEObjectID.BID_EmpireCastle);
		
		sGuildCollections = new Dictionary<int, GuildCollection>();
		sGuildCollections[1] = new GuildCollection(buildButton, resourceButton, goldMineButton, confirmButton);
		sGuildCollections[2] = new GuildCollection(buildButton, resourceButton, goldStorageButton, confirmButton);
		sGuildCollections[3] = new GuildCollection(buildButton, resourceButton, farmButton, confirmButton);
		sGuildCollections[4] = new GuildCollection(buildButton, resourceButton, barnButton, confirmButton);
		sGuildCollections[5] = new GuildCollection(townHallGuild, selectedBuildingUpgradeButton);
		sGuildCollections[6] = new GuildCollection(buildButton, resourceButton, goldMineButton, confirmButton);
		sGuildCollections[7] = new GuildCollection(buildButton, resourceButton, goldStorageButton, confirmButton);
		sGuildCollections[8] = new GuildCollection(buildButton, resourceButton, farmButton, confirmButton);
		sGuildCollections[9] = new GuildCollection(buildButton, resourceButton, barnButton, confirmButton);
		sGuildCollections[10] = new GuildCollection(buildButton, infrastructureButton, turretButton, confirmButton);
		sGuildCollections[11] = new GuildCollection(goldMineGuild, selectedBuildingUpgradeButton);
		sGuildCollections[12] = new GuildCollection(goldStorageGuild, selectedBuildingUpgradeButton);
		sGuildCollections[13] = new GuildCollection(farmGuild, selectedBuildingUpgradeButton);
		sGuildCollections[14] = new GuildCollection(barnGuild, selectedBuildingUpgradeButton);
		sGuildCollections[15] = new GuildCollection(townHallGuild, selectedBuildingUpgradeButton);
		sGuildCollections[16] = new GuildCollection(barnGuild3, selectedBuildingUpgradeButton);
		sGuildCollections[17] = new GuildCollection(barrackGuild, selectedBuildingUpgradeButton);
		sGuildCollections[18] = new GuildCollection(buildButton, defenceButton, barrackButton, confirmButton);
		sGuildCollections[19] = new GuildCollection(buildButton, defenceButton, shrineButton, confirmButton);
		sGuildCollections[20] = new GuildCollection(modeButton, multiplayerModeButton, multiplayerMap1StageButton, multiplayerMap1Stage1ChallengeButton);
        sGuildCollections[21] = new GuildCollection(empireCastle, selectedBuildingUpgradeButton);
		sGuildCollections[22] = new GuildCollection(modeButton, singleplayerModeButton);
		sGuildCollections[cRecAchHut] = new GuildCollection(buildButton, resourceButton, hutButton);
	}

	/// <summary>
	/// A step either applies a target and waits for OnTargetTapped, advances the collection itself,
	/// or increments Retry and schedules ExecuteGuildOnNextFrame to try again.
	/// </summary>
	public interface IGuildStep
	{
		void Execute();
		int Retry { get; set; }
		void Reset();
	}

	private enum ActionSk
	{
		ClickButton,
		SelectBuilding,
		ShowAvatar,
		SelectResearchCard
	}

	/// <summary>
	/// The pointer starts at -1 and DoExecute pre-increments it. With three steps it runs indexes
	/// 0, 1 and 2; the fourth call reaches 3, which is not below the length, so the guide ends and
	/// resets.
	/// </summary>
	public class GuildCollection
	{
		private int mCurrentStepPointer;
		private IGuildStep[] mGuildSteps;

		/// <summary>
		/// The params array is kept by reference as the step list.
		/// </summary>
		public GuildCollection(params IGuildStep[] guildSteps)
		{
			mGuildSteps = guildSteps;
			mCurrentStepPointer = -1;
		}

		public GuildCollection(List<IGuildStep> steps)
		{
			mGuildSteps = steps.ToArray();
			mCurrentStepPointer = -1;
		}

		/// <summary>
		/// Runs the next step at the end of the current frame, using a coroutine on
		/// DalteRen.instance.
		/// </summary>
		public void GoToNext()
		{
			DalteRen.instance.StartCoroutine(ExecuteGuild());
		}

		/// <summary>
		/// bRestart adds one to the step's Retry after Execute, so restarts caused by visibility
		/// changes count toward cMaxRetry.
		/// </summary>
		private void DoExecute(bool bRestart = false)
		{
			if (++mCurrentStepPointer < mGuildSteps.Length)
			{
				IGuildStep step = mGuildSteps[mCurrentStepPointer];
				step.Execute();
				if (bRestart)
					step.Retry++;
				if (step.Retry >= RecAchArrowRoot.cMaxRetry)
				{
					sInstance.mGuilding = false;
					Reset();
				}
			}
			else
			{
				sInstance.mGuilding = false;
				Reset();
			}
		}

		private IEnumerator ExecuteGuild()
		{
			yield return new WaitForEndOfFrame();
			DoExecute();
		}

		/// <summary>
		/// Steps the pointer back at once, since StartCoroutine runs up to the first yield, so
		/// DoExecute repeats the same step. After a frame and an end of frame it re-runs only if
		/// the guide is still active.
		/// </summary>
		public IEnumerator ExecuteGuildOnNextFrame()
		{
			mCurrentStepPointer--;
			yield return null;
			yield return new WaitForEndOfFrame();
			if (sInstance.mGuilding)
				DoExecute();
		}

		/// <summary>
		/// Like ExecuteGuildOnNextFrame, but it re-runs even when guiding has stopped, and it
		/// counts a retry.
		/// </summary>
		public IEnumerator RestartGuildOnNextFrame()
		{
			mCurrentStepPointer--;
			yield return null;
			yield return new WaitForEndOfFrame();
			DoExecute(true);
		}

		public void Reset()
		{
			mCurrentStepPointer = -1;
			for (int i = 0; i != mGuildSteps.Length; ++i)
			{
				mGuildSteps[i].Reset();
			}
		}
	}

	/// <summary>
	/// Finds its button by hierarchy path and caches the BoxCollider until Reset. A missing or
	/// inactive object costs one retry and schedules another attempt. If the button sits in an
	/// enabled UIGrid, it is moved to the first sibling and the grid is asked to reposition, so it
	/// is laid out first.
	/// </summary>
	public class GuildStepClickButton : IGuildStep
	{
		private BoxCollider mCollider;
		private string mColliderPath;
		private int mRetry;

		public GuildStepClickButton(string path)
		{
			mColliderPath = path;
		}

		public virtual void Execute()
		{
			if (mCollider == null)
			{//do once
				GameObject go = GameObject.Find(mColliderPath);
				if (go == null)
				{
					Debug.LogWarning("Can't find " + mColliderPath);
					mRetry++;
					if (sInstance.mGuilding)
					{
						DalteRen.instance.StartCoroutine(sCurrentGuildCollection.ExecuteGuildOnNextFrame());
					}
					return;
				}
				
				if (go.activeSelf)
				{
					// The cast yields null when the collider is not a BoxCollider, and then no
					// arrow is applied.
					mCollider = go.GetComponent<Collider>() as BoxCollider;
					mRetry = 0;
				}
				else
				{
					mRetry++;
					if (sInstance.mGuilding)
					{
						DalteRen.instance.StartCoroutine(sCurrentGuildCollection.ExecuteGuildOnNextFrame());
					}
				}
			}
			
			if (null != mCollider && null != mCollider.transform.parent)
			{
				UIGrid grid = mCollider.transform.parent.GetComponent<UIGrid>();
				if (null != grid && grid.enabled)
				{
					mCollider.transform.SetAsFirstSibling();
					grid.repositionNow = true;
				}
			}
			
			if (null != mCollider)
				RecAchArrowRoot.ApplyOnCollider(mCollider);
		}

		public int Retry {
			get {
				return mRetry;
			}
			set
			{
				mRetry = value;
			}
		}

		public void Reset()
		{
			mCollider = null;
			mRetry = 0;
		}
	}

	/// <summary>
	/// Shows a localised avatar message and waits for its tap callback, which hides the people mask
	/// and advances the guide. An empty key or an empty translation skips straight to the next
	/// step. This step never retries.
	/// </summary>
	public class GuildStepShowAvatar : IGuildStep
	{
		private string mMsg = string.Empty;
		private int mMaxLevel;
		private int mRetry;
		
		public GuildStepShowAvatar( string msg)
		{
			mMsg = msg;
			mRetry = 0;
		}
		
		public virtual void Execute()
		{
			if (string.IsNullOrEmpty(mMsg))
			{
				OnTapClick();
				return;
			}
			
			string str = Conf.LangMappingKeys.GetString(mMsg);
			if(string.IsNullOrEmpty(str))
			{
				OnTapClick();
				return;
			}
						
			WOECamera camera = WOECamera.instance;
			BuildSceneManager sceneMgr = camera.buildSceneManager;
			Transform camTran = camera.transform;
					
			TutRoot.sInstance.gameObject.SetActive(true);
			// The message is shown one frame after TutRoot is activated.
			TutRoot.sInstance.StartCoroutine(StepShowAvatarInit());
			
		}
		
		private IEnumerator StepShowAvatarInit()
		{
			yield return null;
			
			TutRoot.sInstance.ShowAvatarMsg(mMsg, OnTapClick);
		}
		
		private void OnTapClick()
		{
			TutRoot.sInstance.m_PeopleMask.SetActive(false);
			sCurrentGuildCollection.GoToNext();
		}

		public int Retry {
			get {
				return mRetry;
			}
			set
			{
				mRetry = value;
			}
		}
		
		public void Reset()
		{
			mRetry = 0;
		}
	}

	/// <summary>
	/// Selects the first building of the given type that is not upgrading and whose level is at
	/// most mMaxLevel; the one-argument constructor sets 99999. It moves the camera over the
	/// building, selects it unless it is already selected, and advances the guide without waiting
	/// for a tap.
	/// </summary>
	public class GuildStepSelectBuilding : IGuildStep
	{
		private WOEObjectID mBuildingType;
		private int mMaxLevel;
		private int mRetry;

		public GuildStepSelectBuilding(WOEObjectID id, int maxLevel)
		{
			mBuildingType = id;
			mMaxLevel = maxLevel;
			mRetry = 0;
		}

		public GuildStepSelectBuilding(WOEObjectID id)
		{
			mBuildingType = id;
			mMaxLevel = 99999;
			mRetry = 0;
		}

		public virtual void Execute()
		{
			bool isBuildingFinded = false;

			WOECamera camera = WOECamera.instance;
			BuildSceneManager sceneMgr = camera.buildSceneManager;
			Transform camTran = camera.transform;
			List<WOEBuilding> buildings = sceneMgr.GetBuildingList();
			foreach (WOEBuilding building in buildings)
			{
				if (building.State == WOEStateID.STATE_Upgrade)
				{
					continue;
				}
				
				if (building.objectID == mBuildingType && building.level <= mMaxLevel)
				{
					// The position goes into camera space, z is zeroed, and it comes back out, so
					// the camera keeps its depth and moves only in its view plane.
					Vector3 pos = camTran.InverseTransformPoint(building.transform.position);
					pos.z = 0f;
					pos = camTran.TransformPoint(pos);
					camTran.localPosition = pos;
					camera.SendMessage("ConstrainToBounds");
					
					GameObject go = building.gameObject;
					if (sceneMgr.Selected != go)
					{
						sceneMgr.OnPress(go, Vector3.zero);
					}

					isBuildingFinded = true;
					break;
				}
			}
			
			if (isBuildingFinded)
			{
				mRetry = 0;
				sCurrentGuildCollection.GoToNext();
			}
			else
			{
				// When no building matches, the same step is tried again on a later frame until
				// the retry cap ends the guide.
				mRetry++;
				if (sInstance.mGuilding)
				{
					DalteRen.instance.StartCoroutine(sCurrentGuildCollection.ExecuteGuildOnNextFrame());
				}
			}
		}

		public int Retry
		{
			get
			{
				return mRetry;
			}
			set
			{
				mRetry = value;
			}
		}

		public void Reset()
		{
			mRetry = 0;
		}
	}

	/// <summary>
	/// Finds a research card under a root path by its research id and points the arrow at it. The
	/// id is parsed in the constructor, so an unknown name throws while the collection is being
	/// built. Unlike GuildStepClickButton, Reset keeps mCollider, so a later run reuses the card
	/// found before.
	/// </summary>
	public class GuildStepSelectResearchCard : IGuildStep
	{
		private string mRootPath = string.Empty;
		private WOEObjectID mResearchId = WOEObjectID.ID_None;
		private BoxCollider mCollider;
		private int mRetry;

		public GuildStepSelectResearchCard(string path, string sid)
		{
			mRootPath = path;
			mResearchId = (WOEObjectID)Enum.Parse(typeof(WOEObjectID), sid);
				}

		public int Retry
		{
			get {
				return mRetry;
			}
			set
			{
				mRetry = value;
			}
		}

		public void Reset()
		{
			mRetry = 0;
		}

		public void Execute()
		{
			if(null == mCollider)
			{//once
				GameObject pObj = GameObject.Find(mRootPath);
				if (pObj == null)
				{
					Debug.LogWarning("Can't find " + mRootPath);
					mRetry++;
					if (sInstance.mGuilding)
					{
						DalteRen.instance.StartCoroutine(sCurrentGuildCollection.ExecuteGuildOnNextFrame());
					}
					return;
				}
			
				if (pObj.activeSelf)
				{
					// Unity's GetComponentsInChildren skips inactive children by default. The loop
					// does not break, so the last matching card wins.
					ResearchItemCard[] cards = pObj.GetComponentsInChildren<ResearchItemCard>();
					for(int i=0; i<cards.Length; i++)
					{
						if(this.mResearchId == cards[i].ResearchId)
						{
							mCollider = cards[i].gameObject.GetComponent<Collider>() as BoxCollider;
						}
					}
						
					if (null != mCollider)
						mRetry = 0;
					else
					{
						mRetry++;
						if (sInstance.mGuilding)
						{
							DalteRen.instance.StartCoroutine(sCurrentGuildCollection.ExecuteGuildOnNextFrame());
						}
					}
				}
				else
				{
					mRetry++;
					if (sInstance.mGuilding)
					{
						DalteRen.instance.StartCoroutine(sCurrentGuildCollection.ExecuteGuildOnNextFrame());
					}
				}
			}
			
			if (null != mCollider && null != mCollider.transform.parent)
			{
				// Resets the enclosing scroll panel and brings the card to the front of its grid
				// before the arrow is applied.
				UIDraggablePanel draggable = mCollider.GetComponentInParent<UIDraggablePanel>();
				if(null != draggable)
				{
					draggable.ResetPosition();
				}
										
				UIGrid grid = mCollider.transform.parent.GetComponent<UIGrid>();
				if (null != grid && grid.enabled)
				{
					mCollider.transform.SetAsFirstSibling();
					grid.repositionNow = true;
				}
			}
			
			if (null != mCollider)
				RecAchArrowRoot.ApplyOnCollider(mCollider);
		}
	}
	#endregion
}
