using UnityEngine;
using UnityEngine.Audio;

namespace Obdeto
{
    /// <summary>
    /// This script is attached as a child of a node (MusicNode.cs).
    /// Stem simply plays the given clips looped in position "loopLength" exactly. 
    /// For this purpose the "audioSettings.dspTime" is used and new clips are scheduled to play.
    /// Looping is controlled by the corresponding structure in the parent node (i.e. if something ends, other start exactly on time).
    /// The player's volume depends on the mood index (from music manager).
    /// </summary>
    public class MusicStem : MonoBehaviour
    {
        /// <summary>
        /// Set in SetupStem; PlayStem and Update dereference it, so SetupStem must run before
        /// either.
        /// </summary>
        protected MusicNode myNode; // Parent list of structures in a scene.

        /// <summary>
        /// Update alternates sources[0] and sources[1], so the GameObject needs at least two
        /// AudioSources.
        /// </summary>
        protected AudioSource[] sources;
        public AudioClip clip;

        // "Mood" value sets the volume of the stem based on the intensity.
        public int activationMoodMin; // Minimum intensity to make stem play
        public int activationMoodMax; // Maximum intensity from stem to stop playing

        public bool playing;

        public float baseVolume; // Base volume for each instrument.
        // "Fade In Time" and "Fade Out Time" modify a single audio clip over time to smooth in/out the instruments.
        public float fadeInTime;
        public float fadeOutTime;

        private float fadeTimer; // Duration of the current fade
        protected int fadeDirection; // Tells if current intensity is above or below min and max value
        private double loopLength; // Variable "loopLength" corresponds to structure's beat length (in seconds). Needed for accurate loop control.
        private double nextEventTime; // Variable "nextEventTime" is used to schedule clip "playing" at certain time.
        private int toggle; // Alternates between the two sources when scheduling clips.
        protected float musicVolume; // Volume scale applied on top of the base volume.

        private MusicManager musicManager;

        /// <summary>
        /// Only the MusicManager is found here. Sources and node wait for SetupStem.
        /// </summary>
        private void Awake()
        {
            musicManager = FindObjectOfType<MusicManager>();
        }

        // Meant for streams with same length.
        private void TogglePause(bool toggle)
        {
            foreach (AudioSource source in sources)
            {
                if (toggle)
                    source.Pause();
                else
                    source.UnPause();
            }
        }

        /// <summary>
        /// Fixed at 1, so the fade ceiling is baseVolume alone.
        /// </summary>
        private void AdjustVolumeScale()
        {
            musicVolume = 1f;
        }

        private void AdjustVolumeScaleTemp()
        {
        }

        public void SetupStem()
        {
            AdjustVolumeScale();

            // Get audio sources from this gameobject
            sources = GetComponents<AudioSource>();

            myNode = GetComponentInParent<MusicNode>();

            // Setup loop time
            loopLength = (60.0 / myNode.beatsPerMinute) * myNode.lengthInBeats;

            // Setup clips 
            foreach (AudioSource source in sources)
            {
                source.clip = clip;
                source.volume = baseVolume;
            }
        }

        public void PlayStem()
        {
            // && binds tighter than ||, so this returns if already playing, or if a dontLoop node
            // has played.
            if (this.playing || myNode.dontLoop && myNode.hasPlayed) return; // Avoid playing twice, or again once played

            toggle = 0;
            // The first start is one second ahead. Update schedules once dspTime is within that
            // second, so each PlayScheduled call lands about one second early.
            nextEventTime = AudioSettings.dspTime + 1f; // The "nextEventTime" should not inccur audio sampling error
            this.playing = true;
        }

        public void Update()
        {
            // toggle is 1 only after the first clip has been scheduled. A dontLoop node therefore
            // stops after one scheduling, and Fade is no longer called.
            if (myNode != null && myNode.dontLoop && myNode.hasPlayed && toggle == 1) // Play once maximum
            {
                playing = false;
                return;
            }

            if (playing)
            {
                // Fires once per loop, when less than one second remains before nextEventTime.
                if (AudioSettings.dspTime > nextEventTime - 1f) // This loop works as setround to controll timing and switch to next event.
                {
                    sources[toggle].PlayScheduled(nextEventTime);

                    // Each start is exactly loopLength after the previous one, so loops join
                    // without gaps.
                    nextEventTime += loopLength; // Advance time for next loop by this step.

                    // Two sources alternate, so the next clip can be queued while the current one
                    // still plays.
                    toggle = 1 - toggle; // Toggle "1" to "0" or vise versa...

                    // Switch state if needed
                    if (myNode.dontLoop)
                    {
                        myNode.hasPlayed = true;
                    }
                }

                Fade();
            }
        }

        public void FadeInStem()
        {
            fadeDirection = 1; // "1" means fade in
        }

        public void FadeOutStem()
        {
            fadeDirection = -1; // "-1" means fade out
        }

        protected virtual void Fade()
        {
            // Runs every frame while playing and resets both direction and duration, so the
            // intensity range decides the fade each frame.
            if (musicManager.progress == myNode.activationProgress) // Node and marker activation control volume update.
            {
                if (musicManager.intensity >= activationMoodMin && musicManager.intensity <= activationMoodMax)
                {
                    fadeDirection = 1;
                    fadeTimer = fadeInTime;
                }

                else
                {
                    fadeDirection = -1;
                    fadeTimer = fadeOutTime;
                }
            }

            else if (musicManager.progress != myNode.activationProgress)
            {
                // fadeTimer keeps whatever value was last set.
                fadeDirection = -1; // Node deactivation overrides everything.
            }

            if (fadeDirection != 0) // 0 means no affect.
            {
                for (int i = 0; i < sources.Length; i++)
                {
                    if(Time.timeScale != 0)
                    {
                        // Each frame moves the volume by deltaTime / fadeTimer. With baseVolume
                        // 0.5 and fadeInTime 2, silence reaches 0.5 in 1 s.
                        sources[i].volume += (Time.deltaTime / fadeTimer) * fadeDirection;
                        sources[i].volume = Mathf.Clamp(sources[i].volume, 0f, baseVolume * musicVolume);
                    }
                    else
                    {
                        // With timeScale at 0, deltaTime is 0, so unscaled time keeps fades moving
                        // while the game is paused.
                        sources[i].volume += (Time.unscaledDeltaTime / fadeTimer) * fadeDirection; 
                        sources[i].volume = Mathf.Clamp(sources[i].volume, 0f, baseVolume * musicVolume);
                    }
                    
                }
            }
        }
    }
}
