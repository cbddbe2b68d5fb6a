/*
 * A VR button that switches the game language and hides its language container, locking presses
 * for half a second.
 */
using System.Collections;
using UnityEngine;

public class LanguageButton : VRPressButton
{
    [SerializeField] private string language;
    [SerializeField] private GameObject languageContainer;
    private bool _canPress = true;

    /// <summary>
    /// Coroutines stop on disable, so the lock is cleared here to keep the button usable when it is
    /// shown again.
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

    public override void Press()
    {
        if (_canPress)
        {
            _canPress = false;
            Obdeto.UISoundManager.instance.PlayButtonClickSound();
            // The serialized language string is passed on unchanged.
            LocalizationManager.Instance.ChangeLanguge(language);

            StartCoroutine(ResetCanPress());

            languageContainer.SetActive(false);
        }
    }
}
