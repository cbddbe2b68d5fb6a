// Stand-in for Unity's audio, without sound: sources keep what is set on them and play for their clip's
// length of DSP time; mixers keep their current snapshot; curves evaluate linearly between their keys.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, dopplerLevel = 1, spatialBlend, minDistance = 1, maxDistance = 500;
        public bool playOnAwake = true;
        public int priority = 128;
        bool playing, paused;
        double pausedAt;

        // Host: the DSP time at which the current play starts.
        public double startTime { get; private set; }

        public bool isPlaying => playing && !paused && clip != null && AudioSettings.dspTime < startTime + clip.length;
        public void Play() => PlayScheduled(AudioSettings.dspTime);
        public void PlayDelayed(float delay) => PlayScheduled(AudioSettings.dspTime + delay);
        public void PlayScheduled(double time)
        {
            startTime = time;
            playing = true;
            paused = false;
        }
        public void Stop() => playing = paused = false;
        public void Pause()
        {
            if (!isPlaying) return;
            paused = true;
            pausedAt = AudioSettings.dspTime;
        }
        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startTime += AudioSettings.dspTime - pausedAt;
        }
    }

    public static class AudioSettings
    {
        /// <summary>
        /// Moves only when the host sets it, unlike Unity's, which follows the audio system's
        /// clock.
        /// </summary>
        public static double dspTime { get; internal set; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        /// <summary>
        /// Interpolates linearly between neighbouring keys, unlike Unity's AnimationCurve, which
        /// follows each key's tangents.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        // Host: the snapshot last transitioned to.
        public AudioMixerSnapshot currentSnapshot { get; internal set; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer;
        /// <summary>
        /// Switches at once and ignores timeToReach, unlike Unity, which blends toward the snapshot
        /// over that time.
        /// </summary>
        public void TransitionTo(float timeToReach) => audioMixer.currentSnapshot = this;
    }
}
