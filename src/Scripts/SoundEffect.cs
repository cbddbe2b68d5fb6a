/*
 * Plays a layered sound effect described by a SoundEffectPreset, with one AudioSource per layer.
 * Awake builds the sources from the assigned preset. Each play call picks a random clip, volume,
 * pitch and start delay for each layer and schedules them on the audio DSP clock. A preset with a
 * different layer count rebuilds the sources first, and the playing check and stop act on all
 * sources together.
 */
using UnityEngine;

namespace Obdeto
{
    public class SoundEffect : MonoBehaviour
    {
        public SoundEffectPreset preset;

        AudioSource[] sources;

        void Awake()
        {
            Initialize(preset);
        }

        void Initialize(SoundEffectPreset effect)
        {
            int sourcesCount = effect.layers.Length;

            sources = new AudioSource[sourcesCount];

            AudioSource[] t_Sources = GetComponents<AudioSource>();

            foreach (AudioSource source in t_Sources)
            {
                // Removing the AudioSources already on the object first means sources built
                // earlier are not kept alongside the new ones.
                Destroy(source); // We need to destroy sources we are going to create
            }

            for (int i = 0; i < sourcesCount; i++)
            {
                sources[i] = gameObject.AddComponent<AudioSource>();
                sources[i].playOnAwake = false;
                sources[i].dopplerLevel = 0;
                sources[i].spatialBlend = effect.layers[i].spatialBlend;
                sources[i].minDistance = effect.layers[i].minDistance;
                sources[i].maxDistance = effect.layers[i].maxDistance;
            }
        }

        [ContextMenu("PlaySound")]
        public void PlaySoundEffect(SoundEffectPreset effect = null, float baseDelay = 0f, float pitchOffset = 0f, float volumeMultiplier = 1f)
        {
            if (effect == null) effect = preset; // If no other effect is provided, let's use the effect attached to this sound effect component

            if (sources == null || sources.Length != effect.layers.Length) // Someone at the edit time changed the preset layers
            {
                Initialize(effect);
            }

            if (effect.waitIfPlaying && IsPlaying()) return;

            int layerCount = Mathf.Min(effect.layers.Length, sources.Length);

            for (int i = 0; i < layerCount; i++)
            {
                sources[i].priority = effect.layers[i].priority;
                sources[i].clip = effect.layers[i].clips[Random.Range(0, effect.layers[i].clips.Length)];
                // For example, a layer range of 0.5 to 1 with masterVolume 0.8 and multiplier 1
                // gives a volume between 0.4 and 0.8.
                sources[i].volume = (Random.Range(effect.layers[i].minVolume, effect.layers[i].maxVolume)) * effect.masterVolume * volumeMultiplier;
                // pitchOffset is added, not multiplied, so an offset of 0.1 on a range of 0.9 to
                // 1.1 gives 1.0 to 1.2.
                sources[i].pitch = pitchOffset + (Random.Range(effect.layers[i].minPitch, effect.layers[i].maxPitch));

                // Each layer starts at baseDelay plus its own random delay from now, so layers can
                // be staggered in time.
                double t_Time = AudioSettings.dspTime + baseDelay + (Random.Range(effect.layers[i].minDelay, effect.layers[i].maxDelay));
                sources[i].PlayScheduled(t_Time);
            }
        }

        public bool IsPlaying()
        {
            bool t_Playing = false;

            for (int i = 0; i < sources.Length; i++)
            {
                if (sources[i].isPlaying)
                {
                    t_Playing = true;
                    break;
                }
            }

            return t_Playing;
        }

        public void StopSoundEffect()
        {
            foreach (AudioSource source in sources)
            {
                source.Stop();
            }
        }
    }
}
