/*
 * Holds the player's troop-training state and serializes it under the server key names: a queue of
 * units in training, a list of finished units still waiting for camp room, and the start time of
 * the head unit. InitRuntimeDatas resets the runtime lookups and then calls InitTrainingSettings.
 * That scans the build scene's barracks and dark factories to decide which avatars are unlocked,
 * how many buildings can train each one, and where new units spawn, then totals camp housing and
 * the housing already queued. GetCArmyConf serves per-avatar CArmyRef entries from sBarrackCounts
 * and adds missing ones, so sBarrackCounts must exist before it is called. UploadServerHastable
 * builds a payload only while IsDirty is set, and Notify forwards changes to the lazily created
 * observer.
 */
using System.Collections;
using System.Collections.Generic;
using SgJson;

namespace CocData
{
	public class IntegratedTrainingData
	{
		[ServerName("train_list")]
		public List<ArmyData>	trainList;
		[ServerName("train_complete_list")]
		public List<ArmyData>	completeTrainList;
		/// <summary>
		/// Server time at which the head of trainList began its current unit; the manager
		/// back-dates it when it resumes a partly trained unit.
		/// </summary>
		[ServerName("train_start_time")]
		public CryptoIntVar		trainStartTime = 0;

		/// <summary>
		/// Purchased acceleration; GetAccRatio returns its factor until endTime and 1 otherwise.
		/// </summary>
		public Conf.AccelerateData		acc_data;
		
		/// <summary>
		/// Housing used by every queued and finished-but-unplaced unit, recomputed by
		/// CalculateTrainingSpace.
		/// </summary>
		public CryptoIntVar		trainingSpacing = 0;
		/// <summary>
		/// Always copied from totalCampSpacing, so training capacity equals camp capacity.
		/// </summary>
		public CryptoIntVar		trainingTotalSpacing = 0;
		public CryptoIntVar		occupiedCampSpacing = 0;
		public CryptoIntVar		totalCampSpacing = 0;

		/// <summary>
		/// Both points stay MapPos.Null until CalculateBarrackCounts copies the first building's
		/// birthPoint, and they are never reset, so the first value found stays in use.
		/// </summary>
		public MapPos		normalBirthPoint = MapPos.Null;
		public MapPos		darkBirthPoint = MapPos.Null;

		//WOE support
		Gof.WoeObserverProxy	mObserver;

		public IntegratedTrainingData()
		{
			trainList = new List<ArmyData>();
			completeTrainList = new List<ArmyData>();
		}

		public Gof.WoeObserverProxy Observer
		{
			get
			{
				if(null == mObserver)
				{
					mObserver = Gof.WoeObserverProxy.NewInstance();
				}
				return mObserver;
			}
		}

		public void Notify()
		{
			Observer.OnDataChanged();
		}


		//data container support
		public List<WOEObjectID> mAvailableList;
		public List<WOEObjectID> mUnavailableList;

		/// <summary>
		/// Cache of CArmyRef keyed by avatar id, filled by CalculateBarrackCounts and on demand by
		/// GetCArmyConf.
		/// </summary>
		public Dictionary<WOEObjectID, CArmyRef> sBarrackCounts;

		bool	mIsDirty;
		public bool IsDirty
		{
			get
			{
				return mIsDirty;
			}
			set
			{
				mIsDirty = value;
			}
		}
		public Hashtable	UploadServerHastable
		{
			get
			{
				// Returning null when nothing changed lets callers skip the upload; the keys below
				// match the ServerName attributes on the fields.
				if(!mIsDirty)
				{
					return null;
				}
				Hashtable	tmptable = new Hashtable();
				//serialize starttime
				int idst = (int)trainStartTime;
				tmptable.Add("train_start_time", idst);

				ArrayList	tmpList = SgJson.JsonDataReflector.Instance.getArrayFromGenericObject(trainList);
				tmptable.Add("train_list", tmpList);

				tmpList = SgJson.JsonDataReflector.Instance.getArrayFromGenericObject(completeTrainList);
				tmptable.Add("train_complete_list", tmpList);

				return tmptable;
			}
		}

		/// <summary>
		/// Example: with factor 2 and endTime 1000, curTime 999 gives 2 and curTime 1000 gives 1;
		/// with no acc_data the ratio is always 1.
		/// </summary>
		public int	GetAccRatio(int curTime)
		{
			if(null == acc_data)
			{
				return 1;
			}
			if(curTime < acc_data.endTime)
			{
				return acc_data.factor;
			}
			return 1;
		}
		
