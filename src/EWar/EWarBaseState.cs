/*
 * Polls the active calendar each frame and, once its state equals mNextState, reloads the calendar
 * data and checks again before calling OnEnterNextState once. If the state no longer matches after
 * the reload, it calls OnCalendarDataChanged and resumes polling. Subclasses supply mNextState and
 * the two hooks.
 */
using UnityEngine;

namespace EWar {
	public class EWarBaseState : MonoBehaviour {
		protected enum EWarSK {
			CoolDown,
			UpdateCalendar,
			Check,
			NextState,
			Done
		}

		/// <summary>
		/// Starts at CoolDown, the enum's default value.
		/// </summary>
		protected EWarSK mState;
		protected string mNextState = string.Empty;

		protected virtual void Update() {
			switch (mState) {
			case EWarSK.CoolDown:
				UpdateCoolDown();
				break;
			// Idle until the load callback moves the state to Check.
			case EWarSK.UpdateCalendar:
				break;
			case EWarSK.Check:
				UpdateCheck();
				break;
			case EWarSK.NextState:
				OnEnterNextState();
				mState = EWarSK.Done;
				break;
			case EWarSK.Done:
				break;
			}
		}

		void UpdateCoolDown() {
			var calendar = Gof.Singleton<EWarDataManager>.Instance.ActiveCalendar;

			if (calendar.state.Equals(mNextState)) {
				Gof.Singleton<EWarDataManager>.Instance.LoadUsrEWarCalendarData(OnCalendarReceived);
				mState = EWarSK.UpdateCalendar;
			}
		}

		void OnCalendarReceived() {
			mState = EWarSK.Check;
		}

		void UpdateCheck() {
			var calendar = Gof.Singleton<EWarDataManager>.Instance.ActiveCalendar;
			if (calendar.state.Equals(mNextState)) {
				mState = EWarSK.NextState;
			}
			else {
				OnCalendarDataChanged();
				mState = EWarSK.CoolDown;
			}
		}

		protected virtual void OnEnterNextState() {

		}

		protected virtual void OnCalendarDataChanged() {

		}
	}
}
