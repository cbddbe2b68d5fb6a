/*
 * When picked, swaps the active tunnel object for the wrong one and moves the work card object to
 * the local position and world rotation of a target transform.
 */
using UnityEngine;

public class WorkCardObject_ChangeLocation : WorkCardObject {
	[SerializeField]
	GameObject currentTunnelObject, wrongTunnelObject;
	[SerializeField]
	Transform newLocationTransform;

	public override void ChangeActivity() {
		currentTunnelObject.SetActive(false);
		wrongTunnelObject.SetActive(true);
		WorkCardGameObject.transform.localPosition = newLocationTransform.localPosition;
		WorkCardGameObject.transform.rotation = newLocationTransform.rotation;
	}
}
