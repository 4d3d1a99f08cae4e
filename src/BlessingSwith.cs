/// <summary>
/// Holds the blessing on/off switch and the comma-separated qualities that CanToBag accepts.
/// </summary>
public class BlessingSwith
{
    //-1：关闭 1：开启
    public int blessing_isopen=-1;
}

public class BlessToBag
{
    public string bless_auto_to_bag_quality = string.Empty;
}