		public void	InitRuntimeDatas()
		{
			if(null == sBarrackCounts)
			{
				sBarrackCounts = new Dictionary<WOEObjectID, IntegratedTrainingData.CArmyRef>();
			}
			else
			{
				sBarrackCounts.Clear();
			}

			if(null == mAvailableList)
			{
				mAvailableList = new List<WOEObjectID>();
			}
			else
			{
				mAvailableList.Clear();
			}

			if(null == mAvailableList)
			{
				mAvailableList = new List<WOEObjectID>();
			}
			else
			{
				mAvailableList.Clear();
			}

			// Runs after the collections exist, because CalculateBarrackCounts returns early while
			// sBarrackCounts is null.
			InitTrainingSettings();
		}

		public void	InitTrainingSettings()
		{
			// Camp space is computed before training space because CalculateTrainingSpace copies
			// totalCampSpacing.
			CalculateBarrackCounts();			
			CalculateMilitaryCampSpace();
			CalculateTrainingSpace();
		}

		void	CalculateBarrackCounts()
		{
			if(null == sBarrackCounts)
			{
				return;
			}
			sBarrackCounts.Clear();

			List<WOEObject> barracks;
			barracks = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_Barracks);
			int	maxBarLvl = 0;
			// The foreach casts each element to TrainingBuilding, so any other building type in
			// the list throws InvalidCastException.
			foreach(TrainingBuilding bud in barracks)
			{
				if(maxBarLvl < bud.level)
				{
					maxBarLvl = bud.level;
				}
				//this action is strange, but not old any more
				if(null != bud && MapPos.Null == normalBirthPoint)
				{
					normalBirthPoint = bud.birthPoint;
				}
			}

			List<WOEObject> darks;
			darks = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_DarkOilFactory);
			int	maxDarkLvl = 0;
			foreach(TrainingBuilding bud in darks)
			{
				if(maxDarkLvl < bud.level)
				{
					maxDarkLvl = bud.level;
				}

				//this action is strange, but not old any more
				if(null != bud && MapPos.Null == darkBirthPoint)
				{
					darkBirthPoint = bud.birthPoint;
				}
			}

