/*
 * Plays UI sounds for hover, click, slider and scrollbar moves, menus and a tablet. It uses one
 * shared source for cues and one for movement sounds. Awake keeps the first instance across scene
 * loads and destroys later copies, so callers go through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obdeto
{
    public class UISoundManager : MonoBehaviour
    {
        #region Serialized fields for inspector

        [Header("Common UI sounds")]
        [SerializeField] private AudioSource commonUISource;
        [Space]
        [SerializeField] private AudioClip buttonHover;
        [SerializeField] private float buttonHoverVolume;
        [Space]
        [SerializeField] private AudioClip buttonClick;
        [SerializeField] private float buttonClickVolume;

        [Space]

        [SerializeField] private AudioSource sliderAndScrollSource;
        [SerializeField] private AudioClip sliderMove;
        [SerializeField] private float sliderVolume;
        [SerializeField] private AnimationCurve sliderPitchCurve;
        [SerializeField] private AnimationCurve sliderVolumeCurve;

        [Space]
        [SerializeField] private AudioClip menuOpen;
        [SerializeField] private float menuOpenVolume;
        [Space]
        [SerializeField] private AudioClip menuClose;
        [SerializeField] private float menuCloseVolume;
        #endregion

        [Space]
        public SoundEffect teleportSoundEffect;

        #region Static instance
        public static UISoundManager instance;
        #endregion

        #region Bools
        [HideInInspector] public bool hovering; // Something is hovering.
        bool hoverPlayed;
        #endregion

        float lastScrollbarValue;

        bool tabletVisible;

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(this);
            }
            else if (instance != null)
            {
                // The duplicate's whole GameObject is removed, not just this component.
                Destroy(this.gameObject);
            }
        }

        public void PlayButtonHoverSound()
        {
            // The hover sound plays once while hovering stays true; a call with hovering false
            // rearms it, so the caller must call this both during and after a hover.
            if (hovering && !hoverPlayed)
            {
                commonUISource.volume = buttonHoverVolume;
                commonUISource.clip = buttonHover;
                commonUISource.Play();
                hoverPlayed = true;
            }
            else if (!hovering)
            {
                hoverPlayed = false;
            }
        }

        public void PlayButtonClickSound()
        {
            // Each cue reassigns the clip and calls Play, which restarts the shared source and
            // cuts off any cue still sounding.
            commonUISource.volume = buttonClickVolume;
            commonUISource.clip = buttonClick;
            commonUISource.Play();
        }

        public void PlaySliderMoveSound(Slider slider)
        {
            // Moves made while a slider sound is still playing are dropped rather than queued.
            if (sliderAndScrollSource.isPlaying) return;

            
            // The value is normalized to 0 to 1 for the curves: with min 10, max 30 and value 15,
            // the range is 20, the reciprocal 0.05, and both curves are read at 0.25.
            float range = slider.maxValue - slider.minValue;
            float reciprocal = 1f / range;
            float value = slider.value - slider.minValue;

            sliderAndScrollSource.pitch = sliderPitchCurve.Evaluate(reciprocal * value);
            sliderAndScrollSource.volume = sliderVolumeCurve.Evaluate(reciprocal * value) * sliderVolume;
            sliderAndScrollSource.clip = sliderMove;
            
            sliderAndScrollSource.Play();
        }

        public void PlayScrollbarMoveSound(Scrollbar scrollbar)
        {
            // Changes under 0.025 from the last stored value are ignored, so a slow drag builds up
            // until it passes the threshold.
            if(Mathf.Abs(scrollbar.value - lastScrollbarValue) < 0.025f)
            {
                return;
            }

            // The value is stored before the isPlaying check, so a move dropped because a sound is
            // playing still becomes the new baseline.
            lastScrollbarValue = scrollbar.value;

            if (sliderAndScrollSource.isPlaying) return;

            // Scrollbar values already run from 0 to 1, so they go to the curves without
            // normalizing.
            sliderAndScrollSource.pitch = sliderPitchCurve.Evaluate(scrollbar.value);
            sliderAndScrollSource.volume = sliderVolumeCurve.Evaluate(scrollbar.value) * sliderVolume;
            sliderAndScrollSource.clip = sliderMove;

            sliderAndScrollSource.Play();
        }

        public void PlayScrollbarMoveWithValue(float value)
        {
            Debug.Log("Scrollbar value is: " + value);

            if (sliderAndScrollSource.isPlaying) return;

            sliderAndScrollSource.pitch = sliderPitchCurve.Evaluate(value);
            sliderAndScrollSource.volume = sliderVolumeCurve.Evaluate(value) * sliderVolume;
            sliderAndScrollSource.clip = sliderMove;

            sliderAndScrollSource.Play();
        }

        public void PlayMenuOpenSound()
        {
            commonUISource.volume = menuOpenVolume;
            commonUISource.clip = menuOpen;
            commonUISource.Play();
        }

        public void PlayMenuCloseSound()
        {
            commonUISource.volume = menuCloseVolume;
            commonUISource.clip = menuClose;
            commonUISource.Play();
        }

        public void PlayTabletOpenSound()
        {
            // Repeated open calls stay silent until a close has played, and the reverse holds for
            // close; tabletVisible starts false, so a close before any open does nothing.
            if (tabletVisible) return;
            
            commonUISource.volume = menuOpenVolume;
            commonUISource.clip = menuOpen;
            commonUISource.Play();
            tabletVisible = true;
        }

        public void PlayTabletCloseSound()
        {
            if (!tabletVisible) return;

            commonUISource.volume = menuCloseVolume;
            commonUISource.clip = menuClose;
            commonUISource.Play();
            tabletVisible = false;
        }
    }
}
