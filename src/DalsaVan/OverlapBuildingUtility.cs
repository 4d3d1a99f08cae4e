/*
 * Holds state for picking among overlapping buildings: a static instance slot, a mask name, a
 * selected index into a building list, and a screen rect.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DalsaVan
{
	public class OverlapBuildingUtility : MonoBehaviour {
		private static OverlapBuildingUtility sInstance = null;
		public const string cMaskName = "GUIMask";
		private int mOverlapIdx = 0; //当前选中的建筑
		private List<WOEBuilding> mOverlapBuildings = null; //建筑列表

		/// <summary>
		/// MinMaxRect takes corner values, so this rect is x 0, y 80, width 300 and height 220.
		/// </summary>
		private Rect uiRect = Rect.MinMaxRect( 0, 80, 300, 300 );
	}
}
