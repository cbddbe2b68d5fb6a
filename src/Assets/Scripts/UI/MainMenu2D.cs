/*
 * Main menu button handlers for the non-VR build. Each handler plays a UI sound through the shared
 * sound manager, then either loads a scene by name, switches the localization language, or shows
 * or hides the language or credits panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu2D : MonoBehaviour
{
    [SerializeField] GameObject languageButtons;
    [SerializeField] GameObject credits;

    public void OpenDrifting()
    {
        Obdeto.UISoundManager.instance.PlayButtonClickSound();
        SceneManager.LoadScene("Drifting");
    }

    public void OpenMining()
    {
        Obdeto.UISoundManager.instance.PlayButtonClickSound();
        SceneManager.LoadScene("Mining");
    }
    
    public void OpenLanguageMenu()
    {
        // The panel's state is read before SetActive flips it, so the sound matches the change: an
        // active panel plays the close sound and then gets hidden.
        if (languageButtons.activeInHierarchy)
        {
            Obdeto.UISoundManager.instance.PlayMenuCloseSound();
        }
        else
        {
            Obdeto.UISoundManager.instance.PlayMenuOpenSound();
        }
        languageButtons.SetActive(!languageButtons.activeInHierarchy);
    }

    public void ChangeToFi()
    {
        Obdeto.UISoundManager.instance.PlayButtonClickSound();
        LocalizationManager.Instance.ChangeLanguge("fi");
        // Choosing a language also closes the language panel, so it does not stay open after a
        // pick.
        languageButtons.SetActive(false);
    }

    public void ChangeToEn()
    {
        Obdeto.UISoundManager.instance.PlayButtonClickSound();
        LocalizationManager.Instance.ChangeLanguge("en");
        languageButtons.SetActive(false);
    }

    public void OpenCredits()
    {
        if (credits.activeInHierarchy)
        {
            Obdeto.UISoundManager.instance.PlayMenuCloseSound();
        }else if (!credits.activeInHierarchy)
        {
            Obdeto.UISoundManager.instance.PlayMenuOpenSound();
        }
        credits.SetActive(!credits.activeInHierarchy);
        
    }
}
