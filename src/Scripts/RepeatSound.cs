/*
 * Replays a SoundEffect at jittered intervals: ToggleRepeat(true) starts a self-rescheduling
 * Repeat chain after initialInterval, and ToggleRepeat(false) cancels the pending call.
 */
using UnityEngine;

namespace Obdeto
{
    public class RepeatSound : MonoBehaviour
    {
        [SerializeField] float initialInterval = 10f;
        [SerializeField] float repeatInterval = 10f;
        [SerializeField] float maxIntervalRandomization = 4f;

        float interval;

        SoundEffectPreset preset;
        SoundEffect sound;

        public void ToggleRepeat(bool toggle, SoundEffect s = null, SoundEffectPreset p = null)
        {
            if (toggle)
            {
                sound = s;
                preset = p;

                // With the defaults, 10 plus a value between -2 and 2 gives a gap of 8 to 12
                // seconds.
                interval = repeatInterval + Random.Range(-maxIntervalRandomization / 2f, maxIntervalRandomization / 2f);
                Invoke("Repeat", initialInterval);
            }
            else
            {
                CancelInvoke("Repeat");
            }
        }

        void Repeat()
        {
            if(sound == null)
            {
                return;
            }
            sound.PlaySoundEffect(preset);
            // The gap used here was drawn on the previous call, so a fresh one is drawn afterwards
            // for the next round.
            Invoke("Repeat", interval);
            interval = repeatInterval + Random.Range(-maxIntervalRandomization / 2f, maxIntervalRandomization / 2f);
        }
    }
}
