/*
 * Scores a check by comparing whether any objects were found for it with whether the check expects
 * things to be ok. FindObject tells whether WorkCardGameManager's picked list holds any object of
 * a given type.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkCardAnswerChecker : MonoBehaviour {
	public bool FindObject(WorkCardType workCardType) {
		if (WorkCardGameManager.Instance.PickedWorkCardObjects.Find(x => x.WorkCardType == workCardType) != null) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Found objects on an ok check, or none on a not-ok check, give Wrong; the other two cases
	/// give Right. A null list counts as empty.
	/// </summary>
	public Answer CheckUserAnswer(TarkastuskorttiCheck tarkastuskorttiCheck, List<WorkCardObject> workCardObjects) {
		Answer answer = Answer.Empty;
		if (workCardObjects != null && workCardObjects.Count > 0) {
			if (tarkastuskorttiCheck._isOk) {
				answer = Answer.Wrong;
			} else {
				answer = Answer.Right;
			}
		} else {
			if (tarkastuskorttiCheck._isOk) {
				answer = Answer.Right;
			} else {
				answer = Answer.Wrong;
			}
		}
		return answer;
	}

	/// <summary>
	/// Same rule, with the expectation read from the tablet object's isOk flag.
	/// </summary>
	public Answer CheckUserAnswer(TabletObject tabletObject, List<WorkCardObject> workCardObjects) {
		Answer answer;
		if (workCardObjects != null && workCardObjects.Count > 0) {
			if (tabletObject.isOk) {
				answer = Answer.Wrong;
			} else {
				answer = Answer.Right;
			}
		} else {
			if (tabletObject.isOk) {
				answer = Answer.Right;
			} else {
				answer = Answer.Wrong;
			}
		}

		return answer;
	}
}
