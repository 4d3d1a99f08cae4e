/*
 * Plain data holders for building settings: each conf class below derives from BuildingConf, holds
 * a building's fixed stats and has a list named upgradeData whose entries derive from
 * BuildingUpgradeConf and carry the per-level numbers. BuildingConfManager creates one instance
 * per building id and reads upgradeData back as a BuildingUpgradeConf[] by reflection. In that
 * array the list index is the level, and the last index is the max level. A few settings are kept
 * as '|'-separated strings, and getter properties turn them into lists or arrays on first read and
 * then keep the result.
 */
using System;
using System.Collections.Generic;

namespace Conf {

	/// <summary>
	/// Shared part of every building conf. The upgrade list is not declared here but on each
	/// subclass with its own element type, which is why BuildingConfManager finds it by reflection.
	/// </summary>
	public class BuildingConf {
        public WOEObjectID id = WOEObjectID.ID_None;		
		public string name = string.Empty;
        /// <summary>
        /// Starts at 1 through an implicit conversion from int, unlike the counters in the upgrade
        /// classes, which start at 0.
        /// </summary>
        public CryptoIntVar destoryRate = 1;
        public float uiYOffset;

        public Resource buildResource;

        public int buildingWidth;
        public int buildingHeight;

        public int colliderWidth;
        public int colliderHeight;
        public int colliderCenterX;
        public int colliderCenterY;
        public ProType proType;

        /// <summary>
        /// SplitIds and HutConf.CnfGemNeed both split on this one array, so they always share the
        /// delimiter.
        /// </summary>
        public static string[] Separators = new string[] {"|"};
        /// <summary>
        /// Turns a string such as "BID_Wall|TID_Bomb" into [BID_Wall, TID_Bomb]. Empty pieces from
        /// doubled or trailing separators are dropped, and an empty string gives an empty list
        /// rather than null. Each piece must be a WOEObjectID name spelled exactly, since
        /// Enum.Parse here is case-sensitive; an unknown name throws ArgumentException and no list
        /// is returned.
        /// </summary>
        protected List<WOEObjectID> SplitIds(string srcStr) { 
            string[] ids = srcStr.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
            var uids = new List<WOEObjectID>();
            foreach(var s in ids) { 
                var wIndex = (WOEObjectID)Enum.Parse(typeof(WOEObjectID), s);
                uids.Add(wIndex);
            }
            return uids;
        }
	}
	
	/// <summary>
	/// One entry of a building's upgradeData; its position in that list is the level the manager
	/// returns it for. Build time is stored as four separate parts, so any total has to be summed
	/// by the caller.
	/// </summary>
	public class BuildingUpgradeConf {
		public CryptoIntVar hitPoints = 0;
		public int townCenterLevel;
		public CryptoIntVar buildCost = 0;
		public CryptoIntVar buildTimeDay = 0;
		public CryptoIntVar buildTimeHour = 0;
        public CryptoIntVar buildTimeMinute = 0;
        public CryptoIntVar buildTimeSecond = 0;
	}

	public class TownCenterUpgradeConf : BuildingUpgradeConf {
        public CryptoIntVar maxStoredGold = 0;
        public CryptoIntVar maxStoredFood = 0;
	}

	public class TownCenterConf : BuildingConf {		
		public List<TownCenterUpgradeConf> upgradeData;		
	}

	public class CollectorUpgradeConf : BuildingUpgradeConf {
        public CryptoIntVar resourcePerHour = 0;
        public CryptoIntVar resourceMax = 0;
        public CryptoIntVar resourceIconLimit = 0;
	}

	public class CollectorConf : BuildingConf {
		public List<CollectorUpgradeConf> upgradeData;
        public float scale = 1f;

        public Resource collectResource = Resource.RESOURCE_Cash;
	}

    public class StorageUpgradeConf : BuildingUpgradeConf { 
        public CryptoIntVar maxStored = 0;
    }

	public class StorageConf : BuildingConf {
		public List<StorageUpgradeConf> upgradeData;

        public Resource storageResource = Resource.RESOURCE_Cash;
	}
	
	public class BarrackUpgradeConf : BuildingUpgradeConf {
        public CryptoIntVar unitProduction = 0;
	}

