/*
 * Shows one troop type in the training list: its icon, the training resource and cost for the
 * player's level, level stars, and a tip when the troop can't be trained. SetCardData stores the
 * host UI, the data and the listener, renders once and then subscribes to the data's observer.
 * OnDataChanged works out both blocking conditions again on every refresh. OnCardClick, driven by
 * the base touch state machine, forwards to the listener only when neither condition holds, while
 * OnInfoClick goes to the host.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CocUI
{
	public class BarrackTrainSoldierCard : ACustomCard
	{
		public UISprite sprIcon;
		public UILabel  txtTips;

		public UISprite sprTrainType;
		public UILabel txtTrainRes;

		/// <summary>
		/// 星值对象，与士兵等级相关
		/// </summary>
		public GameObject pfbStar;

		private WOEObjectID mArmyId = WOEObjectID.AID_Archer;

		public WOEObjectID ArmyId 
		{ 
			get { return mArmyId; } 
		}

		private List<GameObject> mLvStars;

		private CocData.IntegratedTrainingData mData = null;

		private bool mForbidTrain = false;

		/// <summary>
		/// -1 means no barrack level is required; a positive value is the level to show in the tip.
		/// </summary>
		private int mNeedBarrackLv = -1;	// 需要军营等级

		private IntegratedTrainingUI mGoHost = null;

		private ITouchListener mLister = null;


		public void SetCardData(IntegratedTrainingUI uiHost, CocData.IntegratedTrainingData dt, WOEObjectID id, ITouchListener lstr)
		{
			mGoHost = uiHost;

			mLister = lstr;

			mData = dt;
			mArmyId = id;

			OnDataChanged();

			// 绑定观察者
			SetObserver(mData.Observer);
		}

		public override void OnDataChanged()
		{
			// Inactive cards skip the refresh entirely, so they keep their last blocking flags
			// until a later call.
			if (!gameObject.activeInHierarchy)
			{
				return;
			}

			// 检验军营是否达到等级要求
			CocData.IntegratedTrainingData.CArmyRef armyRef = mData.GetCArmyConf(mArmyId);

			mNeedBarrackLv = -1;
			// Only troops found in mUnavailableList get a level requirement; all others keep -1.
			int ix = mData.mUnavailableList.IndexOf(mArmyId);
			if (ix != -1)
			{
				mNeedBarrackLv = (int)armyRef.armyCfg.barrackLevel;
			}

			// 检测人口是否可以培养
			mForbidTrain = !IntegratedTrainingManager.Instance.IsArmyCanTrain(mArmyId);
			if (mForbidTrain || mNeedBarrackLv > 0)
			{		
				if (mNeedBarrackLv > 0)
				{	
					// 需要升级相应军营等级
					string id = (armyRef.armyCfg.barrackType == WOEBarrackType.Normal)
								? Conf.LangMappingKeys.ITT_LEVELLIMIT : Conf.LangMappingKeys.ITT_DARK_LEVELLIMIT;

					string str = string.Format(id, mNeedBarrackLv);
					txtTips.text = str;
				}
				else
				{	
					// 当前军营不可训练
					txtTips.text = Conf.LangMappingKeys.ITT_NOMORESPACE;
				}
				// Half alpha dims the icon of a blocked troop; the branch below restores full
				// white.
				sprIcon.color = new Color(1f, 1f, 1f, 0.5f);
			}
			else
			{
				sprIcon.color = Color.white;
				txtTips.text = string.Empty;
			}

			// 获取等级数据
			sprIcon.spriteName = armyRef.armyCfg.name;
			sprIcon.MakePixelPerfect();

			int level = PlayerManager.instance.Player.GetSoldierLevel(mArmyId);
			// Clamp to the number of upgrade entries, then make it zero-based: with 5 entries,
			// level 3 gives index 2, level 7 gives 4, and level 0 gives -1, which is raised to 0.
			level = (level <= armyRef.armyCfg.upgradeData.Count) ? level : armyRef.armyCfg.upgradeData.Count;
			// 从0开始计数
			--level;
			if (level < 0)
			{
				level = 0;
			}

			sprTrainType.spriteName = CocUIUtility.ConvertResourceType2Constant(armyRef.armyCfg.upgradeData[level].trainingResource);
			sprTrainType.MakePixelPerfect();

			txtTrainRes.text = armyRef.armyCfg.upgradeData[level].trainingCost.ToString();

			if (mLvStars == null)
			{
				mLvStars = new List<GameObject>();
			}

			// 设置星值
			SoldierCard_Train.SetSoldierStars(pfbStar, mLvStars, level + 1);
		}

		protected override void OnCardClick()
		{
			base.OnCardClick();

			// Same test as in OnDataChanged: a blocked card swallows the tap and never reaches the
			// listener.
			if (mForbidTrain || mNeedBarrackLv > 0)
			{
				return;
			}

			if (mLister != null)
			{
				mLister.OnCardClick(gameObject);
			}
		}

		public void OnInfoClick()
		{
			if (null != mGoHost)
			{
				mGoHost.OnInfoClick(mArmyId);
			}
		}
		
	}
}
