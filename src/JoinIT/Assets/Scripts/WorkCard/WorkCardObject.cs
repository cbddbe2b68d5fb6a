/*
 * Base for scene objects a work card can pick; it links a GameObject, a type and a name asset, and
 * subclasses override ChangeActivity to alter the scene when the object is picked.
 */
using UnityEngine;

public class WorkCardObject : MonoBehaviour {
	[SerializeField]
	WorkCardObjectSO workCardObjectSO;
	public string WorkCardItemName {
		get {
			// Placeholder text is returned when no name asset is assigned.
			if (WorkCardObjectSO != null) {
				return WorkCardObjectSO.ObjectName;
			} else {
				return "?????";
			}
		}
	}
	public GameObject WorkCardGameObject {
		get { return workCardGameObject; }
		set { workCardGameObject = value; }
	}
	public WorkCardType WorkCardType {
		get { return workCardType; }
		set { workCardType = value; }
	}
	public bool CanBeSelected {
		get { return canBeSelected; }
		set { canBeSelected = value; }
	}
	public WorkCardObjectSO WorkCardObjectSO {
		get { return workCardObjectSO; }
		set { workCardObjectSO = value; }
	}
	[SerializeField]
	WorkCardType workCardType;
	[SerializeField]
	GameObject workCardGameObject;
	bool canBeSelected = true;

	void Awake() {
		// Falls back to this object so subclasses acting on WorkCardGameObject change this object
		// when nothing was assigned.
		if (workCardGameObject == null) {
			workCardGameObject = gameObject;
		}
	}

	public virtual void ChangeActivity() {

	}
}
