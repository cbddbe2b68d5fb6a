/*
 * When picked, hides the default object and activates items 0 through a random index, taking the
 * name from the last one, e.g. index 1 of 3 shows items 0 and 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkCardObject_Supporting : WorkCardObject {
	[SerializeField]
	GameObject defaultObject;
	[SerializeField]
	List<ObjectGroupItem> objectGroupItemList;

	public override void ChangeActivity() {
		if (objectGroupItemList != null && objectGroupItemList.Count > 0) {
			defaultObject.SetActive(false);
			int randomInt = Random.Range(0, objectGroupItemList.Count);
			WorkCardObjectSO = objectGroupItemList[randomInt].WorkCardObjectSO;
			for (int i = 0; i < objectGroupItemList.Count; i++) {
				if (i <= randomInt) {
					objectGroupItemList[i].gameObject.SetActive(true);
				}
			}
		}
	}
}
