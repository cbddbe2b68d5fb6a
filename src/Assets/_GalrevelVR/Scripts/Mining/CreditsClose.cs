/*
 * A press plays the menu-close sound and hides the credits panel.
 */
using UnityEngine;
using Obdeto;

public class CreditsClose : VRPressButton {
    [SerializeField]
    GameObject creditsPanel;

    public override void Press() {
        UISoundManager.instance.PlayMenuCloseSound();
        creditsPanel.SetActive(false);
    }
}
