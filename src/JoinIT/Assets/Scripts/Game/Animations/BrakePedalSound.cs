/*
 * Plays a random press or release clip on the sibling AudioSource, with slightly randomized pitch
 * and a short delay.
 */
using UnityEngine;

namespace Obdeto {
	public class BrakePedalSound : MonoBehaviour {
		[SerializeField]
		AudioClip[] onClips;
		[SerializeField]
		AudioClip[] offClips;
		AudioSource source;

		void Awake() {
			source = GetComponent<AudioSource>();
		}

		public void PlayBrakeSound(bool brakeToggle) {
			if (source == null) {
				Debug.LogError("No audio source found!");
				return;
			}
			if (brakeToggle) {
				// Random.Range with ints excludes the upper bound, so any index up to Length - 1
				// can come out; with one clip the first is used directly.
				if (onClips.Length > 1) {
					source.clip = onClips[Random.Range(0, onClips.Length)];
				} else {
					source.clip = onClips[0];
				}
				// Pitch varies between 0.9 and 1.0 so repeated presses sound less identical.
				source.pitch = Random.Range(0.9f, 1.0f);
				source.PlayDelayed(0.1f);
			} else if (!brakeToggle) {
				if (offClips.Length > 1) {
					source.clip = offClips[Random.Range(0, offClips.Length)];
				} else {
					source.clip = offClips[0];
				}
				source.pitch = Random.Range(0.9f, 1.0f);
				source.PlayDelayed(0.1f);
			}
		}
	}
}
