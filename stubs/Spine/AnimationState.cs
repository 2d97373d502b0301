// Stand-in for the Spine runtime (namespace Spine): skeleton data read from text (one `animation-name duration` per line),
// and an AnimationState whose tracks advance by the time given to Update and raise Complete (a track has no end time
// of its own: it plays until it is replaced or cleared).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name { get; }
        public float Duration { get; }
        internal Animation(string name, float duration) { Name = name; Duration = duration; }
    }

    public class Event { }

    public class SkeletonData
    {
        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        internal SkeletonData(string text)
        {
            foreach (var line in (text ?? "").Split('\n'))
            {
                var parts = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float d))
                    animations[parts[0]] = new Animation(parts[0], d);
            }
        }

        public Animation FindAnimation(string animationName) =>
            animationName != null && animations.TryGetValue(animationName, out var a) ? a : null;
    }

    public class Skeleton
    {
        Color color = Color.white;
        /// <summary>
        /// Does nothing here, whereas Spine resets bones, slots and draw order to the setup pose.
        /// </summary>
        public void SetToSetupPose() { }
        public void SetColor(Color color) => this.color = color;
    }

    public class TrackEntry
    {
        internal bool loop, completed;
        public Animation Animation { get; internal set; }
        public float TrackTime { get; internal set; }
        public float TrackEnd => float.MaxValue;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        public event TrackEntryDelegate Complete;
        internal SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        internal AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var a = data?.FindAnimation(animationName) ?? throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            while (tracks.Count <= trackIndex) tracks.Add(null);
            return tracks[trackIndex] = new TrackEntry { Animation = a, loop = loop };
        }

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

        /// <summary>
        /// Entries are dropped without the End events that Spine's ClearTracks raises.
        /// </summary>
        public void ClearTracks() => tracks.Clear();

        /// <summary>
        /// Delta is applied as given, with no timeScale, and only Complete is raised; Spine also
        /// raises Start, Interrupt, End and Event.
        /// </summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                var e = tracks[i];
                if (e == null) continue;
                float d = e.Animation.Duration, before = e.TrackTime;
                e.TrackTime += delta;
                bool done = e.loop && d > 0 ? Math.Floor(e.TrackTime / d) > Math.Floor(before / d) : !e.completed && e.TrackTime >= d;
                if (done) { e.completed = true; Complete?.Invoke(e); }
            }
        }
    }
}
