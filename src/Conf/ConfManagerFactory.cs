/*
 * Lists the config managers to load, as a ScriptableObject asset read from Resources. Managers
 * returns, in list order, the singleton of each released class, found by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Conf
{
	/// <summary>
	/// Serialized entry that names a manager class; Managers returns only entries with isReleased
	/// set.
	/// </summary>
	[Serializable]
	public class ClsConf
	{
		public int order;
		public bool isReleased;
		public string clsName = string.Empty;
	}

	public class ConfManagerFactory : ScriptableObject
	{
		private const string RES_NAME = "ConfManagerFactory";

		private static ConfManagerFactory sInstance = null;
		/// <summary>
		/// Loads the asset on first access. If the asset is missing, sInstance stays null and the
		/// load is retried on each access.
		/// </summary>
		public static ConfManagerFactory Instance
		{
			get
			{
				if (null == sInstance)
				{
					sInstance = Resources.Load<ConfManagerFactory>(RES_NAME);
				}
				return sInstance;
			}
		}

		/// <summary>
		/// Builds a new list on each access.
		/// </summary>
		public List<AConf> Managers
		{
			get
			{
				List<AConf> lst = new List<AConf>();
				for (int i = 0; i < clsCnfs.Count; i++)
				{
					if (!clsCnfs[i].isReleased)
					{
						continue;
					}
					AConf newInstance = GetInstance(clsCnfs[i]);
					lst.Add(newInstance);
				}
				return lst;
			}
		}
		public List<ClsConf> clsCnfs;

		public ClsConf GetClassConf(string clsName)
		{
			foreach (var item in clsCnfs)
			{
				if (clsName.Equals(item.clsName))
				{
					return item;
				}
			}
			return null;
		}

		#region Private Methods
		/// <summary>
		/// GetProperty without FlattenHierarchy does not return static members inherited from base
		/// types. So the loop walks up from the named class until some type declares a public
		/// static Instance property, matched case-insensitively. Type.GetType needs a name it can
		/// resolve, such as a namespace-qualified name in the calling assembly.
		/// </summary>
		private AConf GetInstance(ClsConf cnf)
		{
			BindingFlags binding = BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase;
			binding |= BindingFlags.GetProperty | BindingFlags.SetProperty;
			
			Type type = Type.GetType(cnf.clsName);
			PropertyInfo prop = null;
			string cacheKey = "Instance";
			do
			{
				prop = type.GetProperty(cacheKey, binding);
				type = type.BaseType;
			} while (type != null && prop == null);
			
			AConf newInstance = prop.GetValue(null, null) as AConf;
			return newInstance;
		}
		#endregion
	}
}
