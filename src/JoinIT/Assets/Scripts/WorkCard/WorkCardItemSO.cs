/*
 * Asset describing one work card entry: its name, type, given answer and the scene objects picked
 * for it, with helpers that return display text.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[CreateAssetMenu(fileName = "WorkCardItemSO", menuName = "WorkCard/WorkCardItemSO")]
public class WorkCardItemSO : ScriptableObject {
	[SerializeField]
	string itemName;
	public string ItemName {
		get {
			// Without a localization manager the raw stored key is returned as is.
			if (LocalizationManager.Instance != null) {
				return LocalizationManager.Instance.GetLocalization(itemName);
			} else {
				return itemName;
			}
		}
		set { itemName = value; }
	}

	[SerializeField]
	WorkCardType workCardType;
	public WorkCardType WorkCardType {
		get { return workCardType; }
		set { workCardType = value; }
	}

	[SerializeField]
	Answer answer;
	public Answer Answer {
		get { return answer; }
		set { answer = value; }
	}

	[SerializeField]
	List<WorkCardObject> workCardObjects;
	public List<WorkCardObject> WorkCardObjects {
		get { return workCardObjects; }
		set { workCardObjects = value; }
	}

	/// <summary>
	/// Joins the picked objects' names with ", ", so two objects give "A, B"; with a null or empty
	/// list it returns the localized no-deviation text instead.
	/// </summary>
	public string GetPickedObjectsNames() {
		if (workCardObjects != null && workCardObjects.Count > 0) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < workCardObjects.Count; i++) {
				sb.Append(workCardObjects[i].WorkCardItemName);
				if (i != workCardObjects.Count - 1) {
					sb.Append(", ");
				}
			}
			return sb.ToString();
		} else {
			return LocalizationManager.Instance.GetLocalization("_noSecurityDeviation");
		}
	}
}
