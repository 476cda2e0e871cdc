// Stand-in for UnityEngine animation components (Animation, Animator): play state only, nothing animates.
namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public sealed class Animator : Behaviour { }
}
