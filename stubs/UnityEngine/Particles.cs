// Stand-in for UnityEngine.ParticleSystem: play/pause/stop state and a clock (non-looping systems end after duration); emits nothing.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool _playing, _paused;
        float _time, _startedAt;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float startSize { get; set; } = 1f;

        public bool isPlaying { get { Tick(); return _playing && !_paused; } }
        public bool isPaused { get { Tick(); return _playing && _paused; } }
        public bool isStopped { get { Tick(); return !_playing; } }

        public float time
        {
            get { Tick(); return _playing && !_paused ? Time.time - _startedAt : _time; }
            set { _time = value < 0f ? 0f : value; _startedAt = Time.time - _time; }
        }

        // A non-looping system stops by itself once its duration has run.
        void Tick()
        {
            if (!_playing || _paused || loop) return;
            if (Time.time - _startedAt >= duration) { _playing = false; _time = 0f; }
        }

        ParticleSystem[] Targets(bool withChildren)
        {
            return withChildren && gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
            {
                ps.Tick();
                if (ps._playing && !ps._paused) continue;
                ps._startedAt = Time.time - ps._time;
                ps._playing = true;
                ps._paused = false;
            }
        }

        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
            {
                ps.Tick();
                if (!ps._playing || ps._paused) continue;
                ps._time = Time.time - ps._startedAt;
                ps._paused = true;
            }
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
            {
                ps._playing = false;
                ps._paused = false;
                ps._time = 0f;
            }
        }

        public bool IsAlive() { return IsAlive(true); }
        /// <summary>
        /// Nothing is emitted, so being alive follows only the play clock, and a non-looping system
        /// stops once its duration has run; in Unity, IsAlive stays true while emitted particles
        /// remain.
        /// </summary>
        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
            {
                ps.Tick();
                if (ps._playing) return true;
            }
            return false;
        }
    }
}
