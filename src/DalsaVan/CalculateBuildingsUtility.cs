/*
 * A MonoBehaviour holding a static instance, a GUI rectangle, a target building ID, overlapping
 * buildings with an index, a scroll position, a list toggle, and build-count settings.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DalsaVan
{
	public class CalculateBuildingsUtility : MonoBehaviour
	{
		/// <summary>
		/// Level and count for one building ID; ToString gives, for example, "bid=BID_Wall, level =
		/// 2, number = 5".
		/// </summary>
		private class BuildCountConf
		{
			public WOEObjectID bid = WOEObjectID.BID_Wall;
			public int level;
			public int number;

			public override string ToString()
			{
				return "bid=" + bid.ToString() + ", level = " + level + ", number = " + number;
			}
		}

		public const string cMaskName = "GUIMask";

		private static CalculateBuildingsUtility sInstance = null;
		private Rect uiRect = Rect.MinMaxRect(0.0f, 80.0f, 300, 300);
		private WOEObjectID tgtId = WOEObjectID.BID_Wall;

		private int mOverlapIdx = 0;
		private List<WOEBuilding> mOverlapBuildings = null;
		private Vector2 mScrollBar = Vector2.zero;
		private bool mShowList = false;
		private List<BuildCountConf> mBldCfgs = null;
	}
}
