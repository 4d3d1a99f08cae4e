/// <summary>
/// SE要求的数据已经全部拿到
/// </summary>
public enum SEIndex
{
	ObtainGift = 104,    //领取周末礼包
}
