/*
 * A VR button that swaps the left and right hand controls, then ignores further presses for half a
 * second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class IngameMenu_FlipHands : VRPressButton {
    private bool _canPress = true;
    /// <summary>
    /// Each accepted press flips the shared VRControls flag, so two presses restore the original
    /// hand layout.
    /// </summary>
    public override void Press() {
        if (_canPress)
        {
            VRControls.Instance.flippedControls = !VRControls.Instance.flippedControls;
            _canPress = false;
            Obdeto.UISoundManager.instance.PlayButtonClickSound();
            StartCoroutine(ResetCanPress());
        }
    }

    /// <summary>
    /// A disabled object's coroutines stop, so the lock is reset here or the button would stay
    /// dead.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
        _canPress = true;
    }

    private IEnumerator ResetCanPress()
    {
        yield return new WaitForSeconds(0.5f);
        _canPress = true;
    }
}
