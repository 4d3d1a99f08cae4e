/// <summary>
/// A Defence tower that shows a ground marker for its forbidden range, sized from the attack
/// component. The marker is hidden on Init and Reset, shown after Build, and animated in or out on
/// selection. Completing an upgrade reports achievement progress.
/// </summary>
public class CannonTower : Defence 
{
    protected UnityEngine.Transform forbidRanageBG;

    public CannonTower()
    {
        
    }
    protected override void Awake()
    {
        base.Awake();
        // If this child is missing, every later marker step is skipped.
        forbidRanageBG = transform.FindChild("ForbidRangeRoot");
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();
        // Doubling forbidRange sets both ground axes, so 3 gives a 6 by 6 marker with Y kept at 1.
        if (forbidRanageBG!=null)
            forbidRanageBG.localScale =new UnityEngine.Vector3(2 * mAttackComponent.forbidRange,1,2 * mAttackComponent.forbidRange);
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        if (forbidRanageBG!=null)
        forbidRanageBG.gameObject.SetActive(false);
    }

    public override void Reset()
    {
        base.Reset();
        if (forbidRanageBG!=null)
        forbidRanageBG.gameObject.SetActive(false);
               
    }
    public override void Build(MapPos leftTopPos)
    {
        base.Build(leftTopPos);
        if (forbidRanageBG != null)
            forbidRanageBG.gameObject.SetActive(true);
    }

    public override void Select()
    {
        base.Select();
        if (forbidRanageBG != null)
        {
            forbidRanageBG.gameObject.SetActive(true);
            // The first child must carry an Animation with this clip.
            forbidRanageBG.GetChild(0).GetComponent<UnityEngine.Animation>().Play("AttackRangeAppear");
        }
    }

    public override void UnSelect()
    {
        base.UnSelect();
        if (forbidRanageBG != null)
        {
            // The marker stays active so the disappear clip can play.
            forbidRanageBG.gameObject.SetActive(true);
            forbidRanageBG.GetChild(0).GetComponent<UnityEngine.Animation>().Play("AttackRangeDisappear");
        }
    }

    protected override void CompleteUpgrade()
    {
        base.CompleteUpgrade();
        // Adds 1 to each of the two listed achievements, tagged with this tower's objectID.
        PlayerManager.instance.UpdateRecAchievements(new int[2] { 34, 56 }, new int[2] { 1, 1}, this.objectID);
    }

}