	public class BarrackConf : BuildingConf {
		public List<BarrackUpgradeConf> upgradeData;
	}
	
	public class MilitaryCampUpgradeConf : BuildingUpgradeConf {
        public CryptoIntVar housingSpace = 0;
	}

	public class MilitaryCampConf : BuildingConf {
		public List<MilitaryCampUpgradeConf> upgradeData;
	}
	
	public class DefenceUpgradeConf : BuildingUpgradeConf {
        public CryptoIntVar attackValue = 0;
	}

	/// <summary>
	/// Shared by the plain defence buildings and, through TrapConf, by the traps. HellTowerConf,
	/// GuaridianEagleConf and SlimeTowerConf repeat many of these fields but derive from
	/// BuildingConf, so a type check for DefenceConf does not match them.
	/// </summary>
	public class DefenceConf : BuildingConf {
        public CryptoIntVar additionalEffect = 0;
        public CryptoFloatVar attackRange = 0f;
        public CryptoFloatVar forbidRange = 0f;
        public FavoriteTarget favoriteTarget;
        public CryptoFloatVar areaAttackRange = 0f;
        public CryptoFloatVar attackInterval = 0f;
        public Targets targets;
        public CryptoIntVar antiArmor = 0;

        public string avoidObjects = string.Empty;
        private List<WOEObjectID> mCnfAvoidObjects;
        /// <summary>
        /// Parsed from avoidObjects on first read and then cached, so a later change to
        /// avoidObjects is not seen. Because an empty string yields an empty list, not null, the
        /// parse runs only once even when nothing is listed.
        /// </summary>
        public List<WOEObjectID> CnfAvoidObjects { 
            get {
                if (mCnfAvoidObjects == null) mCnfAvoidObjects = SplitIds(avoidObjects);
                return mCnfAvoidObjects;
            }
        }

        public DamageType damageType;
        public int shakeCamera;

        public List<DefenceUpgradeConf> upgradeData;
	}
	
	public class WallConf : BuildingConf {
		/// <summary>
		/// Uses BuildingUpgradeConf itself, as several confs below do, since its levels carry no
		/// numbers beyond the base ones.
		/// </summary>
		public List<BuildingUpgradeConf> upgradeData;
	}

    public class EmpireCastleUpgradeConf : BuildingUpgradeConf { 
        public CryptoIntVar housingSpace = 0;
    }
	
	public class EmpireCastleConf : BuildingConf {
		public List<EmpireCastleUpgradeConf> upgradeData;
        public CryptoFloatVar attackRange = 0f;
        public CryptoIntVar requestInterval = 0;
        public Resource CreateRes = Resource.RESOURCE_Food;
        public CryptoIntVar CreatePrice = 0;
        public CryptoFloatVar StarPrice = 0f;
    }

    public class LaboratoryConf : BuildingConf {
        public List<BuildingUpgradeConf> upgradeData;
    }
           
    public class HutConf: BuildingConf {
        public List<BuildingUpgradeConf> upgradeData;

        public string gemNeed = string.Empty;
        CryptoIntVar[] mCnfGemNeed;
        /// <summary>
        /// Parses gemNeed once into an array: "10|20|50" gives three entries, 10, 20 and 50, and
        /// int.Parse requires each piece to be a whole number. An empty gemNeed gives a zero-length
        /// array, which is non-null and so is kept like any other result.
        /// </summary>
        public CryptoIntVar[] CnfGemNeed {
            get {
                if (mCnfGemNeed == null) {
                    string[] items = gemNeed.Split(BuildingConf.Separators, StringSplitOptions.RemoveEmptyEntries);
                    mCnfGemNeed = new CryptoIntVar[items.Length];
                    for (int i = 0; i < items.Length; i++){
                        mCnfGemNeed[i] = int.Parse (items [i]);
                    }
                }
                return mCnfGemNeed;
            }
        }
    }

    public class ShrineConf : BuildingConf {
        public List<BuildingUpgradeConf> upgradeData;
    }

