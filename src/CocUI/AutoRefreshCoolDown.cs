/*
 * Keeps a label showing time elapsed since a start time, or time left until an end time, measured
 * against server time. The setter called last picks the mode. Starting one second after Start,
 * each refresh writes the prefix plus converted seconds and starts a new coroutine delayed by
 * LeftGapTime.
 */
using UnityEngine;
using System.Collections;

namespace CocUI
{
	public class AutoRefreshCoolDown : MonoBehaviour 
	{
		int mStartTime;
		int mEndTime;
		UILabel mTxtTime;
		bool mIsCd = false;
		string mPreTxt = string.Empty;

		/// <summary>
		/// Reuses a component already on the label, so repeated calls never add a second one.
		/// </summary>
		public static AutoRefreshCoolDown AddCoolDown(UILabel lbl)
		{
			var autoRefresh = lbl.GetComponent<AutoRefreshCoolDown>();
			if(null == autoRefresh)
			{
				autoRefresh = lbl.gameObject.AddComponent<AutoRefreshCoolDown>();
			}
			return autoRefresh;
		}
		
		public void SetStartTime(int time)
		{
			mStartTime = time;
			mIsCd = false;		
		}

		public void SetEndTime(int time)
		{
			mEndTime = time;
			mIsCd = true;		
		}
		
		/// <summary>
		/// Falls back to the UILabel on this object; must run before the first refresh, which
		/// writes to mTxtTime.
		/// </summary>
		public void SetPreText(string preTxt, UILabel time = null)
		{
			mPreTxt = preTxt;
			mTxtTime = time;
			if(null == mTxtTime)
			{
				mTxtTime = GetComponent<UILabel>();
			}
		}
		
		// Use this for initialization
		void Start () {
			StartCoroutine(AsyncRefreshTime(1.0f));
		}
	
		IEnumerator AsyncRefreshTime(float delay)
		{
			yield return new WaitForSeconds(delay);
			
			int curTime = DalteRen.instance.GetIntServerTime();
			int seconds = curTime - mStartTime;
			if(mIsCd)
			{
				seconds = mEndTime - curTime;
			}
			mTxtTime.text = mPreTxt + WOEUtility.ConvertToString(seconds);
			delay = LeftGapTime;
			StartCoroutine(AsyncRefreshTime(delay));
		}
		
		float LeftGapTime{
			get{
				int curTime = DalteRen.instance.GetIntServerTime();
				int seconds = 1;
				if(mIsCd)
				{
					seconds = mEndTime - curTime;
				}
				else
				{
					seconds = curTime - mStartTime;
				}
				
				// Over a day away, refresh hourly; over an hour, each minute; otherwise each
				// second, so 90000 seconds gives a 3600-second gap.
				if(seconds > 60*60*24)
				{
					return 60*60;
				}
				else if(seconds > 60*60)
				{
					return 60;
				}
				else
				{
					return 1;
				}
			}
		}
	}
}
