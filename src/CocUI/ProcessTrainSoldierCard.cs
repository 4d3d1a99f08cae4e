/*
 * Shows one queued or finished troop batch: its icon and count. The batch at the head of the
 * training queue also gets a progress bar and countdown, refreshed every rDuration seconds.
 * SetCardData stores the data and the completion flag, renders once and then adds itself as an
 * observer of that ArmyData. ClearObserver, which also runs on destroy, removes it. OnTopClick
 * asks the training manager to move this batch to the top, and OnCardClick passes taps to the
 * listener.
 */
using System;
using UnityEngine;
using Gof;

namespace CocUI
{
	public class ProcessTrainSoldierCard : MonoBehaviour, IWoeObserver
	{
		public float rDuration = 0.5f; // 0.5s

		public UISprite sprIcon;

		public UILabel  txtNumber;

		public UILabel  txtLeftTime;

		public UIFilledSprite sprBarProg;

		public GameObject btnTop;

		private ArmyData mData = null;

		private bool mIsComplete = false;

		private float mRefreshTime = 0.0f;

		private ITouchListener mLister = null;


		public ArmyData Data
		{
			get
			{
				return mData;
			}
		}

		public void OnTopClick()
		{
			if (mData == null)
			{
				return;
			}

			IntegratedTrainingManager.Instance.SetCompleteArmyDataToTop(mData);
		}

		void OnDestroy()
		{
			ClearObserver();
		}
		
		public void ClearObserver()
		{
			if (mData != null)
			{
				mData.Observer.RemoveObserver(this);
			}
			mData = null;
		}
		
		public void SetCardData(ArmyData dt, ITouchListener lstr, bool isComplete)
		{
			mLister = lstr;

			mData = dt;
			
			mIsComplete = isComplete;

			OnDataChanged();
			
			mData.Observer.AddObserver(this);
		}

		public void OnDataChanged()
		{
			if (mData == null)
			{
				return ;
			}

			// 数量
			if (mData.num > 0)
			{
				txtNumber.text = "x" + mData.num;
			}
			else
			{
				txtNumber.text = string.Empty;
			}

			// 完成按钮
			btnTop.SetActive(false);

			// 获取士兵等级信息
			WOEObjectID id = (WOEObjectID)mData.avatar_id;
            var avatarconf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(id);
            sprIcon.spriteName = avatarconf.name;
			sprIcon.MakePixelPerfect();

			CocData.IntegratedTrainingData integratedData = IntegratedTrainingManager.Instance.Data;

			if (mIsComplete)
			{
				btnTop.SetActive(true);
				SetLeftTime(false);
			}
			if (integratedData.trainList.Count <= 0)
			{
				return ;
			}
			
			// The head of the queue is left for Update, which turns its bar on at the next refresh
			// tick.
			if (integratedData.trainList[0] == mData)
			{
				return;
			}
			
			// Cards waiting behind the head show the bar container with an empty time text.
			if (mIsComplete == false)
			{
				SetLeftTime(true);
			}
		}

		public void OnCardClick()
		{
			if (mLister != null)
			{
				mLister.OnCardClick(gameObject);
			}
		}

		protected void Update()
		{
			CocData.IntegratedTrainingData integratedData = IntegratedTrainingManager.Instance.Data;

			if (integratedData.trainList.Count <= 0)
			{
				return ;
			}

			WOEObjectID id = (WOEObjectID)mData.avatar_id;

			var armyData = integratedData.GetCArmyConf(id);

			if (mData == integratedData.trainList[0])
			{
				mRefreshTime += Time.deltaTime;
				// Throttles the bar and text update to once per rDuration (0.5 s by default)
				// rather than every frame.
				if (mRefreshTime < rDuration)
				{
					return;
				}
				SetLeftTime(true);
				// Subtracting keeps the leftover time, so ticks stay about rDuration apart even
				// when frame times vary.
				mRefreshTime -= rDuration;
				
				// Left time is cut to whole seconds and divided by the full training time: 30 s
				// left of 120 s gives fillAmount 0.25, so the bar empties as training nears its
				// end.
				int leftTime = (int)mData.leftTime;
				float progress = (float)leftTime;
				progress /= armyData.TrainingTime;
				
				sprBarProg.fillAmount = progress;

				txtLeftTime.text = WOEUtility.ConvertToString(leftTime);
			}			
		}

		/// <summary>
		/// The argument only toggles the progress bar's parent; the text depends on mIsComplete,
		/// not on the argument.
		/// </summary>
		private void SetLeftTime(bool bFinished)
		{
			sprBarProg.transform.parent.gameObject.SetActive(bFinished);
			if (mIsComplete)
			{
				txtLeftTime.text = Conf.LangMappingKeys.New_Barrack_info6;
			}
			else
			{
				txtLeftTime.text = string.Empty;
			}
		}
	}
}
