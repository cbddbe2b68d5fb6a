/*
 * A press plays the menu-open sound, shows the credits container and hides the language container.
 */
using UnityEngine;
using Obdeto;

public class ButtonCredits : VRPressButton {
    [SerializeField] GameObject creditsContainer;
    [SerializeField] GameObject languageContainer;

    public override void Press() {
        UISoundManager.instance.PlayMenuOpenSound();
        creditsContainer.SetActive(true);
        languageContainer.SetActive(false);
    }
}
