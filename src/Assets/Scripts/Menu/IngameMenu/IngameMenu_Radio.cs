/*
 * Menu button that shows the radio through ItemManager.RadioVisible with a click sound. It ignores
 * presses for 0.5 seconds after each accepted one.
 */
using System.Collections;
using UnityEngine;

public class IngameMenu_Radio : VRPressButton {
    private bool _canPress = true;

    public override void Press()
    {
        if (!_canPress)
        {
            return;
        }
        _canPress = false;

        StartCoroutine(ResetCanPress());

        Obdeto.UISoundManager.instance.PlayButtonClickSound();
        ItemManager.instance.RadioVisible();
    }

    private IEnumerator ResetCanPress()
    {
        yield return new WaitForSeconds(0.5f);
        _canPress = true;
    }
}
