/*
 * Plays a looping arrow animation. The timer wraps to zero once it passes m_Duration, and the
 * normalized time drives the x offset, the x scale and the widget brightness through three curves.
 */
using UnityEngine;

public class TutArrow : MonoBehaviour 
{
	public AnimationCurve m_PositionCurve;
	public AnimationCurve m_ScaleCurve;
	public AnimationCurve m_BrightnessCurve;
	public float m_Duration;

	public UIWidget m_ArrowWidget;

	private float mTime;

	private Transform mTransform;

	void Start()
	{
		mTime = 0;
		mTransform = transform;
	}

	void Update()
	{
		mTime += Time.deltaTime;

		if (mTime > m_Duration)
		{
			mTime = 0;
		}

		// For example, m_Duration 2 and mTime 0.5 give 0.25.
		float time = mTime / m_Duration;

		mTransform.localPosition = new Vector3(m_PositionCurve.Evaluate(time), 0, 0);
		mTransform.localScale = new Vector3(m_ScaleCurve.Evaluate(time), 1, 1);

		m_ArrowWidget.brightness = m_BrightnessCurve.Evaluate(time);
	}
}
