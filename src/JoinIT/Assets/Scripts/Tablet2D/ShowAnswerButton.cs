/*
 * A tablet button that shows the tablet object's summary panel and then points the player at the
 * picked work card objects that match its parent panel's type. Update works out each frame whether
 * the button counts as visible. Press only acts when the button is visible and off its half-second
 * cooldown, while Press2d skips both checks. ShowDeviationToPlayer hides every HighlightObject and
 * then lights and teleports to matching EndTeleportPoints, using Locomotion in VR and
 * JoystickMovement with a yaw otherwise.
 */
using System.Collections;
using UnityEngine;

public class ShowAnswerButton : VRPressButton {
	[SerializeField]
	bool _canPress = true;
	[SerializeField]
	TabletObject tabletObject;
	bool _isVisible;

	void Update() {
		// While the tablet is inactive, _isVisible keeps whatever value it last had.
		if (!FindObjectOfType<Tablet>(true).gameObject.activeInHierarchy) return;
		// The height is the tablet object's y in the tablet's local space times 100; e.g. a local
		// y of 0.05 gives 5, which lies inside the band (-10, 7), so the button is visible.
		float tabletHeight = FindObjectOfType<Tablet>(true).gameObject.transform.InverseTransformPoint(tabletObject.transform.position).y * 100;
		if (tabletHeight > -10f && tabletHeight < 7f) {
			_isVisible = true;
		} else {
			_isVisible = false;
		}
	}

	void OnDisable() {
		// Stopping a pending ResetCanPress would otherwise leave _canPress false after
		// re-enabling, so it is restored here.
		StopAllCoroutines();
		_canPress = true;
	}

	IEnumerator ResetCanPress() {
		yield return new WaitForSeconds(0.5f);
		_canPress = true;
	}

	void ShowDeviationToPlayer() {
		// All existing highlights are cleared first so only the current work card's objects stay
		// lit.
		HighlightObject[] allObjects = FindObjectsOfType<HighlightObject>();
		foreach (HighlightObject go in allObjects) {
			go.SetVisible(false);
		}
		if (GameManager.Instance.isInVR) {
			Locomotion loco = FindObjectOfType<Locomotion>();
			WorkCardPanelItem panel = GetComponentInParent<WorkCardPanelItem>();
			WorkCardObject[] allWorkCardObjects = FindObjectsOfType<WorkCardObject>(true);
			foreach (WorkCardObject wco in allWorkCardObjects) {
				// Only objects of the panel's work card type that are also in the picked list
				// qualify; with several matches, each teleports in turn and the player ends at the
				// last.
				if (panel.workcardType == wco.WorkCardType && TabletGameManager.Instance.PickedWorkCardObjects.Contains(wco)) {
					EndTeleportPoint etp = wco.GetComponent<EndTeleportPoint>();
					if (etp != null) {
						foreach (HighlightObject go in etp.highlightObjs) {
							go.SetVisible(true);
						}
						if (!etp.dontTeleport) {
							Vector3 targetPos = etp.target.position;
							loco.TeleportPlayer(targetPos);
						}
					}
				}
			}
		} else {
			JoystickMovement player = FindObjectOfType<JoystickMovement>();
			WorkCardPanelItem panel = GetComponentInParent<WorkCardPanelItem>();
			WorkCardObject[] allWorkCardObjects = FindObjectsOfType<WorkCardObject>(true);
			Tablet2D tablet2D = FindObjectOfType<Tablet2D>();
			tablet2D.IsVisible = false;
			foreach (WorkCardObject wco in allWorkCardObjects) {
				if (panel.workcardType == wco.WorkCardType && TabletGameManager.Instance.PickedWorkCardObjects.Contains(wco)) {
					EndTeleportPoint etp = wco.GetComponent<EndTeleportPoint>();
					if (etp != null) {
						foreach (HighlightObject go in etp.highlightObjs) {
							go.SetVisible(true);
						}
						if (!etp.dontTeleport) {
							Vector3 targetPos = etp.target.position;
							// Outside VR the player's facing is also set to the target's yaw.
							float targetYRotation = etp.target.eulerAngles.y;
							player.TeleportPlayer(targetPos, targetYRotation);
						}
					}
				}
			}
		}
	}

	public override void Press() {
		if (_canPress && _isVisible) {
			// Cleared at once and restored by ResetCanPress after 0.5 s, so presses within that
			// window are ignored; the sound plays even when tabletObject is null.
			_canPress = false;
			Obdeto.UISoundManager.instance.PlayMenuOpenSound();
			if (tabletObject != null) {
				tabletObject.ShowSummaryPanel();
				ShowDeviationToPlayer();
			}
			StartCoroutine(ResetCanPress());
		}
	}

	/// <summary>
	/// Same effect as Press without the visibility or cooldown checks; tabletObject must be set.
	/// </summary>
	public void Press2d() {
		Obdeto.UISoundManager.instance.PlayMenuOpenSound();
		tabletObject.ShowSummaryPanel();
		ShowDeviationToPlayer();
	}
}
