/*
 * Hides the scene's IngameMenu on press. It plays the close sound itself, because clearing
 * _visible here bypasses the menu's playSound flag.
 */
using UnityEngine;

public class IngameMenu_Close : VRPressButton
{

    private IngameMenu ingameMenu;

    private void Start()
    {
        ingameMenu = FindObjectOfType<IngameMenu>();
    }

    public override void Press()
    {
        Obdeto.UISoundManager.instance.PlayMenuCloseSound();
        ingameMenu._visible = false;
    }
}
