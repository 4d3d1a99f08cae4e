/*
 * Fires the wall beacon effect again and again, with its settings read from game config. Nothing
 * happens during the first two seconds. After that, each frame loads the config once, makes sure
 * the active scene manager has a BalefireOfWallManager, and calls RunBalefires once per configured
 * interval.
 */
using UnityEngine;
using Conf;
using CocUI;

namespace DalsaVan
{
	public class BaleFireSimulator : ASimulator
	{
		#region for wall
		public class BaleFireOfWallConf
		{
			public int hasBaleFire = -1;
			public int required_lv = 1;
			public int balefire_duration = 30;
			public int balefire_last_scale = 300;
			public int balefire_interval = 3000;
		}
		#endregion

		#region for baleFire
		private BaleFireOfWallConf mCnf;
		private const float CheckTime = 2;
		private float mElapseTime = 0;
		private int mRequiredLv = 1;
		private float mDuration = 0.3f; //0.3 ~ 30%
		private float mLastScale = 3.0f;
		private float mBalefireInterval = 30;

		private BalefireOfWallManager sBalefireMgr = null;

		private float mLastBalefireTime = 0;
		#endregion

		#region Implementation of ASimulator
		public override void Update()
		{
			mElapseTime += Time.deltaTime;
			// mElapseTime is never reset, so this gate only delays the first two seconds; after
			// that every frame goes on.
			if (mElapseTime < CheckTime)
				return;

			if(null == WOECamera.instance)
				return;
			SetConf();

			// When the config turns the simulator off, SimulatorManager skips it and later removes
			// it from its list.
			if (!Active)
				return;
			if(null == sBalefireMgr)
			{
				sBalefireMgr = WOECamera.instance.activeSceneManager.GetComponent<BalefireOfWallManager>();
				if(null == sBalefireMgr)
				{
					sBalefireMgr = WOECamera.instance.activeSceneManager.gameObject.AddComponent<BalefireOfWallManager>();
				}
			}
			float curTime = Time.realtimeSinceStartup;
			// Uses real time, which does not follow Time.timeScale. With mLastBalefireTime
			// starting at 0, the first run happens once real time passes the interval.
			if(curTime - mLastBalefireTime > mBalefireInterval)
			{
				mLastBalefireTime = curTime;
				sBalefireMgr.RunBalefires(mRequiredLv,mDuration,mLastScale);
			}
		}
		#endregion

		#region inner method
		private void SetConf()
		{
			// Config is read only once, because mCnf stays set after the first load.
			if (null != mCnf) return;
			mCnf = BaseConf<GameSettingsConfManager>.Instance.GetConfig<BaleFireOfWallConf>();
			float fp = 0;
			mRequiredLv = mCnf.required_lv;
			fp = mCnf.balefire_duration;
			// Config values are in hundredths: duration 30 becomes 0.3, last_scale 300 becomes
			// 3.0, and interval 3000 becomes 30 seconds.
			mDuration = fp / 100f;
			fp = mCnf.balefire_last_scale;
			mLastScale = fp / 100f;
			fp = mCnf.balefire_interval;
			mBalefireInterval = fp / 100f;
			if (mCnf.hasBaleFire < 0)
			{
				Active = false;
			}
		}
		#endregion
	}
}
