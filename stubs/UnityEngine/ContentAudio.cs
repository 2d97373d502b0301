// Stand-in for UnityEngine's AudioClip and AudioSource (plain engine, no sound output): a clip knows its name and
// length (read from WAV, Ogg or MP3 bytes); a source plays on the frame clock and stays isPlaying until the clip
// length (scaled by pitch) has passed, unless it loops.
using System;
using System.Text;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);
        public float length { get; private set; }

        internal static AudioClip FromBytes(string name, byte[] d)
        {
            // The length comes from header fields, and for MP3 from the first frame's bit rate, so
            // a variable-bit-rate file gets an estimate; Unity gives the clip's real length.
            return new AudioClip { name = name ?? "", length = d == null ? 0f : (float)Seconds(d) };
        }

        static double Seconds(byte[] d)
        {
            string Tag(int at) => at >= 0 && at + 4 <= d.Length ? Encoding.ASCII.GetString(d, at, 4) : "";
            int I32(int at) => BitConverter.ToInt32(d, at);
            if (Tag(0) == "RIFF" && Tag(8) == "WAVE")
            {
                int rate = 0;
                for (int at = 12; at + 8 <= d.Length; at += 8 + ((I32(at + 4) + 1) & ~1))
                {
                    if (Tag(at) == "fmt " && at + 20 <= d.Length) rate = I32(at + 16);
                    else if (Tag(at) == "data") return rate > 0 ? (double)(uint)I32(at + 4) / rate : 0;
                    if (I32(at + 4) < 0) break;
                }
                return 0;
            }
            if (Tag(0) == "OggS" && d.Length > 60)
            {
                int rate = I32(27 + d[26] + 12);
                for (int at = d.Length - 27; at >= 0; at--)
                    if (Tag(at) == "OggS") return rate > 0 ? BitConverter.ToInt64(d, at + 6) / (double)rate : 0;
                return 0;
            }
            int start = Tag(0).StartsWith("ID3") && d.Length > 10 ? 10 + (d[6] << 21 | d[7] << 14 | d[8] << 7 | d[9]) : 0;
            for (int at = start; at + 4 <= d.Length; at++)
                if (d[at] == 0xFF && (d[at + 1] & 0xE0) == 0xE0 && (d[at + 1] & 0x06) == 0x02)
                {
                    int idx = d[at + 2] >> 4;
                    bool v1 = (d[at + 1] & 0x18) == 0x18;
                    int[] kbps = v1 ? new[] { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 }
                                    : new[] { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160, 0 };
                    return kbps[idx] > 0 ? (d.Length - at) * 8.0 / (kbps[idx] * 1000) : 0;
                }
            return 0;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        float started, pausedAt, oneShotEnd;
        bool playing, paused;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        static float Now => Time.unscaledTime;
        float Span(AudioClip c) => c == null ? 0f : c.length / Math.Max(Math.Abs(pitch), 1e-3f);
        public bool isPlaying =>
            playing && clip != null && (loop || (paused ? pausedAt : Now) - started < Span(clip)) && !paused || Now < oneShotEnd;
        public void Play() { playing = clip != null; paused = false; started = Now; }
        public void Stop() { playing = paused = false; oneShotEnd = 0f; }
        public void Pause() { if (playing && !paused) { paused = true; pausedAt = Now; } }
        public void UnPause() { if (paused) { paused = false; started += Now - pausedAt; } }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        /// <summary>
        /// volumeScale is ignored, as volume is, since nothing is heard; only the end time is kept
        /// for isPlaying.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) oneShotEnd = Math.Max(oneShotEnd, Now + Span(clip));
        }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip == null) return;
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var s = go.AddComponent<AudioSource>();
            s.clip = clip;
            s.Play();
            Destroy(go, clip.length);
        }
        internal override void OnDisabled(bool byHierarchy) => Stop();
    }
}
