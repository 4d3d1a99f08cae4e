/*
 * Loads three related tables, for avatars, avatar frames and titles, from one download whose JSON
 * top level is an object rather than an array. The reflector maps that object onto
 * CnfPlayerAvatar, whose three list fields are named like the three parts of CFG_KEY. The list
 * getters and the id lookups all return null before loading and after Clear, so callers must
 * handle null. Loading takes the freshness check and URL from ConfKeysManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Conf
{
    //玩家头像，玩家称号，玩家头像框配置
	public class CnfPlayerAvatarManager : BaseConf<CnfPlayerAvatarManager>
	{
        /// <summary>
        /// The three section names joined by "-"; the same string is the lookup key in
        /// ConfKeysManager.
        /// </summary>
        private const string CFG_KEY = "cnf_avatar-cnf_avatar_frame-cnf_avatar_title";
        private CnfPlayerAvatar cnf;
        
		#region for client
        public CnfPlayerAvatar GetConfig()
		{
			return cnf;
		}

        /// <summary>
        /// Returns the stored list itself, so changes a caller makes show up in later lookups.
        /// </summary>
        public List<PlayerAvatarData> GetCnfAvatars()
        {
            return cnf == null ? null : cnf.cnf_avatar;
        }

        public List<PlayerAvatarFrameData> GetCnfAvatarFrames()
        {
            return cnf == null ? null : cnf.cnf_avatar_frame;
        }

        public List<PlayerAvatarTitleData> GetCnfAvatarTitles()
        {
            return cnf == null ? null : cnf.cnf_avatar_title;
        }

		/// <summary>
		/// Linear scan that returns the first avatar with this id, or null if none matches or
		/// nothing is loaded. The frame and title lookups below follow the same pattern over their
		/// own lists.
		/// </summary>
		public PlayerAvatarData GetAvatarData(int id)
		{
			if (cnf == null)
			{
				return null;
			}
			foreach (PlayerAvatarData avatarData in cnf.cnf_avatar)
			{
				if (avatarData.id == id)
				{
					return avatarData;
				}
			}
			return null;
		}

		public PlayerAvatarFrameData GetAvatarFrameData(int id)
		{
			if (cnf == null)
			{
				return null;
			}
			foreach (PlayerAvatarFrameData avatarData in cnf.cnf_avatar_frame)
			{
				if (avatarData.id == id)
				{
					return avatarData;
				}
			}
			return null;
		}

		public PlayerAvatarTitleData GetAvatarTitleData(int id)
		{
			if (cnf == null)
			{
				return null;
			}
			foreach (PlayerAvatarTitleData avatarData in cnf.cnf_avatar_title)
			{
				if (avatarData.id == id)
				{
					return avatarData;
				}
			}
			return null;
		}

		/// <summary>
		/// Drops all three tables at once.
		/// </summary>
		public void Clear()
		{
			cnf = null;
		}
		#endregion

		public override void LoadAssets(MonoBehaviour mono, Action dlg)
		{
			mDlg = dlg;
			
			LoadAssetsWithKey(mono, new AConf.DlgCheck(ConfKeysManager.Instance.IsAssetNeedUpdata), 
			                  new AConf.DlgUrl(ConfKeysManager.Instance.GetUrl), CFG_KEY);
        }

        protected override void ParseServerConf(byte[] bts)
        {
			string plainString = NSSnsProxy.Instance.DecompressBytes(bts);
			// The as-cast yields null if the decoded top level is not an object.
			Hashtable lst = NSSnsProxy.Instance.jsonDecode(plainString) as Hashtable;
			cnf = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<CnfPlayerAvatar>(lst);
        }
	}

	#region class data 玩家头像配置
	/// <summary>
	///  玩家属性
	/// </summary>
    public class PlayerAvatarData
    {
        /// <summary>
        /// 玩家头像ID   【sk:default】
        /// </summary>
        public int id;

        /// <summary>
        /// 玩家头像资源名     【sk:default】
        /// </summary>
        public string image_rec = string.Empty;

    }

	/// <summary>
	///  玩家属性
	/// </summary>
    public class PlayerAvatarFrameData
    {
        /// <summary>
        /// 玩家头像ID   【sk:default】
        /// </summary>
        public int id;

        /// <summary>
        /// 玩家头像框资源名 【sk:default】
        /// </summary>
        public string image_rec = string.Empty;

        /// <summary>
        /// 玩家获得方式描述  【sk:default】
        /// </summary>
        public string desc = string.Empty;

        /// <summary>
        /// 玩家解锁条件 【sk:default】
        /// </summary>
        public string unlock_desc = string.Empty;
        
        /// <summary>
        /// 是否启用
        /// </summary>
        public int enable;
    }

	/// <summary>
	///  玩家属性
	/// </summary>
    public class PlayerAvatarTitleData
    {
        /// <summary>
        /// 玩家头像ID   【sk:default】
        /// </summary>
        public int id;

        /// <summary>
        /// 玩家头像框资源名  【sk:default】
        /// </summary>
        public string image_rec = string.Empty;

        /// <summary>
        /// 玩家获得方式描述   【sk:default】
        /// </summary>
        public string desc = string.Empty;

        /// <summary>
        /// 玩家解锁条件  【sk:default】
        /// </summary>
        public string info = string.Empty;

        /// <summary>
        /// 获得途径  【sk:default】
        /// </summary>
        public string obtain = string.Empty;
        
		/// <summary>
		/// 称号颜色
		/// </summary>
		public string title_color = string.Empty;

        public int type;
    }

	/// <summary>
	/// Target type of getCustomObjectFromJsonData, with one list per section.
	/// </summary>
	public class CnfPlayerAvatar
	{
		public List<PlayerAvatarData> cnf_avatar;

        /// <summary>
        /// 头像配置
        /// </summary>
        public List<PlayerAvatarFrameData> cnf_avatar_frame;

        /// <summary>
        /// 称号配置
        /// </summary>
        public List<PlayerAvatarTitleData> cnf_avatar_title;
        
	}
    #endregion //end of class data
}
