/*
 * Lazily loads and caches a settings asset through GameDataLoader by RES_NAME. It holds
 * lostHpPercent, which defaults to 10.
 */
using UnityEngine;
public class HeroRecoverRangeAssets:ScriptableObject{
	public const string RES_NAME = "HeroRecoverRangeAssets";
	private static HeroRecoverRangeAssets _instance = null;
	public static HeroRecoverRangeAssets Instance {
		get {
			if (null == _instance){
				_instance = GameDataLoader.Load<HeroRecoverRangeAssets>(RES_NAME);
			}
			return _instance;
		}
	}

    public float lostHpPercent=10.0f;
}
