/*
 * Keeps a summary canvas in front of the player's head every frame and fills it with one panel per
 * work card type. CreateSummaryPanelItems reuses the panel already made for a type or instantiates
 * one from the template, fills it from the item, and then shows the canvas.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkCardSummary : MonoBehaviour {
	[SerializeField]
	GameObject summaryCanvas;
	[SerializeField]
	GameObject summaryPanel;
	[SerializeField]
	GameObject summaryItemTemplate;
	List<SummaryPanel> summaryItems;

	void Awake() {
		summaryItems = new List<SummaryPanel>();
	}

	void Update() {
		SetLocation();
	}

	void SetLocation() {
		Quaternion rot = GalrevelPlayerContainer.Instance.PlayerHead.transform.rotation;
		// Zeroing x and z before normalizing keeps roughly just the yaw, so the canvas stays
		// upright while turning with the head.
		rot.x = rot.z = 0;
		// Placed 0.4 units ahead of the head and at a fixed 1.25 units above the tracking space,
		// whatever the head height.
		Vector3 pos = GalrevelPlayerContainer.Instance.PlayerHead.transform.position + Quaternion.Normalize(rot) * Vector3.forward / 2.5f;
		pos.y = GalrevelPlayerContainer.Instance.TrackingSpace.position.y + 1.25f;
		transform.position = pos;
		transform.rotation = rot;
	}

	SummaryPanel FindTemplate(WorkCardType workCardType) {
		// Null while no panels exist yet, which makes the caller create one.
		if (summaryItems != null && summaryItems.Count > 0) {
			return summaryItems.Find(x => x.WorkCardType == workCardType);
		} else {
			return null;
		}
	}

	public void CreateSummaryPanelItems(List<WorkCardItemSO> workCardItems) {
		for (int i = 0; i < workCardItems.Count; i++) {
			SummaryPanel summaryTemplate = FindTemplate(workCardItems[i].WorkCardType);
			if (summaryTemplate == null) {
				GameObject go = Instantiate(summaryItemTemplate, summaryPanel.transform);
				summaryTemplate = go.GetComponent<SummaryPanel>();
				summaryTemplate.WorkCardType = workCardItems[i].WorkCardType;
				summaryTemplate.SetTemplate(workCardItems[i]);
				go.SetActive(true);
				summaryItems.Add(summaryTemplate);
			} else {
				summaryTemplate.SetTemplate(workCardItems[i]);
				summaryItems[i].gameObject.SetActive(true);
			}
		}
		summaryCanvas.SetActive(true);
	}
}
