/*
 * Describes an army as data: named troops hold teams, and each team has a flag listing soldier
 * types with counts and extra effects, plus a move mode, an attack priority and a hero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Object = UnityEngine.Object;

using Legion;
using Legion.Battle;

namespace Legion.Data
{
	public class SoliderType
	{
		public WOEObjectID mType;
		public int mCount;
	}

	/// <summary>
	/// Each stat has a flat integer modifier and a float percentage modifier, and all of them start
	/// at zero.
	/// </summary>
	public class TeamEffect
	{
		public int mAttackValueModifier = 0;
		public float mAttackValueModifierPercent = 0;
		public int mAttackRangeModifier = 0;
		public float mAttackRangeModifierPercent = 0;
		public int mAttackIntervalModifier = 0;
		public float mAttackIntervalModifierPercent = 0;
		public int mAreaAttackRangeModifier = 0;
		public float mAreaAttackRangeModifierPercent = 0;
		public int mHitPointsModifier = 0;
		public float mHitPointsModifierPercent = 0;
		public int mArmorValueModifier = 0;
		public float mArmorValueModifierPercent = 0;
		public int mMovementSpeedModifier = 0;
		public float mMovementSpeedModifierPercent = 0;
	}

	public class TeamFlag
	{
		public List<SoliderType> mSoliders;
		public TeamEffect mAdditionalEffects;
	}

	public class Team
	{
		public TeamFlag mTeamFlag;
		public MoveMode mMoveMode;
		public AttackPriority mAttackPriority;
		public WOEObjectID mHero;
	}

	public class Troops
	{
		public List<Team> mTeams;
		public string mName;
	}
}
