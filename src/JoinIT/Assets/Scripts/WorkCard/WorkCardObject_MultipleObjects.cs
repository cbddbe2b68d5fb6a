/*
 * When picked, toggles every listed child object, so active ones turn off and inactive ones turn
 * on.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkCardObject_MultipleObjects : WorkCardObject {
	[SerializeField]
	List<GameObject> workCardChildObjects;

	public override void ChangeActivity() {
		foreach (GameObject activity in workCardChildObjects) {
			activity.SetActive(!activity.activeSelf);
		}
	}
}
