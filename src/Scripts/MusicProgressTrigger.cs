/*
 * When enabled with triggerWhenEnabled set, waits delay seconds on a coroutine and then sets the
 * music progress to newProgress through the shared MusicManager instance.
 */
using System.Collections;
using UnityEngine;

namespace Obdeto
{
    public class MusicProgressTrigger : MonoBehaviour
    {
        public int newProgress;
        public float delay;
        public bool triggerWhenEnabled;

        void OnEnable()
        {
            if (triggerWhenEnabled)
            {
                StartCoroutine(Trigger());
            }
        }

        IEnumerator Trigger()
        {
            yield return new WaitForSeconds(delay);

            MusicManager.instance.SetProgress(newProgress);
        }
    }
}
