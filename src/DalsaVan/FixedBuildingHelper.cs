/*
 * A draggable window takes pasted lines of level and uid pairs and, when Fixed is pressed, sets
 * the level of each matching building in the scene manager's list and sets its Dirty flag. Lines
 * split on newlines and fields on tabs or spaces. Close destroys this component.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace  DalsaVan
{
	public class FixedBuildingHelper : MonoBehaviour
	{
		private string mTxts = string.Empty;
		private Rect winRect = new Rect(100, 100, 300, 600);
		private Vector2 mScrollBar = Vector2.zero;
		
		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		void OnGUI()
		{
			// The height is reset every frame to the screen height minus 100, so an 800-pixel
			// screen gives a 700-pixel window.
			winRect.height = Screen.height - 100;
			winRect = GUI.Window(0, winRect, DoMyWindow, "FixedBuildings");
		}
		
		private void DoMyWindow(int winId)
		{
			GUILayout.Label("for example {level, uid}: 16 250");
			mScrollBar = GUILayout.BeginScrollView(mScrollBar);
			
			mTxts = GUILayout.TextArea(mTxts, GUILayout.Width(150));
			if(GUILayout.Button("Fixed"))
			{
				var ss = mTxts.Split(new char[]{'\n'}, StringSplitOptions.RemoveEmptyEntries);
				var seps = new char[]{'\t', ' '};
				var lstBuildings = WOECamera.instance.buildSceneManager.GetBuildingList();
				foreach(var s in ss)
				{
					var one = s.Split(seps, StringSplitOptions.RemoveEmptyEntries);
					if(one.Length > 1)
					{
						int nLevel, uid;
						// Fields past the second are ignored, and a line is skipped if either
						// field is not an integer. For example, "16 250" sets the building with
						// uid 250 to level 16.
						if(!int.TryParse(one[0], out nLevel) || !int.TryParse(one[1], out uid))
							continue;
						var building = GetBuildingById(lstBuildings, uid);
						if(null != building)
						{
							building.BuildingData.level = nLevel;
							building.Dirty = true;
						}
					}
				}
			}
			
			if(GUILayout.Button("Close"))
			{
				UnityEngine.Object.Destroy(this);
			}
			GUILayout.EndScrollView();
			
			GUI.DragWindow();
		}
		
		/// <summary>
		/// A linear scan returns the first building whose uID matches, or null if none does.
		/// </summary>
		private WOEBuilding GetBuildingById(List<WOEBuilding> all, int uid)
		{
			foreach(var b in all)
			{
				if(uid == b.uID)
				{
					return b;
				}
			}
			return null;
		}
	}
}
