/*
 * Asset, created from the Audio menu, that holds a layered sound setup: each layer lists candidate
 * clips and min/max ranges for volume, pitch and delay, plus a priority and spatial blend and
 * distance values, with a preset-wide master volume and wait flag.
 */
using UnityEngine;

namespace Obdeto
{
    [CreateAssetMenu(fileName = "New Sound effect preset", menuName = "Audio/Sound effect preset")]
    public class SoundEffectPreset : ScriptableObject
    {
        [System.Serializable]
        public class SoundLayer
        {
            public AudioClip[] clips;

            [Space]
            public float minVolume;
            public float maxVolume;

            [Space]
            public float minPitch;
            public float maxPitch;

            [Space]
            public float minDelay;
            public float maxDelay;

            [Space]
            public int priority;

            public float spatialBlend = 1f;

            public float minDistance = 1f;
            public float maxDistance = 100f;
        }

        public bool waitIfPlaying = false;
        public SoundLayer[] layers;

        public float masterVolume = 1f;
    }
}
