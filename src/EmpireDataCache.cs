/*
 * Keeps a process-wide cache of guild information keyed by guild id, merged from three kinds of
 * server data: rank entries, join entries, and info plus detail pairs. Each merge sets a flag bit
 * recording which kind has filled the entry. Readers copy the data back into the caller's object
 * only when the bits they need are set. SearchData does a case-insensitive name search over the
 * cache, and RemoveGuildDetailData clears the detail bit so that GetDetail fails until fresh
 * detail arrives.
 */
using System;
using System.Collections.Generic;

public class EmpireDataCache
{
	/// <summary>
	/// The bits combine; an entry filled by rank and detail data holds 1 | 4 = 5.
	/// </summary>
	[Flags]
	private enum FlagDataFilled
	{
		Rank = (1 << 0),
		Join = (1 << 1),
		Detail = (1 << 2),
	}

	private class Data
	{
		public int mRank;
		public int mOldRank;
		public string mGuildID;
		public string mGuildName;
		public string mLowerName;
		public int mReputationPoint;
		public int mLevel;
		public int mMemberCount;
		public int mMaxCount;
		public int mPraetorCount;
		public int mElderCount;
		public int mGoddessCount;
		public int mStars;
		public int mLevelUpStars;
		public int mBannerId;
		public int mRequirementId;
		public string mDescription;
		public List<GuildMemberDetailData> mMemberDetail = new List<GuildMemberDetailData>();
		public FlagDataFilled mFillFlag;
	}

	private static Dictionary<string, Data> sCache = new Dictionary<string, Data>();

	/// <summary>
	/// Creates an empty entry on a miss so the CacheData methods always have a target. The read
	/// paths use TryGetValue so they never add entries.
	/// </summary>
	private static Data GetData(string id)
	{
		Data data;
		if (!sCache.TryGetValue(id, out data))
		{
			data = new Data();
			data.mGuildID = id;
			sCache.Add(id, data);
		}

		return data;
	}

	public static void CacheData(GuildRankData data)
	{
		// Rank entries with a null or empty id are not cached.
		if (string.IsNullOrEmpty(data.GuildID))
		{
			return;
		}

		Data info = GetData(data.GuildID);
		info.mFillFlag |= FlagDataFilled.Rank;
		info.mRank = data.Rank;
		info.mOldRank = data.OldRank;
		info.mGuildName = data.GuildName;
		info.mReputationPoint = data.ReputationPoint;
		info.mLevel = data.Level;
		info.mMemberCount = data.MemberCount;
		info.mMaxCount = data.MaxCount;
		info.mBannerId = data.BannerId;
		// The lowercased name is rebuilt on every merge, because SearchData matches against it.
		info.mLowerName = info.mGuildName.ToLower();
	}

	public static void CacheData(GuildJoinData data)
	{
		Data info = GetData(data.GuildID);
		info.mFillFlag |= FlagDataFilled.Join;
		info.mRequirementId = data.RequirementId;
		info.mGuildName = data.GuildName;
		info.mReputationPoint = data.ReputationPoint;
		info.mLevel = data.Level;
		info.mMemberCount = data.MemberCount;
		info.mMaxCount = data.MaxCount;
		info.mBannerId = data.BannerId;
		info.mLowerName = info.mGuildName.ToLower();
	}

	public static void CacheData(GuildInfoData info, GuildDetailData data)
	{
		Data d = GetData(info.GuildID);
		d.mFillFlag |= FlagDataFilled.Detail;
		d.mDescription = data.Description;
		d.mRequirementId = data.RequirementId;
		d.mGuildName = info.GuildName;
		d.mReputationPoint = data.ReputationPoint;
		d.mPraetorCount = data.PraetorCount;
		d.mElderCount = data.ElderCount;
		d.mGoddessCount = data.GoddessCount;
		// The member count comes from the length of the detail list, not from a count field.
		d.mMemberCount = data.guildMemberDetail.Count;
		d.mMaxCount = data.MaxCount;
		d.mBannerId = info.BannerId;
		d.mLowerName = d.mGuildName.ToLower();

		d.mLevel = data.Level;
		d.mStars = data.Stars;
		d.mLevelUpStars = data.LevelUpStars;

		// The cached list is refilled with the elements of the caller's list, so later changes to
		// the caller's list itself do not reach the cache.
		if (d.mMemberDetail == null)
		{
			d.mMemberDetail = new List<GuildMemberDetailData>(data.guildMemberDetail);
		}
		else
		{
			d.mMemberDetail.Clear();
			d.mMemberDetail.AddRange(data.guildMemberDetail);
		}

	}

