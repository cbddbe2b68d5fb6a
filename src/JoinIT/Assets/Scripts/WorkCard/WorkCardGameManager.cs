/*
 * Singleton that picks work card objects from the scene, sorts them into per-type copies of the
 * work card items and, on CheckAnswers, scores each type and passes the results to
 * WorkCardSummary. Awake sets the instance, gets the picker and checker, and clones each
 * WorkCardItemSO. Start then picks from workCardObjects when drawObjects is set, or from
 * onlyTesting otherwise. The picked list is shared with other classes through
 * PickedWorkCardObjects.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkCardGameManager : MonoBehaviour {
	[SerializeField]
	bool drawObjects;
	[SerializeField]
	List<WorkCardItemSO> workCardItemSOs;
	// All scene items
	[SerializeField]
	WorkCardObject[] workCardObjects;
	public WorkCardObject[] WorkCardObjects {
		get { return workCardObjects; }
		set { workCardObjects = value; }
	}

	// Picked items from WorkCardObjectPicker
	List<WorkCardObject> pickedWorkCardObjects;
	public List<WorkCardObject> PickedWorkCardObjects {
		get { return pickedWorkCardObjects; }
		set { pickedWorkCardObjects = value; }
	}

	[SerializeField]
	Tarkastuskortti tarkastuskortti;
	WorkCardObjectPicker workCardObjectPicker;
	// Compare picked items to WorkCards - check answers.
	WorkCardAnswerChecker workCardAnswerChecker;

	[SerializeField]
	WorkCardSummary workCardSummary;

	[SerializeField]
	WorkCardObject[] onlyTesting;

	static WorkCardGameManager instance;
	public static WorkCardGameManager Instance {
		get { return instance; }
	}

	void Awake() {
		if (instance == null) {
			instance = this;
		} else {
			Destroy(gameObject);
		}
		if (workCardObjectPicker == null) {
			workCardObjectPicker = GetComponent<WorkCardObjectPicker>();
		} else {
			workCardObjectPicker = gameObject.AddComponent<WorkCardObjectPicker>();
		}
		if (workCardAnswerChecker == null) {
			workCardAnswerChecker = GetComponent<WorkCardAnswerChecker>();
		} else {
			workCardAnswerChecker = gameObject.AddComponent<WorkCardAnswerChecker>();
		}

		for (int i = 0; i < workCardItemSOs.Count; i++) {
			// Because of the cloning, added objects and answers change run-time copies, not the
			// assets.
			workCardItemSOs[i] = Instantiate(workCardItemSOs[i]);
		}
	}

	void Start() {
		if (drawObjects) {
			if (workCardObjectPicker != null && workCardObjects != null && workCardObjects.Length > 0) {
				pickedWorkCardObjects = workCardObjectPicker.GetWorkCardObjects(workCardObjects);
				AddPickedObjectsToWorkCardItems();
			}
		} else {
			pickedWorkCardObjects = workCardObjectPicker.GetWorkCardObjects(onlyTesting);
			AddPickedObjectsToWorkCardItems();
		}
	}

	void AddPickedObjectsToWorkCardItems() {
		for (int i = 0; i < pickedWorkCardObjects.Count; i++) {
			// Each picked object goes to the first item with the same type; objects with no
			// matching item are skipped and an object already in the item is not added twice.
			WorkCardItemSO workCardTemplate = workCardItemSOs.Find(x => x.WorkCardType == pickedWorkCardObjects[i].WorkCardType);
			if (workCardTemplate != null && !workCardTemplate.WorkCardObjects.Contains(pickedWorkCardObjects[i])) {
				workCardTemplate.WorkCardObjects.Add(pickedWorkCardObjects[i]);
			}
		}
	}

	public void CheckAnswers() {
		for (int i = 0; i < workCardItemSOs.Count; i++) {
			// Each item's answer depends on that type's check and on whether any picked objects
			// were added to it; the summary is built only after all answers are set.
			TarkastuskorttiCheck tarkastuskorttiCheck = tarkastuskortti.GetTarkastuskorttiCheck(workCardItemSOs[i].WorkCardType);
			workCardItemSOs[i].Answer = workCardAnswerChecker.CheckUserAnswer(tarkastuskorttiCheck, workCardItemSOs[i].WorkCardObjects);
		}
		workCardSummary.CreateSummaryPanelItems(workCardItemSOs);
	}
}
