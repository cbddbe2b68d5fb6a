/*
 * Each frame, maps one shared controller value through a per-entry curve and writes the result to
 * that entry's audio source volume or pitch, so several sources can fade against each other from a
 * single number.
 */
using UnityEngine;

namespace Obdeto {
	public class CrossfadeSound : MonoBehaviour {
		public float faderControllerValue;

		public Crossfader[] crossfaders;

		[System.Serializable]
		public class Crossfader {
			public FaderType faderType;
			public AnimationCurve curve;
			public AudioSource source;
		}

		public enum FaderType {
			volume,
			pitch
		}

		void Update() {
			if (crossfaders.Length == 0) {
				return;
			}
			for (int i = 0; i < crossfaders.Length; i++) {
				switch (crossfaders[i].faderType) {
					case FaderType.volume:
						crossfaders[i].source.volume = crossfaders[i].curve.Evaluate(faderControllerValue);
						break;
					case FaderType.pitch:
						crossfaders[i].source.pitch = crossfaders[i].curve.Evaluate(faderControllerValue);
						break;
				}
			}
		}
	}
}
