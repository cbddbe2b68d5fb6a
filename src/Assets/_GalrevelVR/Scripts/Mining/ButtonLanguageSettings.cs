/*
 * A VR press button that toggles the language selection container, plays the matching menu open or
 * close sound, and ignores further presses for half a second.
 */
using System.Collections;
using UnityEngine;
using Obdeto;

public class ButtonLanguageSettings : VRPressButton {
    [SerializeField] GameObject languageContainer;

    bool canPress = true;

    private void OnDisable() {
        // Stopping the coroutine would otherwise leave canPress false for good, so the flag is
        // reset here.
        StopAllCoroutines();
        canPress = true;
    }

    public override void Press() {
        if (canPress) {
            canPress = false;
            languageContainer.SetActive(!languageContainer.activeSelf);

            if (languageContainer.activeSelf) {
                UISoundManager.instance.PlayMenuOpenSound();
            }
            else {
                UISoundManager.instance.PlayMenuCloseSound();
            }

            StartCoroutine(ResetCanPress());
        }
    }

    IEnumerator ResetCanPress() {
        yield return new WaitForSeconds(0.5f);
        canPress = true;
    }
}
