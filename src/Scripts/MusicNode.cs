using UnityEngine;
using UnityEngine.Audio;

namespace Obdeto
{
    /// <summary>
    /// This script is attached to a gameobject in the scene. Music stems (MusicStem.cs) are atttached as children to this gameobject.
    /// In function SetupStem() the variables the stems need are set. Stems are checked for their dependency to the scene progress.
    /// </summary>
    public class MusicNode : MonoBehaviour
    {
        MusicStem[] stems;

        public float beatsPerMinute; // Needed for accurate loop control.
        public int lengthInBeats; // Needed for accurate loop control.
        public bool dontLoop;
        [HideInInspector]
        public bool hasPlayed; // Used alongside dontLoop.

        [Space(10)]

        public int activationProgress; // Corresponds to script scene progress. Defines when node activation. (Alwyas start at zero)
        public bool active; // Tells the stems whether to play or fade in.

        public void SetupNode()
        {
            stems = this.GetComponentsInChildren<MusicStem>();

            foreach (MusicStem stem in stems)
            {
                stem.SetupStem();
            }
        }

        public void ReactToProgress(int newProgress)
        {
            if (newProgress == activationProgress)
            {
                active = true;

                foreach (MusicStem stem in stems)
                {
                    if (!stem.playing)
                    {
                        stem.PlayStem();
                    }
                }
            }

            else if (newProgress != activationProgress)
            {
                active = false;
            }
        }
    }
}
