/*
 * Runs a defence statue that stays hidden outside build scenes until it is first told to attack,
 * then plays a reveal sequence before it attacks. StateAttack on a hidden statue calls ClearCover,
 * which plays the door animation once and starts a smoke fade. When the door finishes, AnimStep1
 * shows the statue and plays the stone animation; when that finishes, AnimStep2 calls StateAttack
 * again, which now reaches the base attack. FixedUpdate drives the smoke alpha from clrCurVe until
 * the curve's last key.
 */
using UnityEngine;

public class JupiterStatue : Defence {

    /// <summary>
    /// True when buildingRoot is active; setting it shows or hides the root, the background and the
    /// effect child together.
    /// </summary>
    public bool stealth
    {
        get
        {
            return buildingRoot.gameObject.activeSelf;
        }
        set
        {
            buildingRoot.gameObject.SetActive(value);
            buildingBG.gameObject.SetActive(value);
            cfxm.gameObject.SetActive(value);
        }
    }
    
    public Animation showAnim;
    public AnimationClip clipMoveShow;
    public Material  SmokeMaterial;
    public AnimationCurve clrCurVe;

    /// <summary>
    /// Seconds into the smoke fade, used as the input to clrCurVe.
    /// </summary>
    private float clrTime = 0;
    /// <summary>
    /// Copy of SmokeMaterial that is given to the smoke renderer.
    /// </summary>
    private Material smokeMatInstance;
    
    Transform buildingDestroy,cfxm;
    tk2dSprite smoke;
    tk2dSpriteAnimator doorAnim,stoneAnim;
    bool showSmoke = false;
    
    protected override void Awake()
    {
        base.Awake();
        // Children are looked up by name under this transform.
        buildingDestroy = transform.FindChild("BuildingDestory");
        cfxm = transform.FindChild("CFXM_ElectricityBall_Alt");
        smoke = transform.FindChild("smoke").GetComponent<tk2dSprite>();
        doorAnim = transform.FindChild("doorAnim").GetComponent<tk2dSpriteAnimator>();
        stoneAnim = transform.FindChild("stoneAnim").GetComponent<tk2dSpriteAnimator>();
        showSmoke = false;
    }
    protected override void Start()
    {
        base.Start();
        
        bool isBuildScene = false;
        SceneManager manager = WOECamera.instance.activeSceneManager;
        // Build and custom-map scenes show the statue normally. Any other scene hides it unless it
        // is upgrading, and in those scenes its colliders are always disabled and its animation is
        // marked hidden.
        if (manager is BuildSceneManager || manager is CustomMapSceneManager)
        {
            isBuildScene = true;
        }

        if (!isBuildScene)
        {
            if (State != WOEStateID.STATE_Upgrade)
            {
                stealth = false;
                IsHide = true;
            }
            buildingBG.GetComponent<Collider>().enabled = false;

            if(buildingCollider != null)
                buildingCollider.GetComponent<Collider>().enabled = false;
            
            (mAnim as JupiterAnim).isHide = true;
        }

        // The door and stone animators stay off until the reveal.
        doorAnim.gameObject.SetActive(false);
        stoneAnim.gameObject.SetActive(false);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (showSmoke)
        {
            // The alpha is written to the shared SmokeMaterial and then copied into the per-statue
            // instance that the smoke renderer uses.
            Color color = SmokeMaterial.color;
            clrTime += Time.deltaTime;
            color.a = clrCurVe.Evaluate(clrTime);
            SmokeMaterial.color = color;
            if (smokeMatInstance == null)
                smokeMatInstance = new Material(SmokeMaterial);
            smokeMatInstance.CopyPropertiesFromMaterial(SmokeMaterial);
            smoke.GetComponent<Renderer>().material = smokeMatInstance;

            // The fade ends once clrTime reaches the curve's last key time, and the smoke is
            // hidden.
            if (clrTime >= clrCurVe.keys[clrCurVe.keys.Length - 1].time)
            {
                smoke.gameObject.SetActive(false);
                showSmoke = false;
            }
        }
    }

    protected override void CompleteUpgrade()
    {
        base.CompleteUpgrade();
        // Reports achievement progress for this objectID once the upgrade completes.
        PlayerManager.instance.UpdateRecAchievements(new int[] { 73 }, new int[] { 1 }, objectID);
    }
    public override void StateAttack()
    {
        //隐藏防守用
        if (IsHide)
        {
            // A hidden statue starts the reveal instead of attacking, and AnimStep2 calls back
            // here once the reveal ends.
            ClearCover();
        }
        else
        {
            base.StateAttack();
        }
    }

    void AnimStep1(tk2dSpriteAnimator SA, tk2dSpriteAnimationClip SC)
    {
        stealth = true;
        IsHide = false;
        (mAnim as JupiterAnim).isHide = false;
        (mAnim as JupiterAnim).SetIdle();
        doorAnim.gameObject.SetActive(false);
        
        // showAnim plays the show clip only when there is no mBuildAnim.
        if (null != mBuildAnim)
        {
        }
        else if (null != showAnim)
            showAnim.Play(clipMoveShow.name);
        
        stoneAnim.gameObject.SetActive(true);
        stoneAnim.AnimationCompleted = AnimStep2;
        stoneAnim.Play();
        // Set on the clip now running so that it plays once.
        stoneAnim.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
    }
    
    void AnimStep2(tk2dSpriteAnimator SA, tk2dSpriteAnimationClip SC)
    {
        stoneAnim.gameObject.SetActive(false);
        // IsHide is false by now, so this call reaches the base attack.
        StateAttack();
    }

    public void ClearCover()
    {
        doorAnim.gameObject.SetActive(true);
        doorAnim.AnimationCompleted = AnimStep1;
        doorAnim.Play();
        doorAnim.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;

        showSmoke = true;
        smoke.gameObject.SetActive(true);
    }
}
