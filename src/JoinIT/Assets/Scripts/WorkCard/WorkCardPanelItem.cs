/*
 * Shows a list of name assets as one uppercased, parenthesized text, filled on Awake and again on
 * any SetPanel call.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class WorkCardPanelItem : MonoBehaviour {
	public List<WorkCardObjectSO> WorkCardObjects {
		get { return workCardObjects; }
		set { workCardObjects = value; }
	}
	[SerializeField]
	List<WorkCardObjectSO> workCardObjects;
	[SerializeField]
	Text objectsText;

	public WorkCardType workcardType;

	void Awake() {
		SetPanel();
	}

	/// <summary>
	/// Names are joined by ", "; a null or empty list gives "-", so the panel reads "(-)".
	/// </summary>
	string GetPickedObjectsNames() {
		if (workCardObjects != null && workCardObjects.Count > 0) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < workCardObjects.Count; i++) {
				sb.Append(workCardObjects[i].ObjectName);
				if (i != workCardObjects.Count - 1) {
					sb.Append(", ");
				}
			}
			return sb.ToString();
		} else {
			return "-";
		}
	}

	public void SetPanel() {
		// For example, names Gas and Tool show "(GAS, TOOL)".
		objectsText.text = "(" + GetPickedObjectsNames().ToUpper() + ")";
	}
}
