/*
 * Animates a tutorial speaker portrait and a speech bubble as two chained state machines. The
 * portrait slides in along x, and only once it has finished does the bubble scale up with the
 * pending text; hiding closes the bubble first and then slides the portrait out. ShowText and
 * HideAll only store or clear the pending text and redirect states, and Update does the animating,
 * so callers poll IsBegin and IsEnd to learn when a transition has finished. Start resets the
 * pending text to null, so text passed to ShowText before Start is lost.
 */
using UnityEngine;

public class TutDialog : MonoBehaviour 
{
	/// <summary>
	/// Both machines share this enum: Begin is hidden at rest, Forward plays the curve in, Backward
	/// plays it out, and End holds the fully shown pose.
	/// </summary>
	private enum Status
	{
		Begin		= 0,
		Forward		= 1,
		Backward	= 2,
		End			= 3,
	}

	public enum Mode
	{
		Left		= 0,
		Right		= 1,
	}
	public Mode m_Mode;

	public Transform m_People;
	public Transform m_PeopleBackground;
	public Transform m_Dialog;
	public Transform m_DialogBackground;
	public UILabel m_DialogLabel;

	public AnimationCurve m_PeopleAnimationCurve;
	public float m_PeopleAnimationDuration;

	public AnimationCurve m_DialogAnimationCurve;
	public float m_DialogAnimationDuration;

	private Status mPeopleStatus;
	private float mPeopleAnimationTime;
	private GameObject mPeopleRoot;

	private Status mDialogStatus;
	private float mDialogAnimationTime;
	private GameObject mDialogRoot;

	private string mReadyString;

	private float mPeopleBeginPositionX;
	private float mPeopleDeltaPositionX;

	private float mDialogTextSize;
	private float mDialogTextLowerInterval;
	private float mDialogTextUpperInterval;
	private float mDialogBackgroundWidth;

	void Start()
	{
		Vector3 peoplePosition = m_People.localPosition;
		Vector3 peopleBgPosition = m_PeopleBackground.localPosition;
		Vector3 peopleBgScale = m_PeopleBackground.localScale;

		switch (m_Mode)
		{
		case Mode.Left:
			
			// The portrait starts beyond its background's left edge, and the delta brings it back
			// to x 0; for example, background x 20 with scale 300 gives a start of -320 and a
			// delta of 320.
			mPeopleBeginPositionX = -(peopleBgPosition.x + peopleBgScale.x);
			mPeopleDeltaPositionX = -mPeopleBeginPositionX;

			break;
		case Mode.Right:
			
			// Mirrors the Left case: background x -20 with scale 300 gives a start of 320 and a
			// delta of -320, again ending at x 0.
			mPeopleBeginPositionX = peopleBgScale.x - peopleBgPosition.x;
			mPeopleDeltaPositionX = -mPeopleBeginPositionX;

			break;
		default:
			break;
		}

		Transform labelTransform = m_DialogLabel.transform;
		Vector3 textTransformPos = labelTransform.localPosition;
		Vector3 textTransformScale = labelTransform.localScale;

		Vector3 textBgTransformPos = m_DialogBackground.localPosition;
		Vector3 textBgTransformScale = m_DialogBackground.localScale;

		// These gaps and this width are read once from the scene layout and reused in
		// CheckDialogStatus to size the bubble background for each new text.
		switch (m_Mode)
		{
		case Mode.Left:

			mDialogTextSize = textTransformScale.y;
			mDialogTextLowerInterval = textTransformPos.y - textBgTransformPos.y;
			mDialogTextUpperInterval = textTransformPos.x - textBgTransformPos.x;
			mDialogBackgroundWidth = textBgTransformScale.x;

			break;
		case Mode.Right:

			mDialogTextSize = textTransformScale.y;
			mDialogTextLowerInterval = textTransformPos.y - textBgTransformPos.y;
			mDialogTextUpperInterval = textBgTransformScale.x + textTransformPos.x + textBgTransformPos.x;
			mDialogBackgroundWidth = textBgTransformScale.x;

			break;
		default:
			break;
		}

		mPeopleAnimationTime = 0.0f;
		// The portrait waits at its start position with its root hidden, and the bubble waits
		// hidden at 0.01 scale.
		m_People.localPosition = new Vector3(mPeopleBeginPositionX, 0, 0);
		mPeopleRoot = m_PeopleBackground.gameObject;
		mPeopleRoot.SetActive(false);
		mPeopleStatus = Status.Begin;

		mDialogAnimationTime = 0.0f;
		m_Dialog.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		mDialogRoot = m_Dialog.gameObject;
		mDialogRoot.SetActive(false);
		mDialogStatus = Status.Begin;

		mReadyString = null;
	}

	void Update()
	{
		// Only the portrait machine is driven here; while it is in End it advances the bubble
		// machine.
		CheckPeopleStatus();
	}

