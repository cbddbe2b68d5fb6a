/*
 * Asks the scene's SnapshotTransition to switch to the set ambience, either on enable or when
 * SetSnapshot is called.
 */
using UnityEngine;

namespace Obdeto
{
    public class SetSceneSnapshot : MonoBehaviour
    {
        [SerializeField] bool setWhenEnabled = true;

        [SerializeField] AmbienceType ambienceType;

        SnapshotTransition snapshotManager;

        void OnEnable()
        {
            if (!setWhenEnabled) return;

            SetSnapshot();        
        }

        public void SetSnapshot()
        {
            // The found manager is cached; if none exists, the search repeats on each call and
            // nothing is set.
            if(snapshotManager == null)
            {
                snapshotManager = FindObjectOfType<SnapshotTransition>();
            }

            if(snapshotManager != null)
            {
                snapshotManager.SetAmbienceSnapshot(ambienceType);
            }
        }
    }
}
