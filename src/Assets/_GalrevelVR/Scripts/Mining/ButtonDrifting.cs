/*
 * A press fades the view to black and then loads the Drifting scene, ignoring any further presses
 * once it has started.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Obdeto;

public class ButtonDrifting : VRPressButton {
    /// <summary>
    /// Cleared on the first press and never set again, so the scene-change coroutine starts only
    /// once for this object.
    /// </summary>
    bool canPress = true;

    OVRScreenFade fade;

    private void Start() {
        fade = FindObjectOfType<OVRScreenFade>();
    }

    public override void Press() {
        if (canPress) {
            canPress = false;
            UISoundManager.instance.PlayButtonClickSound();
            StartCoroutine(ChangeScene());
        }
    }

    private IEnumerator ChangeScene() {
        fade.fadeColor = Color.black;
        fade.fadeTime = 0.5f;
        fade.FadeOut();
        // Waits slightly longer than the 0.5 s fade, so the screen is fully black before the scene
        // loads.
        yield return new WaitForSeconds(0.6f);
        SceneManager.LoadScene("Drifting");
    }
}