	private static bool FillData(Data d, GuildRankData data)
	{
		if ((d.mFillFlag & FlagDataFilled.Rank) == FlagDataFilled.Rank)
		{
			data.Rank = d.mRank;
			data.OldRank = d.mOldRank;
			data.GuildID = d.mGuildID;
			data.GuildName = d.mGuildName;
			data.ReputationPoint = d.mReputationPoint;
			data.Level = d.mLevel;
			data.MemberCount = d.mMemberCount;
			data.MaxCount = d.mMaxCount;
			data.BannerId = d.mBannerId;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Any of the three bits is enough, since each merge writes these fields. RequirementId is
	/// written only by join and detail merges, so for a rank-only entry it stays 0.
	/// </summary>
	private static bool FillData(Data d, GuildJoinData data)
	{
		if ((d.mFillFlag & FlagDataFilled.Join) == FlagDataFilled.Join
		    || (d.mFillFlag & (FlagDataFilled.Rank | FlagDataFilled.Detail)) != 0)
		{
			data.RequirementId = d.mRequirementId;
			data.GuildID = d.mGuildID;
			data.GuildName = d.mGuildName;
			data.ReputationPoint = d.mReputationPoint;
			data.Level = d.mLevel;
			data.MemberCount = d.mMemberCount;
			data.MaxCount = d.mMaxCount;
			data.BannerId = d.mBannerId;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Wraps the detail fill and also returns the identity fields. On failure it returns null, null
	/// and 0.
	/// </summary>
	private static bool FillData(Data d, GuildDetailData data, out string id, out string name, out int banner)
	{
		if (FillData(d, data))
		{
			id = d.mGuildID;
			name = d.mGuildName;
			banner = d.mBannerId;
			return true;
		}

		id = null;
		name = null;
		banner = 0;
		return false;
	}

	private static bool FillData(Data d, GuildDetailData data)
	{
		if ((d.mFillFlag & FlagDataFilled.Detail) == FlagDataFilled.Detail)
		{
			data.RequirementId = d.mRequirementId;
			data.ReputationPoint = d.mReputationPoint;
			data.MaxCount = d.mMaxCount;
			data.PraetorCount = d.mPraetorCount;
			data.ElderCount = d.mElderCount;
			data.GoddessCount = d.mGoddessCount;

			data.Description = d.mDescription;
			// Replaces the contents of the caller's member list, so the caller must supply a
			// non-null guildMemberDetail.
			data.guildMemberDetail.Clear();
			data.guildMemberDetail.AddRange(d.mMemberDetail);

			data.Level = d.mLevel;
			data.Stars = d.mStars;
			data.LevelUpStars = d.mLevelUpStars;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Matches a lowercased substring and stops after 10 hits, in dictionary enumeration order. It
	/// returns null instead of an empty list when nothing matches.
	/// </summary>
	public static List<GuildJoinData> SearchData(string name)
	{
		string lower = name.ToLower();
		List<GuildJoinData> result = new List<GuildJoinData>();
		int count = 0;

		foreach (var p in sCache)
		{
			string pname = p.Value.mLowerName;
			if (pname != null && (pname.IndexOf(lower) >= 0))
			{
				GuildJoinData data = new GuildJoinData();
				if (FillData(p.Value, data))
				{
					result.Add(data);
					++ count;
					if (count == 10)
						break;
				}
			}
		}

		return count > 0 ? result : null;
	}

	public static bool GetDetail(string id, GuildDetailData data)
	{
		Data d;
		if (sCache.TryGetValue(id, out d) && FillData(d, data))
		{
			return true;
		}

		return false;
	}

	public static void RemoveGuildDetailData(string id)
	{
		Data d;
		if (sCache.TryGetValue(id, out d))
		{
			// Only the Detail bit is cleared; the stored fields remain, and rank and join reads
			// still succeed.
			d.mFillFlag &= (~FlagDataFilled.Detail);
		}
	}
}
