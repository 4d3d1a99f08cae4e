/*
 * Battle-time grouping of soldiers: each team holds its live objects, its data-side team
 * definition, a center point and a search range, and troops gather teams with a strength value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Object = UnityEngine.Object;

using Legion;
using Legion.Data;

namespace Legion.Battle
{
	public class Team
	{
		public List<WOEObject> mSoliders;
		public Legion.Data.Team mTarget;

		public Vector2 mCenter;
		public float mSearchRange;
	}

	public class Troops
	{
		public List<Team> mTeams;
		public int mStrength;
	}
}
