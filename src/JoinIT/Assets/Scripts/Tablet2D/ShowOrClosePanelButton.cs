/*
 * Sets a panel active or inactive once per enable cycle, playing the menu sound; disabling the
 * button re-arms it for the next press.
 */
using UnityEngine;

public class ShowOrClosePanelButton : VRPressButton {
	[SerializeField]
	GameObject panel;
	[SerializeField]
	bool show;
	bool _canPress = true;

	void OnDisable() {
		_canPress = true;
	}

	public override void Press() {
		if (_canPress) {
			_canPress = false;
			Obdeto.UISoundManager.instance.PlayMenuCloseSound();
			panel.SetActive(show);
		}
	}
}
