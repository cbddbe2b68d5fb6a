/*
 * Gives UI events simple methods that forward to the shared UISoundManager instance, so buttons,
 * sliders, scrollbars and menus can trigger sounds. The radio and meter toggles keep their own
 * on/off flag and reuse the menu open and close sounds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obdeto
{
    public class UISound : MonoBehaviour
    {
        /// <summary>
        /// Both flags start false, so the first toggle of each plays the open sound and the next
        /// plays the close sound.
        /// </summary>
        bool radioActive;
        bool meterActive;

        public void PlayButtonHoverSound()
        {
            UISoundManager.instance.PlayButtonHoverSound();
        }

        public void PlayButtonClickSound()
        {
            UISoundManager.instance.PlayButtonClickSound();
        }

        public void PlaySliderMoveSound(Slider slider)
        {
            UISoundManager.instance.PlaySliderMoveSound(slider);
        }

        public void PlayScrollbarMoveSound(Scrollbar scrollbar)
        {
            UISoundManager.instance.PlayScrollbarMoveSound(scrollbar);
        }

        public void PlayOpenMenuSound()
        {
            UISoundManager.instance.PlayMenuOpenSound();
        }

        public void PlayCloseMenuSound()
        {
            UISoundManager.instance.PlayMenuCloseSound();
        }

        public void PlayToggleRadioSound()
        {
            // The flag is flipped before choosing, so it holds the state after this toggle.
            radioActive = !radioActive;
            if (radioActive)
            {
                PlayOpenMenuSound();
            }
            else
            {
                PlayCloseMenuSound();
            }
        }

        public void PlayToggleMeterSound()
        {
            meterActive = !meterActive;
            if (meterActive)
            {
                PlayOpenMenuSound();
            }
            else
            {
                PlayCloseMenuSound();
            }
        }
    }
}