    /// <summary>
    /// Inherits all of DefenceConf, including its DefenceUpgradeConf list and avoid list, and adds
    /// a second id list; immunityID uses the same '|' format and the same parse-once caching.
    /// </summary>
    public class TrapConf : DefenceConf {
        public string immunityID = string.Empty;
        List<WOEObjectID> mCnfImmunityIDs;
        public List<WOEObjectID> CnfImmunityIDs {
            get {
                if(mCnfImmunityIDs == null) mCnfImmunityIDs = SplitIds(immunityID);
                return mCnfImmunityIDs;
            }
        }
    }

    /// <summary>
    /// Adds a duration split into day, hour and minute parts. The manager registers these under the
    /// *_Time ids next to the matching TrapConf ids.
    /// </summary>
    public class TrapTimeConf: TrapConf {
        public CryptoIntVar LastTimeDay = 0;
        public CryptoIntVar LastTimeHour = 0;
        public CryptoIntVar LastTimeMinute = 0;
    }

    #region woe       
    public class RallyPointConf : BuildingConf {
        public CryptoFloatVar attackRange = 0f;
        public List<BuildingUpgradeConf> upgradeData;
    }
    
    public class SmithyConf : BuildingConf {
        public List<BuildingUpgradeConf> upgradeData;
    }

    public class VaultpgradeConf : BuildingUpgradeConf {
        public CryptoIntVar maxStored = 0;
    }

    public class VaultConf : BuildingConf {
        public List<VaultpgradeConf> upgradeData;
        public Resource storageResource = Resource.RESOURCE_Food;
        public CryptoFloatVar returnRate = 0f;
   }

    public class ArchUpgradeConf: BuildingUpgradeConf {
        public CryptoIntVar dailyReward = 0;
        public CryptoIntVar heroHpBonus = 0;
    }

    public class ArchConf : BuildingConf { 
        public List<ArchUpgradeConf> upgradeData;
    }

    public class AlchemyUpgradeConf: BuildingUpgradeConf {
        public CryptoIntVar housingSpace = 0;
    }

    public class AlchemyConf : BuildingConf {
        public List<AlchemyUpgradeConf> upgradeData;
    }
    
    public class VipShipConf : BuildingConf { 
        public List<BuildingUpgradeConf> upgradeData;
    }

    public class DarkOilUpgradeConf : BuildingUpgradeConf {
        public CryptoIntVar unitProduction = 0;
    }

    public class DarkOilConf : BuildingConf {
        public List<DarkOilUpgradeConf> upgradeData;
    }

    /// <summary>
    /// Extends DefenceUpgradeConf, so each level also carries the base attackValue next to the
    /// singleAttackValue_ fields and multiAttackValue.
    /// </summary>
    public class HellTowerUpgradeConf : DefenceUpgradeConf {
        public CryptoIntVar reloadCost = 0;
        public CryptoIntVar singleAttackValue_0 = 0;
        public CryptoIntVar singleAttackValue_2 = 0;
        public CryptoIntVar singleAttackValue_5 = 0;
        public CryptoIntVar multiAttackValue = 0;
        public Resource reloadType = Resource.RESOURCE_Food;
    }

    /// <summary>
    /// Derives from BuildingConf, not DefenceConf, so it keeps its own copy of the defence fields
    /// and of the lazy avoid list. It has no attackInterval; it uses the two per-mode intervals
    /// instead.
    /// </summary>
    public class HellTowerConf : BuildingConf {
        public CryptoIntVar additionalEffect = 0;
        public CryptoFloatVar attackRange = 0f;
        public CryptoFloatVar forbidRange = 0f;
        public FavoriteTarget favoriteTarget;
        public CryptoFloatVar areaAttackRange = 0f;
        public Targets targets;
        public CryptoIntVar antiArmor = 0;

        public string avoidObjects = string.Empty;
        private List<WOEObjectID> mCnfAvoidObjects;
        public List<WOEObjectID> CnfAvoidObjects { 
            get {
                if (mCnfAvoidObjects == null) mCnfAvoidObjects = SplitIds(avoidObjects);
                return mCnfAvoidObjects;
            }
        }

