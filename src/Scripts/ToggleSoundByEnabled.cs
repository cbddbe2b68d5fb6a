/*
 * Ties an AudioSource to the GameObject's active state: enabling starts the sound if it is not
 * already playing, and disabling stops it, each step logged.
 */
using UnityEngine;

public class ToggleSoundByEnabled : MonoBehaviour
{
    AudioSource source;

    private void Awake()
    {
        // Awake runs before the first OnEnable, so the source is set before it is used.
        source = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        Debug.Log($"Toggling sound on when enabling gameobject {this.gameObject.name}");
        if (!source.isPlaying)
        {
            source.Play();
        }
    }

    void OnDisable()
    {
        Debug.Log($"Toggling sound off when disabling gameobject {this.gameObject.name}");
        if (source.isPlaying)
        {
            source.Stop();
        }
    }
}
