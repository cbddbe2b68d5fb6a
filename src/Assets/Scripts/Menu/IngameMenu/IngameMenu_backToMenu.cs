/*
 * A VR button that fades the screen to black and then loads the MainMenu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IngameMenu_backToMenu : VRPressButton
{
    private bool _canPress = true;

    private OVRScreenFade fade;

    private void Start()
    {
        fade = FindObjectOfType<OVRScreenFade>();    
    }

    /// <summary>
    /// _canPress is never set back to true, so only the first press starts the fade and scene load.
    /// </summary>
    public override void Press()
    {
        if (_canPress)
        {
            _canPress = false;
            Obdeto.UISoundManager.instance.PlayButtonClickSound();
            StartCoroutine(ChangeScene());
        }

    }

    IEnumerator ChangeScene() {
        fade.fadeColor = Color.black;
        fade.fadeTime = 0.5f;
        fade.FadeOut();

        // The 0.6-second wait is a little longer than the 0.5-second fade, so the load happens on
        // a fully black screen.
        yield return new WaitForSeconds(0.6f);
        SceneManager.LoadScene("MainMenu");
    }
}
