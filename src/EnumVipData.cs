using UnityEngine;


/// <summary>
/// vip rights type, use to get the VIP(right)'s icon, play icon's head flicker, ...
/// </summary>
public enum Enum_Vip_Special_Type
{
    VipShield = 0,      // VIP护盾
    VipHero = 1,        // 英雄复活
    VipEmpireIcon = 2,  // 帝国铭牌
    VipFlag = 3,        // VIP 军旗
    VipRecourceTime = 4,    // VIP资源时间
    VipDoubleReturn = 5,    // VIP双倍损失资源保护
}

/// <summary>
/// vip 资源类型, use to get ui prefab
/// </summary>
public enum Enum_Vip_Pack_ItemType
{
    Diamond = 0,
    Horn = 1,
    Gold = 2,
    Food = 3,
}

/// <summary>
/// vip pack type,display in VIP store backpage ui
/// </summary>
[System.Serializable]
public enum Enum_Vip_Pack
{
    Pack_LegionBannerDebris = 0,    // 军旗碎片
    Pack_equipment = 1,             // 装备
    Pack_horn = 2,              // 魔法手册
    Pack_specialTrap = 3,           // 高级陷进
}

/// <summary>
/// vip daily award type
/// </summary>
public enum Enum_Vip_Daily
{
    VipDailyAward = 0
}
/// <summary>
/// vip ui show mode
/// </summary>
public enum Enum_Vip_Display_Type
{
    VipIDSignal = 0,
    VipNicknameColor = 1,
}

public enum Enum_Vip_Structure_Type
{
    Wall = 0,  // 城墙
    Trap = 1, //普通建筑陷进
    VipTrap = 2, //VIP建筑陷进
    VipDeco = 3, //VIP 特殊装饰建筑
    VipStructure = 4, //VIP 特殊装饰建筑

}

/// <summary>
/// vip玩家获得权益类型（公式与对应功能类型）。
/// </summary>
public enum Enum_Vip_Gain_Type
{
    ReduceReinforceCD = (0),	//大幅减少增援CD时间
    SpeedUpProduct = (1),			//大幅加快建造与升级速度
    AddExp = (2),				//额外的经验受益
    FreeSearch = (3),			 // 免费搜索对手
    AddSingleRaidTime = (4),		// 单人模式战斗时间增加比例	
    AddEmpireWarTime = (5),		// 帝国战争战斗时间增加比例
    AddBeAttackedSheildTime = (6), //增加被攻击后盾牌的时长	
    AddLotteryBonus = (7)		  //增加抽奖奖金	
}
