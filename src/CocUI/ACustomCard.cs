/*
 * Turns press, drag and click callbacks into a small touch state machine that Update advances each
 * frame, calling the virtual OnCardClick for subclasses. A short click fires once. Holding past
 * multiThreshold fires once and then repeats every multiPressTime seconds until release. The card
 * can also register itself as an observer with a WoeObserverProxy, and OnDestroy removes it.
 */
using UnityEngine;
using Gof;

namespace CocUI
{
	// 特殊的自定义卡片基类
	public class ACustomCard : MonoBehaviour, IWoeObserver
	{
		/// <summary>
		/// Update acts only on Pressed, Continues and Click; the other states leave the card idle.
		/// </summary>
		protected  enum TouchSK { None, Pressed, Continues, Dragging, Click, Done }

		// 长按进入连续模式的阀值时间
		public float multiThreshold = 0.3f;

		// 连续进行时的执行进行的阀值时间
		public float multiPressTime = 1.0f;
	
		private WoeObserverProxy mProxy = null;

		private float mElapseTime = 0.0f;

		/// <summary>
		/// Set once a hold has fired, so the click callback that follows the release doesn't fire a
		/// second time.
		/// </summary>
		private bool mLongPressed = false;

		protected TouchSK mState = TouchSK.None;
		
		protected virtual void OnDestroy()
		{
			ClearObserver();
		}
		
		public void ClearObserver()
		{
			if (mProxy != null)
			{
				mProxy.RemoveObserver(this);
			}
			mProxy = null;
		}
		
		public void SetObserver(WoeObserverProxy pxy)
		{
			mProxy = pxy;
			
			if (mProxy != null)
			{
				mProxy.AddObserver (this);
			}
		}

		public void OnPress(bool isPress)
		{
	        if (isPress == true)
	        {
	            mElapseTime = 0;
	            mLongPressed = false;
	            mState = TouchSK.Pressed; 
	        }
			else
			{
				// Release moves to Done, which ends any repeat loop in Update.
				mState = TouchSK.Done;
			}
		}

		public void OnDrag(Vector2 delta)
		{
			// Dragging is not handled by Update, so a drag cancels the pending long press and any
			// repeat.
			mState = TouchSK.Dragging;
		}

		public void OnClick()
		{
			if (mLongPressed)
			{
				return;
			}
			mState = TouchSK.Click;
		}

		protected virtual void Update()
		{
	        switch (mState)
	        {
	        case TouchSK.Pressed:
	            mElapseTime += Time.deltaTime;
	            if (mElapseTime > multiThreshold)
	            {
	                mElapseTime = 0;
	                OnCardClick();
	                mLongPressed = true;
	                mState = TouchSK.Continues;
	            }
	            break;

			case TouchSK.Continues:
	            mElapseTime += Time.deltaTime;
	            if (mElapseTime > multiPressTime)
	            {
	                // Subtracting keeps the overshoot: with multiPressTime 1.0 and 1.02 s elapsed,
	                // 0.02 s counts toward the next repeat.
	                mElapseTime -= multiPressTime;
	                OnCardClick();             
	            }
	            break;
	        case TouchSK.Click:
	            OnCardClick();
	            mState = TouchSK.Done;
	            break;
	        default:
	            break;
	        }
		}
		
		protected virtual void OnCardClick()
		{
			
		}
		
		public virtual void OnDataChanged()
		{
		}
		
	}
}
