// Stand-in for the Unity engine: ParticleSystem and ParticleEmitter, which keep their settings and whether
// they play, and emit nothing to be seen.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [System.NonSerialized] bool mPlaying;
        [System.NonSerialized] bool mPaused;
        [System.NonSerialized] float mStartedAt;

        public Color startColor = Color.white;
        public float startLifetime = 5f;
        public float startDelay;
        public float startSize = 1f;
        public float playbackSpeed = 1f;
        public bool enableEmission = true;

        public bool isPlaying { get { return mPlaying && !mPaused && Alive; } }

        public bool isStopped { get { return !mPlaying; } }

        bool Alive { get { return Time.time - mStartedAt < startDelay + startLifetime; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            if (!mPaused) mStartedAt = Time.time;
            mPlaying = true;
            mPaused = false;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            mPlaying = false;
            mPaused = false;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false);
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            mPaused = true;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Pause(false);
        }

        public void Clear() { }

        /// <summary>Whether the system (and, withChildren, those below it) still plays: a played system lives its delay and lifetime.</summary>
        public bool IsAlive(bool withChildren)
        {
            if (mPlaying && Alive) return true;
            if (withChildren) foreach (ParticleSystem p in Children()) if (p.IsAlive(false)) return true;
            return false;
        }

        public bool IsAlive() { return IsAlive(true); }

        ParticleSystem[] Children()
        {
            var all = GetComponentsInChildren<ParticleSystem>(true);
            return System.Array.FindAll(all, p => p != this);
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }
}
