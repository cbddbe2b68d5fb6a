/*
 * Fills answer and picked-item texts from a work card item: SetPanel uses localized texts and
 * shows the panel, while SetTemplate writes fixed literal texts, adds a case for an empty answer,
 * and leaves visibility unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SummaryPanel : MonoBehaviour {
	public WorkCardType WorkCardType {
		get { return workCardType; }
		set { workCardType = value; }
	}
	[SerializeField]
	Text answerText;
	[SerializeField]
	Text pickedItemsNamesText;
	WorkCardType workCardType;

	public void SetPanel(WorkCardItemSO workCardItem) {
		if (workCardItem.Answer == Answer.Right) {
			answerText.text = LocalizationManager.Instance.GetLocalization("_answerCorrect");
		} else {
			answerText.text = LocalizationManager.Instance.GetLocalization("_answerIncorrect");
		}
		pickedItemsNamesText.text = workCardItem.GetPickedObjectsNames();
		gameObject.SetActive(true);
	}

	public void SetTemplate(WorkCardItemSO workCardItem) {
		if(workCardItem.Answer == Answer.Empty) {
			answerText.text = "Vastaus: -";
		} else if (workCardItem.Answer == Answer.Right) {
			answerText.text = "Vastaus: Oikein";
		} else {
			answerText.text = "Vastaus: Väärin";
		}
		pickedItemsNamesText.text = workCardItem.GetPickedObjectsNames();
	}
}
