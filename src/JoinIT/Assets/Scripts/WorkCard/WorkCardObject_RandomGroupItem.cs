/*
 * When picked, hides the default object, activates one random group item and takes that item's
 * name asset; with no items nothing changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkCardObject_RandomGroupItem : WorkCardObject {
	[SerializeField]
	GameObject defaultObject;
	[SerializeField]
	List<ObjectGroupItem> objectGroupItemList;

	public override void ChangeActivity() {
		if (objectGroupItemList != null && objectGroupItemList.Count > 0) {
			defaultObject.SetActive(false);
			int randomInt = Random.Range(0, objectGroupItemList.Count);
			WorkCardObjectSO = objectGroupItemList[randomInt].WorkCardObjectSO;
			objectGroupItemList[randomInt].gameObject.SetActive(true);
		}
	}
}
