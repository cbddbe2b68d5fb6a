/*
 * Plays a sound chosen by index from an animation event, ignoring the very first call so an
 * initial event stays silent.
 */
using UnityEngine;

namespace Obdeto {
	public class AnimationSoundEvent : MonoBehaviour {
		[SerializeField]
		SoundEffect[] soundEffects;
		bool firstPlay = true;

		public void PlaySoundFromAnimation(int effect) {
			if (!firstPlay) {
				soundEffects[effect].PlaySoundEffect();
			}
			else if (firstPlay) {
				firstPlay = false;
			}
		}
	}
}
