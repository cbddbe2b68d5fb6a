/*
 * Shows a random water level on a tank, low when its WorkCardObjectInvisible is ok and near full
 * otherwise, as a percentage text and as the water object's height.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterTank : MonoBehaviour {
	float waterLevel;
	[SerializeField]
	GameObject waterObject;
	[SerializeField]
	Text waterText;
	WorkCardObjectInvisible workCardObject;

	void Start() {
		workCardObject = GetComponent<WorkCardObjectInvisible>();
		SetWaterLevel();
	}

	void SetWaterLevel() {
		if (workCardObject.isOk) {
			waterLevel = Random.Range(0.0f, 50.0f);
		} else {
			waterLevel = Random.Range(95.0f, 100.0f);
		}
		waterText.text = Mathf.RoundToInt(waterLevel).ToString() + " %";
		// Maps 0–100 % onto local y from -0.35 to 0.54; e.g. 50 % gives -0.35 + 0.5 × 0.89 =
		// 0.095.
		waterLevel = Mathf.Lerp(-0.35f, 0.54f, waterLevel / 100.0f);
		waterObject.transform.localPosition = Vector3.up * waterLevel;
	}
}