	private void CheckPeopleStatus()
	{
		switch (mPeopleStatus)
		{
		case Status.Begin:

			// Pending text starts the slide-in; otherwise a root still active after Backward is
			// hidden here, one frame after the slide-out finishes.
			if (mReadyString != null)
			{
				mPeopleStatus = Status.Forward;
				mPeopleRoot.SetActive(true);
			}
			else if (true == mPeopleRoot.activeSelf)
			{
				mPeopleRoot.SetActive(false);
			}

			break;
		case Status.Forward:

			mPeopleAnimationTime += Time.deltaTime;

			// Clamping the timer and snapping the position makes the final x exactly start plus
			// delta, whatever value the curve has at its end.
			if (mPeopleAnimationTime >= m_PeopleAnimationDuration)
			{
				mPeopleAnimationTime = m_PeopleAnimationDuration;

				float nx = mPeopleBeginPositionX + mPeopleDeltaPositionX;
				m_People.localPosition = new Vector3(nx, 0, 0);

				mPeopleStatus = Status.End;
			}
			else
			{
				float t = mPeopleAnimationTime / m_PeopleAnimationDuration;

				float nx = mPeopleBeginPositionX + m_PeopleAnimationCurve.Evaluate(t) * mPeopleDeltaPositionX;
				m_People.localPosition = new Vector3(nx, 0, 0);
			}

			break;
		case Status.Backward:

			// Backward counts the same timer down, so a reversal in mid-slide continues from the
			// current point instead of restarting.
			mPeopleAnimationTime -= Time.deltaTime;

			if (mPeopleAnimationTime <= 0)
			{
				mPeopleAnimationTime = 0;

				m_People.localPosition = new Vector3(mPeopleBeginPositionX, 0, 0);

				mPeopleStatus = Status.Begin;
			}
			else
			{
				float t = mPeopleAnimationTime / m_PeopleAnimationDuration;

				float nx = mPeopleBeginPositionX + m_PeopleAnimationCurve.Evaluate(t) * mPeopleDeltaPositionX;
				m_People.localPosition = new Vector3(nx, 0, 0);
			}

			break;
		case Status.End:

			// With the portrait fully in, the bubble machine runs until it sends the portrait
			// back.
			CheckDialogStatus();

			break;
		default:
			break;
		}
	}

	private void CheckDialogStatus()
	{
		switch (mDialogStatus)
		{
		case Status.Begin:

			if (mReadyString != null)
			{
				m_DialogLabel.text = mReadyString;
				// The background height is the two stored gaps plus the label height; for example,
				// gaps 10 and 12 with relativeSize.y 3 and text size 24 give 10 + 12 + 72 = 94.
				m_DialogBackground.localScale = new Vector3(mDialogBackgroundWidth, mDialogTextLowerInterval + mDialogTextUpperInterval + m_DialogLabel.relativeSize.y * mDialogTextSize, 1);

				mDialogStatus = Status.Forward;
				mDialogRoot.SetActive(true);

				// The text is consumed here, so each ShowText lays out the bubble only once.
				mReadyString = null;
			}
			else
			{
				// Reaching Begin with no pending text means a hide was requested, so the portrait
				// starts sliding out.
				mPeopleStatus = Status.Backward;
				mDialogRoot.SetActive(false);
			}

			break;

		case Status.Forward:

			mDialogAnimationTime += Time.deltaTime;

			if (mDialogAnimationTime >= m_DialogAnimationDuration)
			{
				mDialogAnimationTime = m_DialogAnimationDuration;

				m_Dialog.localScale = new Vector3(1, 1, 1);

				mDialogStatus = Status.End;
			}
			else
			{
				float t = mDialogAnimationTime / m_DialogAnimationDuration;

				float v = m_DialogAnimationCurve.Evaluate(t);
				m_Dialog.localScale = new Vector3(v, v, 1);
			}

			break;

		case Status.Backward:

			mDialogAnimationTime -= Time.deltaTime;

			if (mDialogAnimationTime <= 0)
			{
				mDialogAnimationTime = 0;

				// Once the bubble has shrunk, the next frame's Begin case either shows newer
				// pending text or retracts the portrait.
				m_Dialog.localScale = new Vector3(0.01f, 0.01f, 0.01f);

				mDialogStatus = Status.Begin;
			}
			else
			{
				float t = mDialogAnimationTime / m_DialogAnimationDuration;

				float v = m_DialogAnimationCurve.Evaluate(t);
				m_Dialog.localScale = new Vector3(v, v, 1);
			}

			break;

		case Status.End:

			break;
		default:
			break;
		}
	}


	/// <summary>
	/// Update picks up the text later: a retracting portrait is turned around, and an open or
	/// opening bubble is shrunk first, so the new text appears after those animations.
	/// </summary>
	public void ShowText(string text)
	{
		mReadyString = text;

		switch (mPeopleStatus)
		{
		case Status.Begin:break;

		case Status.Forward:break;

		case Status.Backward:mPeopleStatus = Status.Forward;break;

		case Status.End:

			switch (mDialogStatus)
			{
			case Status.Begin:break;

			case Status.Forward: mDialogStatus = Status.Backward;break;

			case Status.Backward:break;

			case Status.End: mDialogStatus = Status.Backward;break;
			default:
				break;
			}

			break;

		default:break;
		}
	}

	public void HideAll()
	{
		// Clearing the text makes the Begin states retract instead of show; a sliding-in portrait
		// reverses at once, and an open bubble closes before the portrait leaves.
		mReadyString = null;

		switch (mPeopleStatus)
		{
		case Status.Begin:break;

		case Status.Forward:mPeopleStatus = Status.Backward;break;

		case Status.Backward:break;

		case Status.End:

			switch (mDialogStatus)
			{
			// The bubble is already closed while the portrait is shown, so the portrait is sent
			// back directly.
			case Status.Begin:mPeopleStatus = Status.Backward;break;

			case Status.Forward:mDialogStatus = Status.Backward;break;

			case Status.Backward:break;

			case Status.End:mDialogStatus = Status.Backward;break;
			default:
				break;
			}

			break;

		default:
			break;
		}
	}

	/// <summary>
	/// True only while the bubble is fully open.
	/// </summary>
	public bool IsEnd
	{
		get
		{
			return mDialogStatus == Status.End;
		}
	}

	/// <summary>
	/// True once the portrait has fully slid out; its root is hidden on the following Update.
	/// </summary>
	public bool IsBegin
	{
		get
		{
			return mPeopleStatus == Status.Begin;
		}
	}
}
