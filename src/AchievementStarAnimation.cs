/*
 * Fades and zooms a star sprite in over m_Duration seconds. Play caches the transform, sprite and
 * starting scale, zeroes alpha and enables the component. Update then raises alpha linearly and
 * scales by m_ZoomCurve, and at the end restores full alpha and the original scale and disables
 * itself.
 */
using UnityEngine;

public class AchievementStarAnimation : MonoBehaviour 
{	
	public float m_Duration = 0;
	public AnimationCurve m_ZoomCurve = new AnimationCurve( new Keyframe( 0, 0 ), new Keyframe( 1, 0 ) );

	private Vector3 mTargetStarScale;

	private float mTime = 0;

	private Transform mTransform = null;
	private UISprite mSprite = null;
	
	/**
	 * Api
	 * 
	 * */
	public void Play()
	{
		// mTime is never reset after a run, so later calls return here.
		if( 0 < mTime) return;
		
		if( null == mTransform )
		{
			mTransform = transform;
			mSprite = GetComponent<UISprite>();
			mTargetStarScale = transform.localScale;
		}

		mTime = 0;

		mSprite.alpha = 0.0f;
		enabled = true;
		
	}
	
	private void Update()
	{
		mTime += Time.deltaTime;		
		
		if( mTime < m_Duration )
		{
			float lT = mTime / m_Duration;
			float lScale = m_ZoomCurve.Evaluate( lT );
			
			mSprite.alpha = lT;
			mTransform.localScale = new Vector3( lScale * mTargetStarScale.x, lScale * mTargetStarScale.y, 1.0f );
		}
		else
		{
			mSprite.alpha = 1.0f;
			mTransform.localScale = mTargetStarScale;
            enabled = false;
        }
	}
}