			mAvailableList = new List<WOEObjectID>();
			mUnavailableList = new List<WOEObjectID>();
			foreach(Conf.ShopItemBaseConf conf in Conf.BaseConf<Conf.ShopItemConfManager>.Instance.cnf_avatars)
			{				
				// Disabled shop entries are skipped entirely, so they land in neither list and get
				// no cache entry here.
				if(conf.enable <= 0)
				{
					continue;
				}
				Conf.AvatarConf dt = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf (conf.m_Id);
				CArmyRef cRef = null;
				if(WOEBarrackType.Normal == dt.barrackType)
				{
					// Example: if the best barracks is level 5 and the avatar needs 6, it goes to
					// mUnavailableList but still gets a CArmyRef, because GetAvailableBarracks
					// never returns less than 1.
					if(maxBarLvl >= (int)dt.barrackLevel)
					{
						mAvailableList.Add(conf.m_Id);
					}
					else
					{
						mUnavailableList.Add(conf.m_Id);
					}

					int barCount = GetAvailableBarracks(barracks, dt);
					cRef = new CArmyRef();
					cRef.barrackCount = barCount;
				}
				else if(WOEBarrackType.BlackIron == dt.barrackType)
				{
					if(maxDarkLvl >= (int)dt.barrackLevel)
					{
						mAvailableList.Add(conf.m_Id);
					}
					else
					{
						mUnavailableList.Add(conf.m_Id);
					}

					int barCount = GetAvailableBarracks(darks, dt);
					cRef = new CArmyRef();
					cRef.barrackCount = barCount;
				}

				// Avatars of any other barrack type leave cRef null and are not cached here;
				// cached entries have their training time computed at once.
				if(null != cRef && cRef.barrackCount > 0)
				{
					cRef.armyCfg = dt;
					cRef.CalculateTrainingTime();
					// Dictionary.Add throws if two enabled shop entries resolve to the same dt.id,
					// since the dictionary was cleared above.
					sBarrackCounts.Add(dt.id, cRef);
				}
			}
		}

		//Calculate all space
		public void	CalculateSoldierSpaces()
		{
			CalculateMilitaryCampSpace();
			CalculateTrainingSpace();
		}

		void	CalculateMilitaryCampSpace()
		{
			List<MilitaryCamp> camps = WOECamera.instance.buildSceneManager.militaryCampList;
			totalCampSpacing = 0;
			occupiedCampSpacing = 0;
			foreach(MilitaryCamp camp in camps)
			{
				occupiedCampSpacing += camp.curHoused;
				totalCampSpacing += camp.housingSpace;
			}
		}

		void	CalculateTrainingSpace()
		{
			trainingSpacing = 0;
			foreach(ArmyData aDt in completeTrainList)
			{
				WOEObjectID aId = (WOEObjectID)aDt.avatar_id;
				Conf.AvatarConf aCfg = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(aId);
				// Example: an entry of 3 units with housing 5 adds 15.
				trainingSpacing += aDt.num * aCfg.housingSpace;
			}
			foreach(ArmyData aDt in trainList)
			{
				WOEObjectID aId = (WOEObjectID)aDt.avatar_id;
				Conf.AvatarConf aCfg = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(aId);
				trainingSpacing += aDt.num * aCfg.housingSpace;
			}

			trainingTotalSpacing = totalCampSpacing;
		}

		public CArmyRef	GetCArmyConf(int iid)
		{
			WOEObjectID aid = (WOEObjectID)iid;
			return GetCArmyConf(aid);
		}

		/// <summary>
		/// On a cache miss the entry is built and stored without computing training time;
		/// TrainingTime computes it on first read, because mTrainingTime starts at -1.
		/// </summary>
		public CArmyRef	GetCArmyConf(WOEObjectID aid)
		{
			CArmyRef cRef = null;
			if(sBarrackCounts.ContainsKey(aid))
			{
				return sBarrackCounts[aid];
			}

			if(null == cRef)
			{
				cRef = new CArmyRef();
				cRef.armyCfg = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(aid);
				cRef.barrackCount = GetAvailableBarracks(cRef.armyCfg);
				sBarrackCounts.Add(aid, cRef);
			}

			return cRef;
		}

		/// <summary>
		/// aCfg must be Normal or BlackIron; for any other type barracks stays null and the
		/// counting overload throws on the foreach.
		/// </summary>
		int	GetAvailableBarracks(Conf.AvatarConf aCfg)
		{
			List<WOEObject> barracks = null;
			if(WOEBarrackType.Normal == aCfg.barrackType)
			{
				barracks = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_Barracks);
			}
			else if(WOEBarrackType.BlackIron == aCfg.barrackType)
			{
				barracks = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_DarkOilFactory);
			}

            int bNum = GetAvailableBarracks(barracks, aCfg);
            return bNum;
		}

        /// <summary>
        /// Counts the non-null buildings at or above the required level, with a floor of 1.
        /// Example: levels 3, 5 and 7 with a requirement of 5 give 2; levels 1 and 2 give 1.
        /// </summary>
        int GetAvailableBarracks(List<WOEObject> barracks, Conf.AvatarConf dt)
        {
            int bNum = 0;

            foreach (TrainingBuilding bud in barracks)
            {
                if (null == bud)
                {
                    continue;
                }
                else if (bud.level >= (int)dt.barrackLevel)
                {
                    ++bNum;
                }
            }
            if (bNum <= 0)
            {
                bNum = 1;
            }
            return bNum;
        }

        /// <summary>
        /// Pairs an avatar config with its count of eligible buildings and caches the training time
        /// that GetTrainingTime returns for that pair.
        /// </summary>
        public class CArmyRef
		{
			public Conf.AvatarConf	armyCfg;
			public CryptoIntVar		barrackCount = 0;
			public CArmyRef(){}
			
			/// <summary>
			/// -1 marks "not computed yet".
			/// </summary>
			CryptoIntVar		mTrainingTime = -1;
			public void		CalculateTrainingTime()
			{
				mTrainingTime = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetTrainingTime(armyCfg.id, barrackCount);
			}

			/// <summary>
			/// The value is cached, so if barrackCount changes, CalculateTrainingTime must be
			/// called again or the old time stays.
			/// </summary>
			public int		TrainingTime
			{
				get
				{
					if(mTrainingTime < 0)
					{
						CalculateTrainingTime();
					}
					return mTrainingTime;
				}
			}
		}
	}
}
