/*
 * Asset holding a name key for a work card object; the name comes back localized when a
 * localization manager exists and as the raw key otherwise.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ObjectSO", menuName = "WorkCard/ObjectSO")]
public class WorkCardObjectSO : ScriptableObject {
	[SerializeField]
	string objectName;

	public string ObjectName {
		get {
			if (LocalizationManager.Instance != null) {
				return LocalizationManager.Instance.GetLocalization(objectName);
			} else {
				return objectName;
			}
		}
	}
}
