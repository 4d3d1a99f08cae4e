/*
 * Loads a single ScriptableObject asset from Resources the first time it is needed and holds its
 * ClsConf list. GetClassConf finds the first entry whose clsName matches, or returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

namespace DalsaVan
{
	public class SimulatorAssets : ScriptableObject
	{
		#region singleton Resources
		private const string RES_NAME = "SimulatorAssets";
		private static SimulatorAssets sInstance = null;
		public static SimulatorAssets Instance
		{
			get
			{
				if (null == sInstance)
				{
					// If the asset is missing, Load returns null and each later access tries to
					// load it again.
					sInstance = Resources.Load<SimulatorAssets>(RES_NAME);
				}
				return sInstance;
			}
		}
		#endregion
		public List<ClsConf> clsCnfs;

		public ClsConf GetClassConf(string clsName)
		{
			foreach(ClsConf item in clsCnfs)
			{
				if(clsName.Equals(item.clsName))
				{
					return item;
				}
			}
			return null;
		}
	}
}
