/*
 * Runs scripted tutorial sequences, each built as an ordered array of step coroutines that
 * GoNextNormal starts one at a time. Every step shows a line from the villager or warrior dialog
 * and then either waits for a tap anywhere on the people mask or highlights one UI collider
 * through the operate mask and waits for a tap on that collider. OnTargetTapped decides what a tap
 * does: it runs a one-shot callback if one is set, otherwise it advances to the next step.
 * mRunningPeopleDialog, mTapCallback and mTapCallbackObject are shared by the steps and must agree
 * with the active mask. When the array is exhausted the object deactivates and, in tutorial mode,
 * the finished state is saved and the game managers are started.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Adds TutClickMessagerSender components, registers itself as their mMessageReceiver, and exposes
/// OnTargetTapped as the public tap entry point.
/// </summary>
public class TutRoot : MonoBehaviour, ITutMessageHandler
{
    /// <summary>
    /// The two speakers; ShowTextSimple hides one of them whenever the other one speaks.
    /// </summary>
    public TutDialog m_VillagerDialog;
    public TutDialog m_WarriorDialog;
    public Transform m_Arrow;
    /// <summary>
    /// Highlight rectangle placed over the collider a step wants tapped.
    /// </summary>
    public TutMask m_OperateMask;
    /// <summary>
    /// Tap-anywhere layer. Whether it is active decides which branch of OnTargetTapped handles a
    /// tap.
    /// </summary>
    public GameObject m_PeopleMask;
    public GameObject m_Tap2ContinueTip;
    /// <summary>
    /// Its text is replaced by a live count during footman training and restored from
    /// mDefaultTipLocalizationId afterwards.
    /// </summary>
    public UILabelEx m_TipLabel;

    /// <summary>
    /// Dialog shown most recently. In people-mask mode a tap is ignored until this dialog reports
    /// IsEnd.
    /// </summary>
    private TutDialog mRunningPeopleDialog;
    /// <summary>
    /// Sender on the currently highlighted target. It is destroyed when tapped, when replaced, or
    /// in OnDestroy.
    /// </summary>
    private TutClickMessagerSender mTapCallbackObject;
    private GameObject m_ArrowGameObject;
    private Transform mTsfWOECamera;
    /// <summary>
    /// Current sequence. mStepIndex is the index of the next step to start.
    /// </summary>
    private System.Func<IEnumerator>[] mStepFuncs;
    private int mStepIndex;
    private string mDefaultTipLocalizationId;
    /// <summary>
    /// One-shot tap handler. While it is set, a tap runs it instead of advancing the sequence.
    /// </summary>
    private System.Action mTapCallback;


    public static TutRoot sInstance;
    /// <summary>
    /// Backed by an int: -2 means off and any other value means on. The setter stores 0 for true.
    /// </summary>
    public static bool sTutorialMode
    {
        get { return __sTutorialMode != -2; }
        set { __sTutorialMode = value ? 0 : -2; }
    }
    static int __sTutorialMode = -2;


    /// <summary>
    /// Entry point after the player chooses to learn or skip. true activates this object and starts
    /// the normal sequence. false creates an archer tower, a shrine and a hut at the camera centre,
    /// builds each one, and then runs the same finishing calls that GoNextNormal makes at the end
    /// of a sequence.
    /// </summary>
    public void LearnTutorialResult(bool learn)
    {
        if (learn)
        {
            gameObject.SetActive(true);
            StartNormal();
        }
        else
        {
            var _archerTower = WOECamera.instance.buildSceneManager.OnCreate(WOEObjectID.BID_ArcherTower, WOECamera.instance.GetCenter());
            WOECamera.instance.buildSceneManager.Build();
            // Only the archer tower gets the CompleteUpgrade message.
            _archerTower.SendMessage("CompleteUpgrade");

            var _shrine = WOECamera.instance.buildSceneManager.OnCreate(WOEObjectID.BID_Shrine, WOECamera.instance.GetCenter());
            WOECamera.instance.buildSceneManager.Build();

            var _hut = WOECamera.instance.buildSceneManager.OnCreate(WOEObjectID.BID_Hut, WOECamera.instance.GetCenter());
            WOECamera.instance.buildSceneManager.Build();

            UpdateCompatUtility.UpdateCurrentBundleVersion();

            gameObject.SetActive(false);
            sTutorialMode = false;
            // Saves the same -2 value that marks tutorial mode as off.
            SaveDataManager.instance.SaveTutorialData(-2);
            SnsGameManager.instance.StartSnsGameManager();
            CocGameManager.instance.buildUI.ShowRecAchPopup();
        }
    }


    #region NormalScenes
    /// <summary>
    /// Starts hidden and registers the static instance. A sender is attached to the people mask so
    /// that taps anywhere reach OnTargetTapped. If the tip label has no localization id, its
    /// current text is kept as the restore key instead.
    /// </summary>
    void Awake()
    {
        gameObject.SetActive(false);
        sInstance = this;
        m_Tap2ContinueTip.SetActive(false);
        m_OperateMask.HideMask();
        m_PeopleMask.SetActive(true);
        m_ArrowGameObject = m_Arrow.gameObject;
        m_ArrowGameObject.SetActive(false);
        var on_tap = m_PeopleMask.AddComponent<TutClickMessagerSender>();
        on_tap.mMessageReceiver = this;
        mTapCallback = null;
        mDefaultTipLocalizationId = m_TipLabel.localizationId;
        if (mDefaultTipLocalizationId == null)
            mDefaultTipLocalizationId = m_TipLabel.text;
    }

    void OnDestroy()
    {
        if (mTapCallbackObject != null)
            Destroy(mTapCallbackObject);
    }

    /// <summary>
    /// People-mask mode: taps are ignored until the dialog has finished. Then the tip and dialog
    /// are hidden, and either the callback runs or WaitForPeopleHideAndGoNext advances once the
    /// dialog is back at its start. Operate mode: taps are ignored unless a target sender exists.
    /// That sender is destroyed so it cannot fire again, and the arrow is hidden before the
    /// callback runs or the sequence advances.
    /// </summary>
    public void OnTargetTapped()
    {
        if (m_PeopleMask.activeSelf)
        {
            if (mRunningPeopleDialog != null && mRunningPeopleDialog.IsEnd)
            {
                m_Tap2ContinueTip.SetActive(false);
                mRunningPeopleDialog.HideAll();
                if (mTapCallback == null)
                {
                    StartCoroutine(WaitForPeopleHideAndGoNext());
                }
                else
                {
                    // The callback is copied and cleared before it is invoked, because it may call
                    // ShowText and set a new callback; clearing it afterwards would wipe that new
                    // one.
                    var f = mTapCallback;
                    mTapCallback = null;
                    f();
                }
            }
        }
        else
        {
            if (mTapCallbackObject != null)
            {
                Destroy(mTapCallbackObject);
                m_ArrowGameObject.SetActive(false);
                if (mTapCallback == null)
                {
                    GoNextNormal();
                }
                else
                {
                    var f = mTapCallback;
                    mTapCallback = null;
                    f();
                }
            }
        }
    }

    /// <summary>
    /// Uses only the matrix diagonal, so rotation and translation are ignored. For example,
    /// diagonal (2,2,1) applied to (100,40,0) gives (200,80,0).
    /// </summary>
    Vector3 TransformScale(ref Matrix4x4 mx, Vector3 vec)
    {
        return new Vector3(mx.m00 * vec.x,
                           mx.m11 * vec.y,
                           mx.m22 * vec.z);
    }

    /// <summary>
    /// Maps the collider's centre and size from its own space to the local space of the UI camera
    /// that renders its layer, so the mask and arrow line up with it. Depth is flattened to zero,
    /// and the size is shrunk to 95%; for example, 200x80 becomes 190x76 before scaling.
    /// </summary>
    void ApplyOperateMask(BoxCollider c)
    {
        var gameObject = c.gameObject;
        Camera dlgCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        Transform dlgt = dlgCamera.transform;
        Transform ct = c.transform;
        Vector3 colliderCenter = c.center;
        Vector3 size = c.size;
        Matrix4x4 cLToW = ct.localToWorldMatrix;
        Matrix4x4 dlgt2l = dlgt.worldToLocalMatrix;

        colliderCenter.z = 0.0f;
        colliderCenter = cLToW.MultiplyPoint3x4(colliderCenter);
        colliderCenter = dlgt2l.MultiplyPoint3x4(colliderCenter);

        size.z = 0.0f;
        size.x *= 0.95f;
        size.y *= 0.95f;
        size = TransformScale(ref cLToW, size);
        size = TransformScale(ref dlgt2l, size);

        // Only one target sender exists at a time, so a tap on an older target no longer reaches
        // OnTargetTapped.
        if (mTapCallbackObject != null)
            Destroy(mTapCallbackObject);
        mTapCallbackObject = gameObject.AddComponent<TutClickMessagerSender>();
        mTapCallbackObject.mMessageReceiver = this;

        m_OperateMask.ShowMask();
        m_OperateMask.UpdateMask(colliderCenter, size);

        // Places the arrow on the top edge of the highlight. For example, centre y 10 and height
        // 76 give arrow y 48.
        colliderCenter.y += size.y * 0.5f;
        m_ArrowGameObject.SetActive(true);
        m_Arrow.localPosition = colliderCenter;
    }

    /// <summary>
    /// Looks the target up by full hierarchy path and expects a BoxCollider on it.
    /// </summary>
    void ApplyOperateMask(string cPath)
    {
        GameObject targetObj = GameObject.Find(cPath);
        ApplyOperateMask(targetObj.GetComponent<Collider>() as BoxCollider);
    }

    /// <summary>
    /// Zeroing the local z moves the point onto the plane through the camera that faces the
    /// camera's view direction, so the camera is shifted sideways until the point lies on its view
    /// axis. ConstrainToBounds is then sent to the camera.
    /// </summary>
    void SetCameraPosition(Vector3 position)
    {
        var localPosition = mTsfWOECamera.InverseTransformPoint(position);
        localPosition.z = 0.0f;
        position = mTsfWOECamera.TransformPoint(localPosition);
        mTsfWOECamera.localPosition = position;
        WOECamera.instance.SendMessage("ConstrainToBounds");
    }

    /// <summary>
    /// Overloads that take cPath use operate mode; the others use people-mask mode with the tap
    /// tip. Overloads without a callback clear mTapCallback. ShowTextSimple must run first because
    /// it switches every overlay off.
    /// </summary>
    void ShowText(TutDialog who, string localizedId, string cPath)
    {
        ShowTextSimple(who, localizedId);
        ApplyOperateMask(cPath);
        mTapCallback = null;
    }

    void ShowText(TutDialog who, string localizedId, string cPath, System.Action callback)
    {
        ShowTextSimple(who, localizedId);
        ApplyOperateMask(cPath);
        mTapCallback = callback;
    }

    void ShowText(TutDialog who, string localizedId)
    {
        ShowTextSimple(who, localizedId);
        m_PeopleMask.SetActive(true);
        m_Tap2ContinueTip.SetActive(true);
        mTapCallback = null;
    }

    void ShowText(TutDialog who, string localizedId, System.Action callback)
    {
        ShowTextSimple(who, localizedId);
        m_PeopleMask.SetActive(true);
        m_Tap2ContinueTip.SetActive(true);
        mTapCallback = callback;
    }

    /// <summary>
    /// Switches the active speaker, shows the looked-up text (an empty string if no text is found),
    /// and turns off all masks, the tip and the arrow. Used alone, as in StepNormal_AttackEnemy, it
    /// shows text with no tap handling at all.
    /// </summary>
    void ShowTextSimple(TutDialog who, string localizedId)
    {
        if (who == m_VillagerDialog)
        {
            m_WarriorDialog.HideAll();
        }
        else if (who == m_WarriorDialog)
        {
            m_VillagerDialog.HideAll();
        }
        
        mRunningPeopleDialog = who;
        string text = Conf.LangMappingKeys.GetString(localizedId);
        who.ShowText(text == null ? string.Empty : text);
        m_OperateMask.HideMask();
        m_PeopleMask.SetActive(false);
        m_Tap2ContinueTip.SetActive(false);
        m_ArrowGameObject.SetActive(false);
    }

    /// <summary>
    /// Past the end, it deactivates the object and runs the finishing calls only when tutorial mode
    /// is on. Otherwise it saves the index of the step it is about to start and then starts that
    /// step. For example, index 0 saves 0, runs step 0 and leaves mStepIndex at 1.
    /// </summary>
    void GoNextNormal()
    {
        if (mStepIndex >= mStepFuncs.Length)
        {
            gameObject.SetActive(false);
            if (sTutorialMode)
            {
                sTutorialMode = false;
                SaveDataManager.instance.SaveTutorialData(-2);
                SnsGameManager.instance.StartSnsGameManager();
                CocGameManager.instance.buildUI.ShowRecAchPopup();
            }
        }
        else
        {
            var stepIndex = mStepIndex++;
            if (sTutorialMode)
                SaveDataManager.instance.SaveTutorialData(stepIndex);

            var enm = mStepFuncs[stepIndex]();
            if (enm != null)
                StartCoroutine(enm);
        }
    }

    /// <summary>
    /// Polls every frame until the hidden dialog reports IsBegin, clears the reference, and
    /// advances. This way the next step starts only after the dialog has returned to its begin
    /// state.
    /// </summary>
    IEnumerator WaitForPeopleHideAndGoNext()
    {
        while (mRunningPeopleDialog != null)
        {
            if (mRunningPeopleDialog.IsBegin)
            {
                mRunningPeopleDialog = null;
            }
            else
            {
                yield return null;
            }
        }
        GoNextNormal();
    }

    /// <summary>
    /// Creates the unit from AvatarData, swaps its build-mode state machine for a battle-mode one,
    /// and sends MSG_RESERVED_Enter with the unit's uID as both sender and target.
    /// </summary>
    WOEObject CreateEnemy(WOEObjectID id, int x, int y, int level)
    {
        var data = new AvatarData(id, level, new MapPos(x, y), true);
        var avatar = WOECamera.instance.activeSceneManager.OnCreate(data);
        var s1 = avatar.GetComponent<ArmyStateMachine_BuildMode>();
        Destroy(s1);
        var s2 = avatar.gameObject.AddComponent<ArmyStateMachine_BattleMode>();
        avatar.SetStateMachine(s2);
        MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, avatar.uID, avatar.uID);
        return avatar;
    }

    /// <summary>
    /// Villager line in people-mask mode. The given callback replaces advancing the sequence on the
    /// next tap.
    /// </summary>
    public void ShowAvatarMsg(string msg, System.Action cb)
    {
        ShowText(m_VillagerDialog, msg, cb);
    }

    #endregion

    #region NewbieEnd

    /// <summary>
    /// One-step sequence. The tap that closes the message moves GoNextNormal past the end.
    /// </summary>
    public void StartNewbieEnd()
    {
        mTsfWOECamera = WOECamera.instance.transform;
        gameObject.SetActive(true);
        mStepIndex = 0;
        mStepFuncs = new System.Func<IEnumerator>[]
        {
            StepNewbieEnd_Init,
        };
        GoNextNormal();
    }

    IEnumerator StepNewbieEnd_Init()
    {
        yield return null;
        ShowText(m_VillagerDialog, "TUT_MSG_V2_NEWBIEEND");
    }

    /// <summary>
    /// Eighteen steps. The index saved by GoNextNormal is a position in this array. Some steps are
    /// reached through tap callbacks instead: StepNormal_BeginBuildArcherTower and
    /// StepNormal_1_BeginBuildHut each add an extra tap between array entries. This method does not
    /// activate the object itself; LearnTutorialResult does that first.
    /// </summary>
    void StartNormal()
    {
        mTsfWOECamera = WOECamera.instance.transform;
        mStepIndex = 0;
        mStepFuncs = new System.Func<IEnumerator>[]
        {
            StepNormal_Init,
            StepNormal_EnemyAttack,
            StepNormal_HintClickSoldier,
            StepNormal_AttackEnemy,
            StepNormal_ClickDefenseButton,
            StepNormal_ClickArcherTowerButton,
            StepNormal_ClickConfirmBuildButton,
            StepNormal_ClickFinishNowButton,
            StepNormal_TrainFootman,
            StepNormal_1_ClickResourcesButton,
            StepNormal_1_ClickHutButton,
            StepNormal_1_ClickConfirmBuildButton,
            StepNormal_BeginBuildShrine,
            StepNormal_2_ClickArmyButton,
            StepNormal_2_ClickShrineButton,
            StepNormal_2_ClickConfirmBuildButton,
            StepNormal_2_ClickFinishNowButton,
            StepNormal_Finish
        };
        GoNextNormal();
    }

    /// <summary>
    /// Replaces this object with a fresh copy at the same place in the hierarchy, named Tutorial.
    /// If the original was active, the clone's Awake runs on instantiation; it sets sInstance and
    /// deactivates the clone, so the activation check is skipped. If the original was inactive,
    /// sInstance is still null, so the clone is activated, and its Awake then deactivates it again
    /// and registers it.
    /// </summary>
    public void ResetNormal()
    {
        sInstance = null;
        var preRoot = Instantiate(this) as TutRoot;
        var t = preRoot.transform;
        var ot = transform;
        t.parent = ot.parent;
        t.localPosition = ot.localPosition;
        t.localRotation = ot.localRotation;
        t.localScale = ot.localScale;
        var preGameObject = preRoot.gameObject;
        preGameObject.name = "Tutorial";
        if (!preGameObject.activeSelf && sInstance == null)
        {
            preGameObject.SetActive(true);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Switches the game to replay, unlocks the SNS manager, hides the replay UI, and places the
    /// camera at fixed values. After a one-second wait it shows the first people-mask line, and the
    /// tap on that line advances.
    /// </summary>
    IEnumerator StepNormal_Init()
    {
        var gm = CocGameManager.instance;
        gm.BuildToReplay();
        
        SnsGameManager.instance.isLock = false;

        gm.ReplayUI.gameObject.SetActive(false);
        var cam = WOECamera.instance;
        cam.camera.orthographicSize = 7.4647f;
        mTsfWOECamera.localPosition = new Vector3(18.10208f, 30.0f, -20.391f);
        cam.SendMessage("ConstrainToBounds");

        yield return new WaitForSeconds(1.0f);
        ShowText(m_VillagerDialog, "TUT_MSG_V2_01");
    }

    /// <summary>
    /// Starts the replay battle and spawns 20 enemies from two parallel tables. Row i of
    /// enemySpawnPosition gives x, y and level, and enemyType[i] gives the unit. This step shows no
    /// text, so only the transition callback's dialog can advance the sequence.
    /// </summary>
    IEnumerator StepNormal_EnemyAttack()
    {
        var replaySceneManager = (WOECamera.instance.activeSceneManager as ReplaySceneManager);
        replaySceneManager.StartBattle();
        m_PeopleMask.SetActive(false);


        int[,] enemySpawnPosition = new int[,]
		{
			{ 80, 52, 5 }, { 80, 56, 5 }, { 80, 60, 5 }, { 80, 64, 5 }, { 80, 68, 5 },
			{ 82, 52, 5 }, { 82, 56, 5 }, { 82, 60, 5 }, { 82, 64, 5 }, { 82, 68, 5 },
			{ 84, 52, 5 }, { 84, 56, 5 }, { 84, 60, 5 }, { 84, 64, 5 }, { 84, 68, 5 },
			{ 86, 52, 3 }, { 86, 56, 3 }, { 86, 60, 3 }, { 86, 64, 3 }, { 86, 68, 3 }
		};

        WOEObjectID[] enemyType = new WOEObjectID[]
		{
			WOEObjectID.AID_Archer, WOEObjectID.AID_Archer, WOEObjectID.AID_Archer, WOEObjectID.AID_Archer, WOEObjectID.AID_Archer,
			WOEObjectID.AID_Archer, WOEObjectID.AID_Archer, WOEObjectID.AID_Archer, WOEObjectID.AID_Archer, WOEObjectID.AID_Archer,
		    WOEObjectID.AID_Cavalry, WOEObjectID.AID_Cavalry, WOEObjectID.AID_Cavalry, WOEObjectID.AID_Cavalry, WOEObjectID.AID_Cavalry,
			WOEObjectID.AID_Jakiro, WOEObjectID.AID_Jakiro, WOEObjectID.AID_Jakiro, WOEObjectID.AID_Jakiro, WOEObjectID.AID_Jakiro,
		};

        var type_obj = typeof(WOEObject);
        // The field names must match WOEObject's private fields exactly, otherwise GetField
        // returns null and SetValue fails.
        var f_chp = type_obj.GetField("mCurHP", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        var f_thp = type_obj.GetField("mTotalHP", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        for (int i = 0; i < enemyType.Length; ++i)
		{			
			var enemy = CreateEnemy(enemyType[i], enemySpawnPosition[i, 0], enemySpawnPosition[i, 1], enemySpawnPosition[i, 2]);
			var ac = enemy.attackComponent;
			// Each enemy deals 20 times its damage and gets 100 times its total HP as both current
			// and total HP; for example, 300 HP becomes 30000.
			ac.damage *= 20;
            var newHP = (CryptoIntVar)(enemy.totalHP * 100);
            f_chp.SetValue(enemy, newHP);
            f_thp.SetValue(enemy, newHP);				
		}
        
        // Waits every frame until the replay's damage ratio reaches 100, then waits five more
        // seconds before the cloud transition.
        while (replaySceneManager.overallDamageRatio < 100)
        {
            yield return null;
        }

        yield return new WaitForSeconds(5.0f);
        var cloud = CloudFadeUI.instance;
        cloud.animEndDelegate = StepNormal_EnemyAttackEndTransition;
        cloud.FadeIn();

        FlurryManager.Instance.LogEvent(FlurryManager.FEvent.CutScenesOne);
    }

    /// <summary>
    /// Runs as the cloud's animEndDelegate. It switches to build mode, adds a temporary Centurion
    /// hero entry with fixed data, and fills the attacking military. The count 62 is the sum 1 + 25
    /// + 15 + 20 + 1. It then starts the battle and shows the people-mask line whose tap advances
    /// to StepNormal_HintClickSoldier.
    /// </summary>
    void StepNormal_EnemyAttackEndTransition()
    {
        var cgm = CocGameManager.instance;
        cgm.ReplayToBuild();
        cgm.battleChooseUI.CloudFadeInEnd();

        var battleUI = CocGameManager.instance.battleUI;
        battleUI.gameObject.SetActive(false);

        var battleSceneManager = WOECamera.instance.activeSceneManager as BattleSceneManager;
        var m = battleSceneManager.military;

        var heroData = new HeroData();
        heroData.hp = 10000;
        heroData.level = 5;
        heroData.friend = true;
        heroData.defencePos = -1;
        heroData.objectID = 601;
        heroData.CheckEquipmentValid();
        PlayerManager.instance.Player.heroDict[WOEObjectID.HID_Centurion] = heroData;

        m.Add(WOEObjectID.HID_Centurion, 1);
        m.Add(WOEObjectID.AID_Cavalry, 25);
        m.Add(WOEObjectID.AID_Archer, 15);
        m.Add(WOEObjectID.AID_Footman, 20);
        m.Add(WOEObjectID.AID_Flamen, 1);
        battleSceneManager.totalArmyCount = 62;

        battleSceneManager.StartBattle();
        
        ShowText(m_VillagerDialog, "TUT_MSG_V2_02");
        CloudFadeUI.instance.FadeOut();
    }

    /// <summary>
    /// Shows the battle UI and waits one frame before looking up the soldier card by path. A tap on
    /// the highlighted card advances.
    /// </summary>
    IEnumerator StepNormal_HintClickSoldier()
    {
        var battleUI = CocGameManager.instance.battleUI;
        battleUI.gameObject.SetActive(true);
        m_PeopleMask.SetActive(true);
        yield return null;
        ShowText(m_WarriorDialog, "TUT_MSG_V2_03",
            "BattleUIRoot/AnchorBCClip/PanelClip/L0-TroopsGrid/SoldierCard(Camp)(Clone)");
    }

    /// <summary>
    /// Shows text without tap handling and waits until a troop is alive, then switches the text. It
    /// keeps waiting until no troops remain or damage reaches 100. It then removes the temporary
    /// hero entry and waits for the build UI to become active. The final line's callback shows the
    /// Build-button highlight instead of advancing, so that later tap is what starts
    /// StepNormal_ClickDefenseButton.
    /// </summary>
    IEnumerator StepNormal_AttackEnemy()
    {
        ShowTextSimple(m_WarriorDialog, "TUT_MSG_V2_04");

        var battleSceneManager = WOECamera.instance.activeSceneManager as BattleSceneManager;
        while (battleSceneManager.aliveArmyCount == 0)
        {
            yield return null;
        }
        ShowTextSimple(m_WarriorDialog, "TUT_MSG_V2_05");
        m_PeopleMask.SetActive(false);
        m_Tap2ContinueTip.SetActive(false);

        while (battleSceneManager.totalArmyCount > 0 && battleSceneManager.overallDamageRatio < 100)
        {
            yield return null;
        }
        mRunningPeopleDialog.HideAll();
        PlayerManager.instance.Player.heroDict.Remove(WOEObjectID.HID_Centurion);
        var buildUIGO = CocGameManager.instance.buildUI.gameObject;

        FlurryManager.Instance.LogEvent(FlurryManager.FEvent.CutScenesTwo);

        while (!buildUIGO.activeSelf)
        {
            yield return null;
        }

        ShowText(m_VillagerDialog, "TUT_MSG_V2_06", StepNormal_BeginBuildArcherTower);
    }

    IEnumerator StepNormal_Test()
    {
        yield return null;
        ShowText(m_VillagerDialog, "TUT_MSG_V2_06", StepNormal_BeginBuildArcherTower);
    }

    void StepNormal_BeginBuildArcherTower()
    {
        ShowText(m_VillagerDialog, "TUT_MSG_V2_07",
            "BuildUI/PanelAdv/AnchorButtomRight/Build");
    }

    /// <summary>
    /// Hides the dialog and raises the people mask for half a second, then lowers it and highlights
    /// the Defenses menu button. A tap on that button advances.
    /// </summary>
    IEnumerator StepNormal_ClickDefenseButton()
    {
        mRunningPeopleDialog.HideAll();
        m_PeopleMask.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
        ApplyOperateMask("ShopUIRoot/PanelAdv/6-GO-1ndMenu/6-Grid-Grid/6D-Btn-Defenses");
    }

    IEnumerator StepNormal_ClickArcherTowerButton()
    {
        m_PeopleMask.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
        ApplyOperateMask("ShopUIRoot/PanelClip/MenuIems/Grid/BID_ArcherTower");
    }

    /// <summary>
    /// Centres the camera on the selected building before highlighting the build confirm button.
    /// </summary>
    IEnumerator StepNormal_ClickConfirmBuildButton()
    {
        m_PeopleMask.SetActive(true);
        var buildSceneManager = WOECamera.instance.buildSceneManager;
        SetCameraPosition(buildSceneManager.Selected.transform.position);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
        ApplyOperateMask("ObjectUI/BuildOrNot(Clone)/Confirm");
    }

    /// <summary>
    /// The finish-now hint appears only if the configured build time adds up to more than zero; for
    /// example, 0 + 0 + 0 + 10 seconds qualifies. Its callback raises the people mask instead of
    /// advancing, and the step then polls until the tower is idle.
    /// </summary>
    IEnumerator StepNormal_ClickFinishNowButton()
    {
        var data = Conf.BaseConf<Conf.BuildingConfManager>.Instance.archerTower;
        int day = (int)data.upgradeData[0].buildTimeDay;
        int house = (int)data.upgradeData[0].buildTimeHour;
        int m = (int)data.upgradeData[0].buildTimeMinute;
        int s = (int)data.upgradeData[0].buildTimeSecond;
        if (day + house + m + s > 0)
        {
            m_PeopleMask.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            m_PeopleMask.SetActive(false);
            ShowText(m_VillagerDialog,
                "TUT_MSG_V2_08",
                "CommonUI/AnchorButtom/BuildingOperate/2-FinishNow", delegate
                {
                    m_PeopleMask.SetActive(true);
                });
            var buildSceneManager = WOECamera.instance.buildSceneManager;
            var tower = buildSceneManager.Selected.GetComponent<WOEBuilding>();
            while (tower.State != WOEStateID.STATE_Idle)
            {
                yield return null;
            }
        }
        // The empty callback absorbs the next tap so that it cannot advance the sequence while the
        // barracks is being selected.
        mTapCallback = delegate
        {
        };
        m_PeopleMask.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        var buildSceneManager2 = WOECamera.instance.buildSceneManager;
        var buildings = buildSceneManager2.GetBuildingList();
        // Only the first barracks found is centred and pressed. The Train highlight that follows
        // advances through its callback.
        foreach(WOEBuilding b in buildings)
        {
			if( b.objectID == WOEObjectID.BID_Barracks)
			{
				SetCameraPosition(b.transform.position);

				buildSceneManager2.OnPress(b.gameObject, Vector3.zero);
				break;
			}
        }
        
        yield return new WaitForSeconds(1);
        ShowText(m_VillagerDialog, "TUT_MSG_V2_09",
            "CommonUI/AnchorButtom/BuildingOperate/8-Train",
            () => GoNextNormal());
    }

    /// <summary>
    /// Chooses UI paths from the IntegratedTraining setting. The soldier card is highlighted, but
    /// its sender is destroyed at once, so taps train units and the arrow and tip stay visible.
    /// </summary>
    IEnumerator StepNormal_TrainFootman()
    {
        mTapCallback = () => { };
        if (mRunningPeopleDialog != null)
            mRunningPeopleDialog.HideAll();
        m_PeopleMask.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
            string tempPath = "TrainingUIRoot/PanelDisabled/CardView/12-GO-SoldierCardGrid/SoldierCard(Train)(Clone)";
            int isIntegratedBuild = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
            if (isIntegratedBuild > 0)
            {
                tempPath = "UIIntegratedCreator/TabTrain/PanelDisabled/CardView/12-GO-SoldierCardGrid/SoldierCard(Train)(Clone)";
            }


        ApplyOperateMask(tempPath);
        if (mTapCallbackObject != null)
            Destroy(mTapCallbackObject);
        m_Tap2ContinueTip.SetActive(true);

        var player = PlayerManager.instance.Player;
        // The loop runs until 150 food has been spent. For example, with 1000 food the baseline is
        // 850: the label shows 15 at first, 7 at 920 food, and the loop stops at 850 food or less.
        var beginFood = player.GetFood() - 150;
        while (true)
        {
            var food = player.GetFood();
            if (food <= beginFood)
                break;
            
            var armyCount = (food - beginFood) / 10;
            m_TipLabel.text = string.Format(Conf.LangMappingKeys.TUT_MSG_TIP_01, armyCount);
            yield return null;
        }
            if (isIntegratedBuild <= 0)
            {
                CocGameManager.instance.realTrainUI.StopContinuesTap();
            }
        m_ArrowGameObject.SetActive(false);
        m_Tap2ContinueTip.SetActive(false);
        m_TipLabel.text = Conf.LangMappingKeys.GetString(mDefaultTipLocalizationId);

        tempPath = "TrainingUIRoot/PanelDisabled/btnGrid/10-Btn-FinishNow";

        if (isIntegratedBuild > 0)
        {
            tempPath = "UIIntegratedCreator/TabTrain/PanelDisabled/btnGrid/10-Btn-FinishNow";
        }
        // The finish-now callback only raises the people mask. The step itself waits until the
        // barracks train list is empty.
        ShowText(m_VillagerDialog, "TUT_MSG_V2_10",
            tempPath, delegate
        {
            m_PeopleMask.SetActive(true);
        });

        var buildSceneManager = WOECamera.instance.buildSceneManager;
        var barracks = buildSceneManager.Selected.GetComponent<Barracks>();
        var barracksData = barracks.BuildingData as BarracksData;
        var trainList = barracksData.trainList;

        while (trainList.Count > 0)
        {
            yield return null;
        }

        mRunningPeopleDialog.HideAll();
        m_ArrowGameObject.SetActive(false);
            if (isIntegratedBuild > 0)
            {
                CocUI.UIIntegratedCreator.Close();
            }
            else
            {
                CocGameManager.instance.realTrainUI.OnCloseClick();
            }

        yield return new WaitForSeconds(1);

        // Called directly instead of through GoNextNormal. The tap on its Build highlight advances
        // to StepNormal_1_ClickResourcesButton.
        StepNormal_1_BeginBuildHut();
    }

    void StepNormal_1_BeginBuildHut()
    {
        ShowText(m_VillagerDialog, "TUT_MSG_V2_10_2",
            "BuildUI/PanelAdv/AnchorButtomRight/Build");
    }

    IEnumerator StepNormal_1_ClickResourcesButton()
    {
        mRunningPeopleDialog.HideAll();
        m_PeopleMask.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
        ApplyOperateMask("ShopUIRoot/PanelAdv/6-GO-1ndMenu/6-Grid-Grid/6C-Btn-Resources");
    }

    IEnumerator StepNormal_1_ClickHutButton()
    {
        m_PeopleMask.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
        ApplyOperateMask("ShopUIRoot/PanelClip/MenuIems/Grid/BID_Hut");
    }

    IEnumerator StepNormal_1_ClickConfirmBuildButton()
    {
        m_PeopleMask.SetActive(true);
        var buildSceneManager = WOECamera.instance.buildSceneManager;
        SetCameraPosition(buildSceneManager.Selected.transform.position);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
        ApplyOperateMask("ObjectUI/BuildOrNot(Clone)/Confirm");
    }

    /// <summary>
    /// Reached by the tap on the hut's confirm button. A tap on the Build highlight advances to the
    /// army menu step.
    /// </summary>
    IEnumerator StepNormal_BeginBuildShrine()
    {
        yield return null;
        ShowText(m_VillagerDialog, "TUT_MSG_V2_12",
            "BuildUI/PanelAdv/AnchorButtomRight/Build");
    }

    IEnumerator StepNormal_2_ClickArmyButton()
    {
        mRunningPeopleDialog.HideAll();
        m_PeopleMask.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
        ApplyOperateMask("ShopUIRoot/PanelAdv/6-GO-1ndMenu/6-Grid-Grid/6B-Btn-Army");
    }

    IEnumerator StepNormal_2_ClickShrineButton()
    {
        m_PeopleMask.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
        ApplyOperateMask("ShopUIRoot/PanelClip/MenuIems/Grid/BID_Shrine");
    }

    IEnumerator StepNormal_2_ClickConfirmBuildButton()
    {
        m_PeopleMask.SetActive(true);
        var buildSceneManager = WOECamera.instance.buildSceneManager;
        SetCameraPosition(buildSceneManager.Selected.transform.position);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
        ApplyOperateMask("ObjectUI/BuildOrNot(Clone)/Confirm");
    }

    /// <summary>
    /// Same build-time check and idle wait as the archer tower, but for the shrine. Afterwards the
    /// step advances the sequence itself.
    /// </summary>
    IEnumerator StepNormal_2_ClickFinishNowButton()
    {
        var data = Conf.BaseConf<Conf.BuildingConfManager>.Instance.shrine;
        int day = (int)data.upgradeData[0].buildTimeDay;
        int house = (int)data.upgradeData[0].buildTimeHour;
        int m = (int)data.upgradeData[0].buildTimeMinute;
        int s = (int)data.upgradeData[0].buildTimeSecond;
        if (day + house + m + s > 0)
        {
            m_PeopleMask.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            m_PeopleMask.SetActive(false);
            ShowText(m_VillagerDialog,
                "TUT_MSG_V2_08",
                "CommonUI/AnchorButtom/BuildingOperate/2-FinishNow", delegate
                {
                    m_PeopleMask.SetActive(true);
                });
            var buildSceneManager = WOECamera.instance.buildSceneManager;
            var tower = buildSceneManager.Selected.GetComponent<WOEBuilding>();
            while (tower.State != WOEStateID.STATE_Idle)
            {
                yield return null;
            }
        }
        GoNextNormal();
    }

    /// <summary>
    /// Clears the selection and shows the closing people-mask line. Its tap moves GoNextNormal past
    /// the end, which finishes the tutorial.
    /// </summary>
    IEnumerator StepNormal_Finish()
    {
        yield return null;
        CocGameManager.instance.commomUI.OnUnSelect();
        ShowText(m_VillagerDialog, "TUT_MSG_V2_11");
        FlurryManager.Instance.LogEvent(FlurryManager.FEvent.TutorialFinished);
    }

    #endregion

    #region UnlockWorldBattleEnd

    /// <summary>
    /// Two steps: the Mode button, then the world war choice. The tap on the second step ends the
    /// sequence.
    /// </summary>
    public void StartUnlockWorldBattleEnd()
    {
        mTsfWOECamera = WOECamera.instance.transform;
        gameObject.SetActive(true);
        mStepIndex = 0;
        mStepFuncs = new System.Func<IEnumerator>[]
        {
            StepNormal_UnlockWorldBattle,
            StepNormal_ClickWorldBattle,
        };
        GoNextNormal();
    }

    IEnumerator StepNormal_UnlockWorldBattle()
    {
        yield return null;
        ShowText(m_VillagerDialog, "TUT_MSG_V2_UnlockWorldBattle",
                "BuildUI/PanelAdv/AnchorButtomRight/Mode");
    }

    IEnumerator StepNormal_ClickWorldBattle()
    {
        mRunningPeopleDialog.HideAll();
        m_PeopleMask.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
        ApplyOperateMask("BattleChooseUI/PanelChoiceMode/2-WorldWar");
    }
    #endregion

    #region UnlockArcEnd

    /// <summary>
    /// Three steps: the Build button, the Decorations menu, then the arch item. The tap on the last
    /// one ends the sequence.
    /// </summary>
    public void StartUnlockArcEnd()
    {
        mTsfWOECamera = WOECamera.instance.transform;
        gameObject.SetActive(true);
        mStepIndex = 0;
        mStepFuncs = new System.Func<IEnumerator>[]
        {
            StepNormal_UnlockArch,
            StepNormal_ClickDecorations,
            StepNormal_ClickArch,
        };
        GoNextNormal();
    }

    IEnumerator StepNormal_UnlockArch()
    {
        yield return null;
        ShowText(m_VillagerDialog, "TUT_MSG_V2_UnlockArch",
                "BuildUI/PanelAdv/AnchorButtomRight/Build");
    }

    IEnumerator StepNormal_ClickDecorations()
    {
        mRunningPeopleDialog.HideAll();
        m_PeopleMask.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
        ApplyOperateMask("ShopUIRoot/PanelAdv/6-GO-1ndMenu/6-Grid-Grid/6F-Btn-Decorations");
    }

    IEnumerator StepNormal_ClickArch()
    {
        m_PeopleMask.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_PeopleMask.SetActive(false);
        ApplyOperateMask("ShopUIRoot/PanelClip/MenuIems/Grid/BID_Arch");
    }

    #endregion

}
