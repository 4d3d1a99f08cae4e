using UnityEngine;
using SgJson;
using System.Collections.Generic;

namespace Conf
{
    /// <summary>
    /// Avatar upgrade config.
    /// </summary>
    public class AvatarUpgradeConfig
    {
        #region laboratoryLevel
        /// <summary>
        /// Represents the laboratory level.
        /// </summary>
        public CryptoIntVar laboratoryLevel = 0;
        #endregion

        #region attackValue
        /// <summary>
        /// Represents the attack value.
        /// </summary>
        public CryptoIntVar attackValue = 0;
        #endregion

        #region armorValue
        /// <summary>
        /// Represents the armor value.
        /// </summary>
        public CryptoIntVar armorValue = 0;
        #endregion

        #region movementSpeed
        /// <summary>
        /// Represents the movement speed.
        /// </summary>
        public CryptoFloatVar movementSpeed = 0f;
        #endregion

        #region upgradeTimeDay
        /// <summary>
        /// Represents the upgrade time day.
        /// </summary>
        public CryptoIntVar upgradeTimeDay = 0;
        #endregion

        #region upgradeTimeHour
        /// <summary>
        /// Represents the upgrade time hour.
        /// </summary>
        public CryptoIntVar upgradeTimeHour = 0;
        #endregion

        #region upgradeTimeMinute
        /// <summary>
        /// Represents the upgrade time minute.
        /// </summary>
        public CryptoIntVar upgradeTimeMinute = 0;
        #endregion

        #region trainingResource
        /// <summary>
        /// Represents the training resource.
        /// </summary>
        public Resource trainingResource = Resource.RESOURCE_Food;
        #endregion

        #region upgradeResource
        /// <summary>
        /// Represents the upgrade resource.
        /// </summary>
        public Resource upgradeResource = Resource.RESOURCE_Food;
        #endregion

        #region hitPoints
        /// <summary>
        /// Represents the hit points.
        /// </summary>
        public CryptoIntVar hitPoints = 0;
        #endregion

        #region upgradeCost
        /// <summary>
        /// Represents the upgrade cost.
        /// </summary>
        public CryptoIntVar upgradeCost = 0;
        #endregion

        #region trainingCost
        /// <summary>
        /// Represents the training cost.
        /// </summary>
        public CryptoIntVar trainingCost = 0;
        #endregion
    }

    /// <summary>
    /// Avatar conf.
    /// </summary>
    public class AvatarConf
    {
        #region id
        /// <summary>
        /// Represents the id.
        /// </summary>
        public WOEObjectID id;
        #endregion

        #region name
        /// <summary>
        /// Represents the name.
        /// </summary>
        public string name = string.Empty;
        #endregion

        #region uiYOffset
        /// <summary>
        /// Represents the UI Y offset.
        /// </summary>
        public CryptoFloatVar uiYOffset = 0f;
        #endregion

        #region barrackType
        /// <summary>
        /// Represents the barrack type.
        /// </summary>
        public WOEBarrackType barrackType;
        #endregion

        #region housingSpace
        /// <summary>
        /// Represents the housing space.
        /// </summary>
        public CryptoIntVar housingSpace = 0;
        #endregion

        #region trainingTime
        /// <summary>
        /// Represents the training time.
        /// </summary>
        public CryptoIntVar trainingTime = 0;
        #endregion

        #region barrackLevel
        /// <summary>
        /// Represents the barrack level.
        /// </summary>
        public CryptoIntVar barrackLevel = 0;
        #endregion

        #region favoriteTarget
        /// <summary>
        /// Represents the favorite target.
        /// </summary>
        public FavoriteTarget favoriteTarget;
        #endregion

        #region attackRange
        /// <summary>
        /// Represents the attack range.
        /// </summary>
        public CryptoFloatVar attackRange = 0f;
        #endregion

        #region attackInterval
        /// <summary>
        /// Represents the attack interval.
        /// </summary>
        public CryptoFloatVar attackInterval = 0f;
        #endregion

        #region armyType
        /// <summary>
        /// Represents the army type.
        /// </summary>
        public ArmyType armyType;
        #endregion

        #region targets
        /// <summary>
        /// Represents the targets.
        /// </summary>
        public Targets targets;
        #endregion

        #region additionalEffect
        /// <summary>
        /// Represents the additional effect.
        /// </summary>
        public CryptoIntVar additionalEffect = 0;
        #endregion

        #region damageType
        /// <summary>
        /// Represents the damage type.
        /// </summary>
        public DamageType damageType;
        #endregion

        #region areaAttackRange
        /// <summary>
        /// Represents the area attack range.
        /// </summary>
        public CryptoFloatVar areaAttackRange = 0f;
        #endregion

        #region flightHeight
        /// <summary>
        /// 飞行高度
        /// </summary>
        public CryptoFloatVar flightHeight = 0.0f;
        #endregion

        #region throughWall
        public int throughWall = -1;
        #endregion

        #region shakeCamera
        public int shakeCamera = 0;
        #endregion

        #region upgradeData
        /// <summary>
        /// Represents the upgrade data.
        /// </summary>
        public List<AvatarUpgradeConfig> upgradeData;
        #endregion
    }




}