        public DamageType damageType;
        public int shakeCamera;
        public CryptoIntVar activeTimes = 0;
        public CryptoIntVar multiAttackNum = 0;
        public CryptoFloatVar heroDamageRate = 0f;
        public CryptoFloatVar ironArmyDamageRate = 0f;
        public CryptoFloatVar attackIntervalSingleMode = 0f;
        public CryptoFloatVar attackIntervalMultMode = 0f;
        public CryptoIntVar consumeSpeedSingle = 1;
        public CryptoIntVar consumeSpeedMulti = 1;

        public List<HellTowerUpgradeConf> upgradeData;
    }
    
    public class GuaridianEagleUpgradeConf : DefenceUpgradeConf {
        public Resource reloadType = Resource.RESOURCE_Food;
        public CryptoIntVar reloadCost = 0;
    }

    /// <summary>
    /// Has two ranges, attackRangeGroundAir and attackRangeGround, in place of the single
    /// attackRange the other defence confs use, and no targets field.
    /// </summary>
    public class GuaridianEagleConf : BuildingConf {
        public CryptoIntVar additionalEffect = 0;
        public CryptoFloatVar forbidRange = 0f;
        public FavoriteTarget favoriteTarget;
        public CryptoFloatVar areaAttackRange = 0f;
        public CryptoFloatVar attackInterval = 0f;
        public string avoidObjects = string.Empty;
        private List<WOEObjectID> mCnfAvoidObjects;
        public List<WOEObjectID> CnfAvoidObjects { 
            get {
                if (mCnfAvoidObjects == null) mCnfAvoidObjects = SplitIds(avoidObjects);
                return mCnfAvoidObjects;
            }
        }

        public DamageType damageType;
        public int shakeCamera;
        public CryptoIntVar antiArmor = 0;
        public CryptoIntVar activeTimes = 0;
        public CryptoFloatVar attackRangeGroundAir = 0f;
        public CryptoFloatVar attackRangeGround = 0f;

        public List<GuaridianEagleUpgradeConf> upgradeData;
    }

     
    public class SlimeTowerUpgradeConf : DefenceUpgradeConf {
        public Resource reloadType = Resource.RESOURCE_Food;
        public CryptoIntVar reloadCost = 0;
        public CryptoIntVar reduceSpeed = 0;
        public CryptoIntVar reduceAttackSpeed = 0;
    }

    /// <summary>
    /// Unlike the other confs, targets starts at TARGETS_Air rather than at the enum's default
    /// value.
    /// </summary>
    public class SlimeTowerConf : BuildingConf {
        public CryptoIntVar additionalEffect = 0;
        public Targets targets = Targets.TARGETS_Air;
        public CryptoFloatVar forbidRange = 0f;
        public CryptoFloatVar attackRange = 0f;
        public FavoriteTarget favoriteTarget;
        public CryptoFloatVar areaAttackRange = 0f;
        public CryptoFloatVar attackInterval = 0f;

        public string avoidObjects = string.Empty;
        private List<WOEObjectID> mCnfAvoidObjects;
        public List<WOEObjectID> CnfAvoidObjects { 
            get {
                if (mCnfAvoidObjects == null) mCnfAvoidObjects = SplitIds(avoidObjects);
                return mCnfAvoidObjects;
            }
        }

        public DamageType damageType;
        public int shakeCamera;
        public CryptoIntVar antiArmor = 0;
        public CryptoIntVar activeTimes = 0;
        public CryptoFloatVar attackRangeGroundAir = 0f;

        public CryptoIntVar multiAttackNum = 0;
        public CryptoIntVar consumeSpeedSingle = 1;
        public CryptoFloatVar senseGroundRange = 0f;
        public CryptoFloatVar senseAirRange = 0f;

        public List<SlimeTowerUpgradeConf> upgradeData;
    }

    public class DungeonCastleConf : BuildingConf {
        public CryptoFloatVar attackRange = 0f;
        /// <summary>
        /// A CryptoFloatVar starting at 1, while EmpireCastleConf's requestInterval is a
        /// CryptoIntVar starting at 0, so code reading both must handle the two types.
        /// </summary>
        public CryptoFloatVar requestInterval = 1f;
        public List<BuildingUpgradeConf> upgradeData;
    }   

    public class DungeonHeroRallyConf : BuildingConf {
        public List<BuildingUpgradeConf> upgradeData;
    }
    #endregion
}
