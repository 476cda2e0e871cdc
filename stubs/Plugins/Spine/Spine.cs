// Stand-in for the Spine runtime (Spine.Skeleton, SkeletonData, Animation, AnimationState): data only, nothing is drawn.
// The skeleton data holds the animations (name, duration) read from the skeleton JSON of a SkeletonDataAsset; the
// animation state records the current animation of each track, plays queued ones after the current one ends and
// raises Start when an animation begins.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        internal Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public float Duration { get; private set; }
    }

    public class SkeletonData
    {
        private readonly List<Animation> _animations = new List<Animation>();

        public List<Animation> Animations
        {
            get { return _animations; }
        }

        public Animation FindAnimation(string animationName)
        {
            return _animations.Find(a => a.Name == animationName);
        }
    }

    public class Skeleton
    {
        internal Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; private set; }
        public bool FlipX { get; set; }
        public float R { get; set; } = 1f;
        public float G { get; set; } = 1f;
        public float B { get; set; } = 1f;
        public float A { get; set; } = 1f;

        /// <summary>
        /// Ignores the name; the Spine runtime throws ArgumentException for a skin it cannot find.
        /// </summary>
        public void SetSkin(string skinName)
        {
        }

        public void SetSlotsToSetupPose()
        {
        }
    }

    public class AnimationStateData
    {
        internal AnimationStateData(SkeletonData skeletonData)
        {
            SkeletonData = skeletonData;
        }

        public SkeletonData SkeletonData { get; private set; }
    }

    public class TrackEntry
    {
        internal Animation animation;
        internal bool loop;
        internal float time;
        internal float delay;
        internal TrackEntry next;
    }

    public delegate void StartEndDelegate(AnimationState state, int trackIndex);

    public class AnimationState
    {
        private readonly List<TrackEntry> _tracks = new List<TrackEntry>();

        internal AnimationState(AnimationStateData data)
        {
            Data = data;
        }

        public AnimationStateData Data { get; private set; }

        /// <summary>
        /// Start is the only event here; the Spine runtime's state also raises End, Complete and
        /// Event.
        /// </summary>
        public event StartEndDelegate Start;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { animation = Find(animationName), loop = loop };
            SetCurrent(trackIndex, entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = new TrackEntry { animation = Find(animationName), loop = loop };
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                SetCurrent(trackIndex, entry);
                return entry;
            }
            while (last.next != null) last = last.next;
            last.next = entry;
            entry.delay = delay <= 0f ? delay + last.animation.Duration : delay;
            if (entry.delay < 0f) entry.delay = 0f;
            return entry;
        }

        internal TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < _tracks.Count ? _tracks[trackIndex] : null;
        }

        internal void ClearTrack(int trackIndex)
        {
            if (trackIndex < _tracks.Count) _tracks[trackIndex] = null;
        }

        internal void Update(float delta)
        {
            for (int i = 0; i < _tracks.Count; i++)
            {
                TrackEntry current = _tracks[i];
                if (current == null) continue;
                current.time += delta;
                TrackEntry next = current.next;
                if (next != null && current.time >= next.delay)
                {
                    next.time = current.time - next.delay;
                    SetCurrent(i, next);
                }
            }
        }

        /// <summary>
        /// The Spine runtime throws ArgumentException for an unknown animation name, where this
        /// stub makes a zero-length animation.
        /// </summary>
        private Animation Find(string animationName)
        {
            // an animation the data lacks is still recorded (duration 0), so that a blank placeholder asset plays on
            return Data.SkeletonData.FindAnimation(animationName) ?? new Animation(animationName, 0f);
        }

        private void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (_tracks.Count <= trackIndex) _tracks.Add(null);
            _tracks[trackIndex] = entry;
            if (Start != null) Start(this, trackIndex);
        }
    }
}

namespace Spine.Unity
{
    // Only imported by one game file (AnimationFXShower); the marker keeps the namespace visible to other assemblies.
    internal static class NamespaceMarker
    {
    }
}
