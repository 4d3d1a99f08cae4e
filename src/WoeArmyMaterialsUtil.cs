/*
 * Shares avatar materials per avatar type and mapped level through a lazily created singleton that
 * keeps a reference count on each loaded material. A per-type table turns a raw level into a
 * material level, and that table can be overwritten at run time. Getting a material loads its
 * material and texture from Resources on first use and counts each request. Each get should be
 * paired with a free, because the last free unloads the texture and asks Unity to drop unused
 * assets.
 */
using System;
using System.Collections.Generic;
using Conf;

public class WoeArmyMaterialsUtil
{
	private List<AvatarMatRef> mAvatarMats;

	/// <summary>
	/// Rows are indexed by avatar id minus 202 and columns by raw level; each value is the suffix
	/// of the Resources material and texture to load.
	/// </summary>
	private int[][] sMatLevelMapping =
	{
		new int[]{1,1,1,3,3,5,6,7},
		new int[]{1,1,1,3,3,5,6,7},
		new int[]{1,1,1,3,3,5,6,6},
		new int[]{1,1,1,3,3,5,6,7},
		new int[]{1,1,1,3,3,5,6,6},
		new int[]{1,1,1,3,3,5,6,6},
		new int[]{1,1,1,3,3,5,6,6},
		new int[]{1,1,1,5,5,5,5,5},
		new int[]{1,1,1,3,3,3,3,3},
		new int[]{1,1,2,2,2,2,2,2},
		new int[]{1,1,1,1,1,1,1,1},
		new int[]{1,1,1,1,1,1,1,1},
		new int[]{1,1,2,3,4,4,4,4},
	};

	#region singleton
	private static WoeArmyMaterialsUtil _instance = null;
	
	public static WoeArmyMaterialsUtil Instance
	{
		get
		{
			if (_instance == null) 
			{
				_instance = new WoeArmyMaterialsUtil();
				_instance.mAvatarMats = new List<AvatarMatRef>();
			}
			return _instance;
		}
	}
	#endregion

	public void SetArmyMapping(int aid, int lv, int val)
	{
		// Out-of-range ids or levels are ignored, so the table never grows.
		int idx = aid - 202;
		if(idx < 0 || lv < 0)
		{
			return;
		}
		
		if(idx >= sMatLevelMapping.Length)
		{
			return;
		}
		
		int[] lvMats = sMatLevelMapping[idx];
		if(lv >= lvMats.Length)
		{
			return;
		}
		
		sMatLevelMapping[idx][lv] = val;
	}

	public void Update3DAvatarMaterial()
	{
		List<WOEAvatar> tArmy = null;
		// Refreshes the player's army and then the enemy army in the active scene.
		tArmy = WOECamera.instance.activeSceneManager.GetArmyList();
		Update3DAvatarMaterial(tArmy);
		tArmy = WOECamera.instance.activeSceneManager.GetEnemyArmyList();
		Update3DAvatarMaterial(tArmy);
	}

	public void Update3DAvatarMaterial(WOEAvatar avatar)
	{
		avatar.UpdateLevelMaterial();
	}

	private void Update3DAvatarMaterial(List<WOEAvatar> armies)
	{
		int i = 0;
		for (i = 0; i < armies.Count; i++) 
		{
			armies[i].UpdateLevelMaterial();
		}
	}

    public UnityEngine.Material GetAvatarMaterial(WOEObjectID aId, int lv)
    {
        // Only ids from 202 to 202 + SoliderTypeCount - 1 have materials; others get null.
        if ((int)aId < 202 || (int)aId > 202 + PlayerData.SoliderTypeCount - 1)
            return null;

		int lvIndex = ConvertArmyLevel(aId, lv);
		
		AvatarMatRef mr = GetMatRef(aId, lvIndex);
		if(mr == null)
		{
			// Example: AID_Archer at mapped level 5 loads "Avatar/ArcherMat5" and
			// "Avatar/ArcherTex5".
			string aName = aId.ToString().Replace("AID_", string.Empty);
			var matLv = UnityEngine.Resources.Load<UnityEngine.Material>("Avatar/"+aName + "Mat" + lvIndex);
			var texLv = UnityEngine.Resources.Load<UnityEngine.Texture>("Avatar/"+aName + "Tex" + lvIndex);
			
			matLv.mainTexture = texLv;

			mr = new AvatarMatRef();
			
			mr.avatarId = aId;
			mr.level = lvIndex;
			mr.mat = matLv;
			
			mAvatarMats.Add(mr);
		}
		
		// Counts this request, whether the entry was just loaded or already cached.
		mr.cnt++;
		return mr.mat;
	}

	public void FreeAvatarMaterial(WOEObjectID aId, int lv)
	{
		if((int)aId < 202 || (int)aId > 202+PlayerData.SoliderTypeCount-1)
			return;
		
		int lvIndex = ConvertArmyLevel(aId, lv);
		
		AvatarMatRef mr = GetMatRef(aId, lvIndex);
		if(mr == null)
		{
			return;
		}
		mr.cnt--;
		// The entry stays cached while other users still hold the material.
		if(mr.cnt > 0)
		{
			return;
		}
		
		mAvatarMats.Remove(mr);
		
		UnityEngine.Resources.UnloadAsset(mr.mat.mainTexture);
		mr.mat.mainTexture = null;
		
		UnityEngine.Resources.UnloadUnusedAssets();
	}
	
	private int ConvertArmyLevel(WOEObjectID aId, int lv)
	{
		int idx = (int)aId;
		idx -= 202;
		// Ids past the table use its last row, and levels past a row use its last entry, e.g.
		// level 20 becomes index 7.
		if(idx >= sMatLevelMapping.Length)
		{
			idx = sMatLevelMapping.Length - 1;
		}
		
		int[] lvMats = sMatLevelMapping[idx];
		if(lv >= lvMats.Length)
		{
			lv = lvMats.Length - 1;
		}
		
		return lvMats[lv];
	}
	
	private AvatarMatRef GetMatRef(WOEObjectID aId, int lv)
	{
		// Linear search for a matching id and mapped level; returns null when none is cached.
		foreach(var amr in mAvatarMats)
		{
			if(aId == amr.avatarId && lv == amr.level)
			{
				return amr;
			}
		}
		
		return null;
	}
	
	private class AvatarMatRef
	{
		public WOEObjectID avatarId = WOEObjectID.AID_Archer;
		public UnityEngine.Material mat;
		public int level = 0;
		public int cnt = 0;
	}
}
