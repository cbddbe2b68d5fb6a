/*
 * Plays teleport sounds by location: a move plays the departure location's effect at once and the
 * arrival's after delayFromTo seconds, while a same-target teleport plays one effect at once. A
 * switch in the coroutine maps each location to its SoundEffect.
 */
using System.Collections;
using UnityEngine;

namespace Obdeto
{
    public class TeleportSound : MonoBehaviour
    {
        [SerializeField] float delayFromTo = 0.2f;
        [SerializeField] SoundEffect outsideSound;
        [SerializeField] SoundEffect ladderDeckSound;
        [SerializeField] SoundEffect cabinSeatSound;

        public void PlayTeleportSound(TeleportLocationSound from, TeleportLocationSound to)
        {
            StartCoroutine(PlaySound(0f, from));
            // Both coroutines start in the same frame, so with delayFromTo at 0.2 the arrival
            // sound begins 0.2 seconds after the departure sound.
            StartCoroutine(PlaySound(delayFromTo, to));
        }

        public void PlayTeleportWithSameTargetLocation(TeleportLocationSound target)
        {
            StartCoroutine(PlaySound(0f, target));
        }

        IEnumerator PlaySound(float delay, TeleportLocationSound location)
        {
            Debug.Log("Playing teleport sound. Delay is " + delay + " sec. Location is " + location);

            yield return new WaitForSeconds(delay);

            switch (location)
            {
                case TeleportLocationSound.outsideDirt:
                    outsideSound.PlaySoundEffect(null, 0f, 0f);
                    break;
                case TeleportLocationSound.ladderAndDeck:
                    ladderDeckSound.PlaySoundEffect(null, 0f, 0f);
                    break;
                case TeleportLocationSound.cabinSeat:
                    cabinSeatSound.PlaySoundEffect(null, 0f, 0f);
                    break;
                // Any location not listed plays nothing once the wait ends.
                default:
                    break;
            }
        }
    }
}
