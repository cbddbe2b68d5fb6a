using System.Collections;
using UnityEngine;

namespace Obdeto {
	public class MovementSound : MonoBehaviour {
		[SerializeField]
		SoundEffect leftFootSound;
		[SerializeField]
		SoundEffect rightFootSound;
		/// <summary>
		/// True from a played step until footstepInterval seconds later; while set, further calls
		/// play nothing.
		/// </summary>
		bool intervalInProgress;
		bool rightFoot;
		[SerializeField]
		float footstepInterval = 0.45f;

		/// <summary>
		/// Coroutine that plays alternating left and right footstep sounds only while velocity is
		/// above 1, spacing steps by footstepInterval.
		/// </summary>
		public IEnumerator PlayFootstep(float velocity) {
			if (velocity > 1) {
				if (intervalInProgress) {
					yield return null;
				} else {
					intervalInProgress = true;
					Debug.Log("playing footstep");
					// Play footsteps
					if (rightFoot) {
						rightFootSound.PlaySoundEffect();
					} else {
						leftFootSound.PlaySoundEffect();
					}
					rightFoot = !rightFoot;
					yield return new WaitForSeconds(footstepInterval);
					intervalInProgress = false;
				}
			}
		}
	}
}
