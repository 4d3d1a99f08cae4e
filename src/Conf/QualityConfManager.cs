/*
 * Quality definitions with per-level enhancement rows.
 */
using System;
using System.Collections.Generic;

namespace Conf
{
	public class NewQualityUpgradeConf{
		public int level;
		public CryptoIntVar enhance_rate = (CryptoIntVar)0;
		public Resource enhance_required_res_type = Resource.RESOURCE_Iron;
		public CryptoIntVar enhance_required_res_num = (CryptoIntVar)0;
	}

	public class NewEnhanceRate{
		public EnhanceType type;
		public int level;
		public float rate;
	}

	public class NewQualityConf
	{
		public string name = string.Empty;
		public CryptoIntVar max_level = (CryptoIntVar)0;

		public EConfig.QType quality = EConfig.QType.white;
		public List<NewQualityUpgradeConf> upgradeDatas;

		public void Sort(){
			// Lists that are null or have fewer than two rows are left as they are. Otherwise rows
			// are sorted ascending by level, so levels 2, 0, 1 become 0, 1, 2.
			if (null == upgradeDatas || upgradeDatas.Count < 2)
				return;
			upgradeDatas.Sort (QualitySort);
		}

		private int QualitySort(NewQualityUpgradeConf one,NewQualityUpgradeConf two){
			if (one.level > two.level)
				return 1;
			else if (one.level < two.level)
				return -1;
			return 0;
		}
	}
}
