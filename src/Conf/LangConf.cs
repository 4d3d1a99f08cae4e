/*
 * Holds localized text rows, each keyed by id with one string field per language, and looks up a
 * row's text by language enum. Language fields are tagged with LOrderAttribute. On the first
 * lookup, a shared static list of tagged fields is built by reflection. Each row then copies its
 * field values into its own dictionary, so later changes to the fields are not seen by Current.
 * UJsonLang gives the shape for a JSON array wrapped under a cnfs key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EConfig;
using SgJson;
using UnityEngine;

namespace Conf
{
	internal class LOrderAttribute : Attribute
	{
		private ConfigData.Language mOrder;
		
		public LOrderAttribute(ConfigData.Language order)
		{
			mOrder = order;
		}
		
		public ConfigData.Language Order
		{
			get
			{
				return mOrder;
			}
		}
	}
	
	#region 缓存cnfs独有 辅助类
	internal class LangHelp
	{
		public FieldInfo field;
		
		public LOrderAttribute attr;
	}
	#endregion
	
	//用于约束解析的大json，有一个总的cnfs数组
	[System.Serializable]
	public class UJsonLang
	{
		/// <summary>
		/// Prefix and suffix turn a bare array into {"cnfs":[...]} so that it matches UJsonLang.
		/// </summary>
		public const string cLangPre = "{\"cnfs\":";
		
		public const string cLangSuf = "}";
		
		//总数组，具体数组元素看下方实现的LangConf类
		public List<LangConf> cnfs;
	}
	
	#region 核心类
	[System.Serializable]
	public class LangConf
	{
		public string id = string.Empty;
		
		[LOrderAttribute(ConfigData.Language.LANGUAGE_BRAZIL)]
		public string BR = string.Empty;

		[LOrderAttribute(ConfigData.Language.LANGUAGE_CHINA)]
		public string CN = string.Empty;
		
		[LOrderAttribute(ConfigData.Language.LANGUAGE_ENGLISH)]
		public string EN = string.Empty;

		[LOrderAttribute(ConfigData.Language.LANGUAGE_FRANCE)]
		public string FR = string.Empty;

		[LOrderAttribute(ConfigData.Language.LANGUAGE_GERMANY)]
		public string GE = string.Empty;

		[LOrderAttribute(ConfigData.Language.LANGUAGE_ITALY)]
		public string IT = string.Empty;

		[LOrderAttribute(ConfigData.Language.LANGUAGE_KOREA)]
		public string KR = string.Empty;
		
		[LOrderAttribute(ConfigData.Language.LANGUAGE_SPAIN)]
		public string SP = string.Empty;

		[LOrderAttribute(ConfigData.Language.LANGUAGE_RUSSIA)]
		public string RU = string.Empty;

		[LOrderAttribute(ConfigData.Language.LANGUAGE_TR)]
		public string TR = string.Empty;
		
		#region 当次运行中枚举到字符串之间关联数据缓存 及其 实现封装方法
		private static List<LangHelp> sHelps = null;
		
		private Dictionary<ConfigData.Language, string> mCachedLangs;
		
		/// <summary>
		/// Returns the cached text for lang; for example, LANGUAGE_ENGLISH gives the value of EN. A
		/// language with no tagged field returns null.
		/// </summary>
		public string Current(ConfigData.Language lang)
		{
			if (mCachedLangs == null)
				SetCachedLanguages();
			
			if (mCachedLangs.ContainsKey(lang))
			{
				return mCachedLangs[lang];
			}
			else
			{
				return null;
			}
		}
		
		//缓存当前语言数据
		private void SetCachedLanguages()
		{
			if (sHelps == null)
				CachedHelps();
			if (mCachedLangs == null)
				mCachedLangs = new Dictionary<ConfigData.Language, string>();
			
			foreach (LangHelp lh in sHelps)
			{
				// If two fields carry the same language, the first one in reflection order wins.
				if (mCachedLangs.ContainsKey(lh.attr.Order))
				{
					continue;
				}
				else
				{
					string str = lh.field.GetValue(this) as string;

					mCachedLangs.Add(lh.attr.Order, str);
				}
			}
		}
		
		//分类辅助信息
		private void CachedHelps()
		{
			sHelps = new List<LangHelp>();
			// GetType returns the runtime type, so tagged public fields of derived classes are
			// included; sHelps is static and shared by all instances.
			FieldInfo[] fds = base.GetType().GetFields();
			foreach (FieldInfo fd in fds)
			{
				LOrderAttribute loa = WOEUtility.GetCustomAttribute<LOrderAttribute>(fd);
				if (loa == null)
					continue;
				
				LangHelp lh = new LangHelp();
				lh.field = fd;
				lh.attr = loa;
				sHelps.Add(lh);
			}
		}
		#endregion
	}
	#endregion
}
