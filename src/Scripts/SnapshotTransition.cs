/*
 * Switches the audio mixer between three ambience snapshots chosen by an AmbienceType value, each
 * with a one-second blend, and starts in the lobby room snapshot on enable.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Obdeto
{
    public class SnapshotTransition : MonoBehaviour
    {
        [SerializeField] AudioMixerSnapshot outdoorSnapshot;
        [SerializeField] AudioMixerSnapshot truckCabinSnapshot;
        [SerializeField] AudioMixerSnapshot lobbyRoomSnapshot; // Client tablet scene.

        AudioMixerSnapshot currentSnapshot;

        void OnEnable()
        {
            SetAmbienceSnapshot(AmbienceType.lobbyRoom);
        }

        public void SetAmbienceSnapshot(AmbienceType type)
        {
            switch (type)
            {
                case AmbienceType.lobbyRoom:
                    // TransitionTo takes seconds, so mixer parameters blend to this snapshot over
                    // one second.
                    lobbyRoomSnapshot.TransitionTo(1f);
                    currentSnapshot = lobbyRoomSnapshot;
                    break;

                case AmbienceType.TruckCabin:
                    truckCabinSnapshot.TransitionTo(1f);
                    currentSnapshot = truckCabinSnapshot;
                    break;

                case AmbienceType.outside:
                    outdoorSnapshot.TransitionTo(1f);
                    currentSnapshot = outdoorSnapshot;
                    break;

                // Any other AmbienceType value leaves the mixer and currentSnapshot as they were.
                default:
                    break;
            }
        }
    }
}
