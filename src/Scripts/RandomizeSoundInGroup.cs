/*
 * On enable, picks one source in the group at random, deactivates the others, and plays a random
 * clip on it with volume and pitch drawn from the set ranges.
 */
using UnityEngine;

namespace Obdeto
{
    public class RandomizeSoundInGroup : MonoBehaviour
    {
        [Space]
        [SerializeField] bool randomizeWhenEnabled = true;

        [SerializeField] AudioSource[] groupedSources;
        [SerializeField] AudioClip[] clips;
        [Space]
        [SerializeField] float minVolume;
        [Space]
        [SerializeField] float maxVolume;
        [Space]
        [SerializeField] float minPitch;
        [Space]
        [SerializeField] float maxPitch;

        void OnEnable()
        {
            if (!randomizeWhenEnabled) return;

            // The integer Random.Range excludes its upper bound, so with three sources the index
            // is 0, 1 or 2; groupedSources and clips must each be non-empty.
            AudioSource chosenSource = groupedSources[Random.Range(0, groupedSources.Length)];

            foreach (AudioSource source in groupedSources)
            {
                if (source != chosenSource) source.gameObject.SetActive(false);
            }

            chosenSource.gameObject.SetActive(true);

            chosenSource.volume = Random.Range(minVolume, maxVolume);
            chosenSource.pitch = Random.Range(minPitch, maxPitch);

            chosenSource.clip = clips[Random.Range(0, clips.Length)];
            chosenSource.Play();
        }
    }
}
