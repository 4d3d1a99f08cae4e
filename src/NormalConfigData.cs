/*
 * Lazily loads this config asset once by its resource name, caches it in a static field, and holds
 * a few numeric limits.
 */
using UnityEngine;

public class NormalConfigData : ScriptableObject
{
	public const string RES_NAME = "NormalConfigData";
	
	
	private static NormalConfigData _instance = null;
	public static NormalConfigData Instance
	{
		get {
			if (null == _instance)
			{
				_instance = GameDataLoader.Load<NormalConfigData>(RES_NAME);
			}
			return _instance;
		}
	}
	
	[SgJson.ServerName("union_max_level")]
	public int unionMaxLevel;
	public int ChatTownLvLimit=5;
    public int VipShipLimitVipLv=11;
}
