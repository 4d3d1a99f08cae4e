/// <summary>
/// Thirteen kinds of object UI, with HealthBar as the zero default.
/// </summary>
public enum ObjectUIType
{
    HealthBar,
    UpgradeBar,
    TrainingBar,
    BriefInfo,
    BuildOrNot,
    TargetArrow,
    ResearchBar,
    CollectResource,
	OperateHint,
	EmpireBadge,
    ResourceCount,
    CallBar,
    HeroName,
}
