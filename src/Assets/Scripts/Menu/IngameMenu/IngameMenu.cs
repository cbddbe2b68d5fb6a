/*
 * Shows or hides an in-game menu each frame from the public _visible flag, which the controller
 * Start button sets, the Space key toggles and other scripts can clear. Each change made here
 * plays the open or close sound once through playSound. Opening with Start also places the menu in
 * front of the player's head.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameMenu : MonoBehaviour
{
    [SerializeField] private GameObject menuContainer;
    [SerializeField] private Canvas progressBarContainer;
    [SerializeField] private Image progressBar;
    /// <summary>
    /// Writes from other scripts leave playSound unset, so Update plays no sound for them.
    /// </summary>
    public bool _visible = true;
    private float _progress;
    private bool playSound;

    private void Update()
    {
        // Runs before the Space check, so pressing both in one frame opens the menu and then
        // toggles it closed again.
        OpenMenu();

        if (Input.GetKeyDown(KeyCode.Space))
        {
            _visible = !_visible;
            playSound = true;
        }

        if (_visible)
        {
            menuContainer.SetActive(true);
            if (playSound) {
                Obdeto.UISoundManager.instance.PlayMenuOpenSound();
                playSound = false;
            }
        }
        else
        {
            menuContainer.SetActive(false);
            if (playSound) {
                Obdeto.UISoundManager.instance.PlayMenuCloseSound();
                playSound = false;
            }
        }
    }

    private void OpenMenu()
    {
        
        if (OVRInput.GetDown(OVRInput.Button.Start))
        {
            _visible = true;
            playSound = true;
            SetLocation();
        }
    }

    private void OpenMenu_Hands()
    {
        if (_visible)
        {
            progressBarContainer.gameObject.SetActive(false);
            return;
        }

        if (HandControls.instance.GetMenuGesture())
        {
            progressBarContainer.transform.position = GalrevelPlayerContainer.Instance.PlayerHead.position + GalrevelPlayerContainer.Instance.PlayerHead.forward / 2; 
            progressBarContainer.transform.rotation = GalrevelPlayerContainer.Instance.PlayerHead.rotation;
            progressBarContainer.gameObject.SetActive(true);

            _progress += Time.deltaTime;

            progressBar.fillAmount = _progress;
        }
        else
        {
            progressBarContainer.gameObject.SetActive(false);
            _progress = 0f;
        }

        if (_progress >= 1)
        {
            _visible = true;
        }
    }

    public void SetLocation()
    {
        var playerRot = GalrevelPlayerContainer.Instance.PlayerHead.transform.rotation;
        // Zeroing x and z and normalizing leaves a rotation about the vertical axis only, so the
        // menu follows the head's heading without its pitch or roll.
        playerRot.x = 0.0f;
        playerRot.z = 0.0f;

        // Example: a head at (0, 1.7, 0) looking along +Z gives (0, 1.7, 0.667), and the next step
        // then replaces the height.
        var pos = GalrevelPlayerContainer.Instance.PlayerHead.transform.position + (Quaternion.Normalize(playerRot) * Vector3.forward / 1.5f);

        pos.y = GalrevelPlayerContainer.Instance.TrackingSpace.position.y + 1f;

        transform.position = pos;
        transform.rotation = playerRot;

    }
}
