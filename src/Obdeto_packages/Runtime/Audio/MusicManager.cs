/*
 * Keeps one persistent music manager that forwards progress changes to child music nodes, stores
 * intensity and plays stinger sources by index.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Obdeto {
	public class MusicManager : MonoBehaviour {
		public static MusicManager instance;

		public AudioMixer Mixer { get { return mixer; } }

		public int progress = 0;
		public int intensity = 0;

		[Space]
		[SerializeField]
		AudioMixer mixer = default;

		MusicNode[] nodes = default;

		[Space]
		public AudioSource[] scoreStingers;

		/// <summary>
		/// A later instance destroys its own GameObject; the first is kept across scene loads.
		/// </summary>
		void Awake() {
			if (instance == null) {
				instance = this;
				DontDestroyOnLoad(this);
			} else if (instance != null) {
				Destroy(gameObject);
			}
			Init();
		}

		void Init() {
			// Nodes are gathered once here, so child nodes added later are not told about
			// progress.
			nodes = GetComponentsInChildren<MusicNode>();
			foreach (MusicNode node in nodes) {
				node.SetupNode();
			}
			SetProgress(0);
			SetIntensity(0);
		}

		public void SetProgress(int newProgress) {
			progress = newProgress;
			foreach (MusicNode node in nodes) {
				node.ReactToProgress(newProgress);
			}
		}

		public void SetIntensity(int newIntensity) {
			intensity = newIntensity;
		}

		public void PlayScoreStinger(int index) {
			scoreStingers[index].Play();
		}
	}
}
