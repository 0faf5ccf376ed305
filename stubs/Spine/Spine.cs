// Stand-in for the Spine runtime (spine-csharp): skeleton data, skeleton and animation state. Nothing is
// drawn. The skeleton data is a blank placeholder that has every animation and skin asked of it (each
// animation one second long), and the events that its asset's data file gives its animations (none without
// one); the animation state plays them by name on time and raises Start, Event (as its time passes), Complete
// and End as the frame loop steps it.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public string name;
        internal float duration = 1f;
        internal Animation(string name) { this.name = name; }
        public string Name { get { return name; } }
    }

    public class Skin
    {
        internal string name;
        internal Skin(string name) { this.name = name; }
    }

    public class SkeletonData
    {
        public List<Animation> animations = new List<Animation>();
        /// <summary>The keyed events of the animations: at which time of which animation each is raised.</summary>
        internal List<(Animation animation, float time, Event e)> events = new List<(Animation, float, Event)>();
        readonly List<Skin> skins = new List<Skin>();
        public List<Animation> Animations { get { return animations; } }

        public Animation FindAnimation(string animationName)
        {
            var found = animations.Find(a => a.name == animationName);
            if (found == null && animationName != null) animations.Add(found = new Animation(animationName));
            return found;
        }

        public Skin FindSkin(string skinName)
        {
            var found = skins.Find(s => s.name == skinName);
            if (found == null && skinName != null) skins.Add(found = new Skin(skinName));
            return found;
        }
    }

    public class Skeleton
    {
        internal SkeletonData data;
        Skin skin;
        public float r = 1, g = 1, b = 1, a = 1;

        internal Skeleton(SkeletonData data) { this.data = data; }

        public float R { get { return r; } set { r = value; } }
        public float G { get { return g; } set { g = value; } }
        public float B { get { return b; } set { b = value; } }
        public float A { get { return a; } set { a = value; } }

        public void SetSkin(string skinName) { skin = data.FindSkin(skinName); }
        public void SetToSetupPose() { }
    }

    public class EventData
    {
        public string name;
        public float Float;
        public string String;
        public string Name { get { return name; } }
    }

    public class Event
    {
        public EventData Data;
    }

    public class AnimationStateData
    {
        public SkeletonData skeletonData;
        internal AnimationStateData(SkeletonData skeletonData) { this.skeletonData = skeletonData; }
    }

    public class TrackEntry
    {
        public Animation animation;
        internal bool loop;
        internal float time, delay;
        internal TrackEntry next;

        public Animation Animation { get { return animation; } }
        public float EndTime { get { return animation.duration; } }
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event StartEndDelegate Start;
        public event StartEndDelegate End;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        internal AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { animation = data.FindAnimation(animationName), loop = loop };
            SetCurrent(trackIndex, entry);
            return entry;
        }

        /// <summary>Queues the animation after the last on the track; a delay of 0 or less counts from that one's end.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var last = GetCurrent(trackIndex);
            if (last == null) return SetAnimation(trackIndex, animationName, loop);
            while (last.next != null) last = last.next;
            var entry = new TrackEntry { animation = data.FindAnimation(animationName), loop = loop };
            entry.delay = delay <= 0 ? Math.Max(0f, last.animation.duration + delay) : delay;
            last.next = entry;
            return entry;
        }

        public void ClearTrack(int trackIndex) { SetCurrent(trackIndex, null); }

        void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            if (tracks[trackIndex] != null && End != null) End(this, trackIndex);
            tracks[trackIndex] = entry;
            if (entry != null && Start != null) Start(this, trackIndex);
        }

        /// <summary>Steps every track by delta seconds: Complete at each end of an animation, then the queued one.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                var entry = tracks[i];
                if (entry == null) continue;
                float duration = entry.animation.duration;
                int before = (int)(entry.time / duration);
                float from = entry.time - before * duration;
                entry.time += delta;
                int after = (int)(entry.time / duration);
                // The events keyed in the part of the animation this step passes (each pass of a loop).
                foreach (var keyed in data.events)
                {
                    if (Event == null || keyed.animation != entry.animation || !entry.loop && before > 0) continue;
                    if (from < keyed.time && keyed.time <= from + delta || entry.loop && after > before && keyed.time <= entry.time - after * duration)
                        Event(this, i, keyed.e);
                }
                if (after > before && (entry.loop || before == 0) && Complete != null) Complete(this, i, after);
                if (tracks[i] == entry && entry.next != null && entry.time >= entry.next.delay) SetCurrent(i, entry.next);
            }
        }
    }
}
