using System.Collections;
using UnityEngine;

namespace Conf
{
	/// <summary> 挑战地图
	///  挑战地图配置文件 challenge_map
	/// </summary>
	public class ChallengeMapData
	{
        /// <summary> 挑战地图名字
        ///  挑战地图名字 【sk:default】
        /// </summary>
        public string nickname = string.Empty;

        /// <summary> 地图标题
        ///  地图标题 【sk:default】
        /// </summary>
        public string challenge_name = string.Empty;

        /// <summary> 解锁大关卡
        /// </summary>
        public string unlock_stage = string.Empty;

        /// <summary> 解锁条件
        /// </summary>
        public string pre_challenge_id = string.Empty;

        /// <summary> 解锁神像
        /// </summary>
        public string unlock_artifact = string.Empty;

        /// <summary> 挑战地图BOSS关金钱奖励 【sk:eq】
        /// </summary>
        public CryptoIntVar gold = (CryptoIntVar)0;

        /// <summary> 挑战地图BOSS关星银奖励 【sk:eq】
        /// </summary>
        public CryptoIntVar oil = (CryptoIntVar)0;

        /// <summary> 挑战地图BOSS关矿钻奖励 【sk:eq】
        /// </summary>
        public CryptoIntVar iron = (CryptoIntVar)0;

        /// <summary> 挑战地图BOSS关令牌奖励 【sk:eq】
        /// </summary>
        public CryptoIntVar gem = (CryptoIntVar)0;

		[SgJson.IgnoreField]
		public Hashtable map;

		[SgJson.IgnoreField]
		public ArrayList hero_list;
	}
    #region class data 地下城士兵

    public class DungeonArmyCellConf
    {
        /// <summary>
        /// 上场次序 【sk:default】
        /// </summary>
        public int order;

        /// <summary>
        /// 挑战地图id 【sk:default】
        /// </summary>
        public string map_id =string.Empty ;

        /// <summary>
        /// 波数 【sk:default】
        /// </summary>
        public int wave;

        /// <summary>
        /// 星级 【sk:default】
        /// </summary>
        public int star;

        /// <summary>
        /// 食物兵Id 1  【sk:default】
        /// </summary>
        public int army_id_1;

        /// <summary>
        /// 食物兵等级 1  【sk:default】
        /// </summary>
        public int army_lv_1;

        /// <summary>
        /// 食物兵数量 1  【sk:default】
        /// </summary>
        public int army_num_1;

        /// <summary>
        /// 食物兵Id 2  【sk:default】
        /// </summary>
        public int army_id_2;

        /// <summary>
        /// 食物兵等级 2  【sk:default】
        /// </summary>
        public int army_lv_2;

        /// <summary>
        /// 食物兵数量 2  【sk:default】
        /// </summary>
        public int army_num_2;

        /// <summary>
        /// 食物兵Id 3  【sk:default】
        /// </summary>
        public int army_id_3;

        /// <summary>
        /// 食物兵等级 3  【sk:default】
        /// </summary>
        public int army_lv_3;

        /// <summary>
        /// 食物兵数量 3  【sk:default】
        /// </summary>
        public int army_num_3;
        
        private DalsaVan.DungeonWaveData mData;
        public DalsaVan.DungeonWaveData Data
        {
            get
            {
                if(null == mData)
                {
                    if(army_id_1 > 0)
                    {
                        mData = new DalsaVan.DungeonWaveData();
                        mData.star = star;
                        ArmyData data = new ArmyData();
                        data.avatar_id = army_id_1;
                        data.level = (CryptoIntVar)army_lv_1;
                        data.num = army_num_1;
                        mData.solider_list.Add(data);

                        if(army_id_2 > 0)
                        {
							data = new ArmyData();
                            data.avatar_id = army_id_2;
                            data.level = (CryptoIntVar)army_lv_2;
                            data.num = army_num_2;
                            mData.solider_list.Add(data);

                            if(army_id_3 > 0)
                            {
								data = new ArmyData();
                                data.avatar_id = army_id_3;
                                data.level = (CryptoIntVar)army_lv_3;
                                data.num = army_num_3;
                                mData.solider_list.Add(data);
                            }
                        }
                    }
                }
                return mData;
            }
        }
    }        
    #endregion //end of class data
}
