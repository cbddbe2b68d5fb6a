/*
 * Keeps one GameManager alive across scene loads and records whether XR is enabled.
 */
using UnityEngine;
using UnityEngine.XR;

public class GameManager : MonoBehaviour {
	static GameManager instance;
	public static GameManager Instance {
		get { return instance; }
	}
	public bool isInVR;

	void Awake() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
		// This also runs for duplicates, because Destroy removes them only at the end of the
		// frame.
		isInVR = XRSettings.enabled;
	}
}
