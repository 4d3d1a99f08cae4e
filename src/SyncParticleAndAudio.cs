/*
 * Plays a named sound effect once each time this object's particle system goes from stopped to
 * playing. It also plays once on the first update when the system was already playing at Start.
 */
using UnityEngine;

public class SyncParticleAndAudio : MonoBehaviour
{
	public string m_AudioName;

	private ParticleSystem mPS;
	private bool mIsPlayingLastFrame;
	private bool mPlayAudio;

	void Start()
	{
		mPS = GetComponent< ParticleSystem >();
		mIsPlayingLastFrame = mPS.isPlaying;
		mPlayAudio = mIsPlayingLastFrame;
	}

	void Update()
	{
		bool playing = mPS.isPlaying;
		// Only the stopped-to-playing edge sets the flag, so a system that keeps playing does not
		// replay the sound every frame.
		if ( !mPlayAudio && playing && !mIsPlayingLastFrame )
		{
			mPlayAudio = true;
		}
		mIsPlayingLastFrame = playing;

		if ( mPlayAudio )
		{
			CocMusicManager.instance.PlaySE( m_AudioName );
			mPlayAudio = false;
		}
	}
}
