/*
 * Any collider entering the trigger plays the parent's audio source and asks the game manager to
 * check answers.
 */
using UnityEngine;

public class WorkCardDoneButton : MonoBehaviour {
	AudioSource audioSource;
	bool done;

	void Start() {
		audioSource = GetComponentInParent<AudioSource>();
	}

	void OnTriggerEnter(Collider other) {
		if (!done) {
			audioSource.Play();
			WorkCardGameManager.Instance.CheckAnswers();
		}
	}
}
