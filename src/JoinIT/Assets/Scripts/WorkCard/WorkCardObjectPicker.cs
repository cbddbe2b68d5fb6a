/*
 * Chooses which of the given work card objects become deviations, calling ChangeActivity on each
 * chosen one and returning the chosen list.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkCardObjectPicker : MonoBehaviour {
	List<WorkCardObject> workCardObjectList = new List<WorkCardObject>();
	int maxPickedObjects;
	List<WorkCardObject> pickedWorkCardObjects;

	void PickOneWorkCardObject() {
		workCardObjectList[0].ChangeActivity();
		pickedWorkCardObjects.Add(workCardObjectList[0]);
		workCardObjectList.Remove(workCardObjectList[0]);
	}

	void PickRandomWorkCardObjects() {
		int randomInt = Random.Range(0, workCardObjectList.Count);
		WorkCardObject workCardObject = workCardObjectList[randomInt];
		if (!pickedWorkCardObjects.Contains(workCardObject)) {
			workCardObject.ChangeActivity();
			pickedWorkCardObjects.Add(workCardObject);
			workCardObjectList.Remove(workCardObject);
		}
	}

	/// <summary>
	/// A single item is always picked; with n &gt; 1 items, Random.Range(1, n) excludes n, so
	/// between 1 and n - 1 are picked, e.g. 4 items give 1 to 3. An empty array returns an empty
	/// list.
	/// </summary>
	public List<WorkCardObject> GetWorkCardObjects(WorkCardObject[] workCardItems) {
		workCardObjectList = new List<WorkCardObject>(workCardItems);
		pickedWorkCardObjects = new List<WorkCardObject>();
		try {
			if (workCardItems.Length == 1) {
				PickOneWorkCardObject();
			} else if (workCardItems.Length > 1) {
				maxPickedObjects = Random.Range(1, workCardItems.Length);
				while (pickedWorkCardObjects.Count < maxPickedObjects && workCardObjectList.Count > 0) {
					PickRandomWorkCardObjects();
				}
			}
		} catch (System.Exception ex) {
			Debug.LogError("GetWorkCardObjects: " + ex.Message);
		}
		return pickedWorkCardObjects;
	}
}
