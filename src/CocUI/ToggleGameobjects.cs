/*
 * Keeps a list of display objects and shows one at a time. The last instance to wake is kept in a
 * static slot, which is cleared when that instance is destroyed.
 */
using System.Collections.Generic;

using UnityEngine;

namespace CocUI
{
	public class ToggleGameobjects : MonoBehaviour
	{
		public static ToggleGameobjects sInstance = null;

		private void Awake()
		{
			sInstance = this;
		}

		void OnDestroy ()
		{
			if ( sInstance == this )
			{
				sInstance = null;
			}
		}
	
		public void AddDisplay( GameObject go )
		{
			// The list is created on the first add, and AddDisplay ignores duplicates.
			if ( displays == null )
			{
				displays = new List<GameObject>();
			}

			if ( !displays.Contains( go ) )
			{
				displays.Add( go );
			}
		}
	
		public void SetDisplay( GameObject go )
		{
			// The given object is shown even if it was never added. SetDisplay needs AddDisplay to
			// have run first, because the list is created there.
			go.SetActive( true );
			for ( int i = 0; i < displays.Count; ++i )
			{
				if ( go != displays[ i ] )
				{
					displays[ i ].SetActive( false );
				}
			}
		}

		private List<GameObject> displays;
	}
}
