/*
 * Drives a slide-in tablet panel that holds twelve TabletObject checks, one per work card
 * category. Every frame the container eases toward its on-screen anchor or toward 1080 units below
 * it, depending on IsVisible. GetTabletObjectCheck maps a WorkCardType to its check, WorkCardDone
 * swaps the done button for the continue button, and CheckAnswers hands grading to
 * TabletGameManager after a click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Tablet2D : MonoBehaviour
{

    public TabletObject CheckPersonalSafety { get => checkPersonalSafety; set => checkPersonalSafety = value; }
    public TabletObject CheckTrash { get => checkTrash; set => checkTrash = value; }
    public TabletObject CheckRockQuality { get => checkRockQuality; set => checkRockQuality = value; }
    public TabletObject CheckSupporting { get => checkSupporting; set => checkSupporting = value; }
    public TabletObject CheckElectricity { get => checkElectricity; set => checkElectricity = value; }
    public TabletObject CheckVentilation { get => checkVentilation; set => checkVentilation = value; }
    public TabletObject CheckAccessRestriction { get => checkAccessRestriction; set => checkAccessRestriction = value; }
    public TabletObject CheckRoads { get => checkRoads; set => checkRoads = value; }
    public TabletObject CheckInstallations { get => checkInstallations; set => checkInstallations = value; }
    public TabletObject CheckInstructions { get => checkInstructions; set => checkInstructions = value; }
    public TabletObject CheckRadio { get => checkRadio; set => checkRadio = value; }
    public TabletObject CheckWaterRemoval { get => checkWaterRemoval; set => checkWaterRemoval = value; }
    /// <summary>
    /// JoystickMovement reads this to freeze both on-screen joysticks while the tablet is shown.
    /// </summary>
    public bool IsVisible { get => isVisible; set => isVisible = value; }

    [SerializeField] TabletObject checkPersonalSafety;
    [SerializeField] TabletObject checkTrash;
    [SerializeField] TabletObject checkRockQuality;
    [SerializeField] TabletObject checkSupporting;
    [SerializeField] TabletObject checkElectricity;
    [SerializeField] TabletObject checkVentilation;
    [SerializeField] TabletObject checkAccessRestriction;
    [SerializeField] TabletObject checkRoads;
    [SerializeField] TabletObject checkInstallations;
    [SerializeField] TabletObject checkInstructions;
    [SerializeField] TabletObject checkRadio;
    [SerializeField] TabletObject checkWaterRemoval;
    [SerializeField] RectTransform uiContainer;
    [SerializeField] GameObject doneButton;
    [SerializeField] GameObject continueButton;
    [SerializeField] Scrollbar verticalScrollBar;

    [SerializeField] bool isVisible;

    Canvas canvas;

    void Start()
    {
        canvas = GetComponent<Canvas>();
        // The container starts 1080 units below its anchor, so on first show it slides up from
        // off-screen instead of appearing in place.
        uiContainer.anchoredPosition = Vector3.down * 1080;
    }

    void Update()
    {
        UpdateMenuPosition();
    }

    void UpdateMenuPosition()
    {
        if (IsVisible)
        {
            // A Lerp factor of 0.25 per frame covers a quarter of the remaining gap each frame.
            // Starting from -1080, the container is at -810 after one frame and -607.5 after two,
            // closing in on zero without landing exactly. The slide speed therefore depends on
            // frame rate.
            uiContainer.anchoredPosition = Vector3.Lerp(uiContainer.anchoredPosition, Vector3.zero, 0.25f);
        }
        else
        {
            uiContainer.anchoredPosition = Vector3.Lerp(uiContainer.anchoredPosition, Vector3.down * 1080, 0.25f);
        }
    }

    /// <summary>
    /// Any WorkCardType without a case returns null. Some cases read the property and others the
    /// backing field, but both resolve to the same serialized field.
    /// </summary>
    public TabletObject GetTabletObjectCheck(WorkCardType workCardType)
    {
        TabletObject returnObject = null;
        switch (workCardType)
        {
            case WorkCardType.ProtectionEquipment:
                returnObject = checkPersonalSafety;
                break;
            case WorkCardType.Cleaning:
                returnObject = checkTrash;
                break;
            case WorkCardType.BedrockQuality:
                returnObject = CheckRockQuality;
                break;
            case WorkCardType.Supporting:
                returnObject = CheckSupporting;
                break;
            case WorkCardType.ElectricalSafety:
                returnObject = CheckElectricity;
                break;
            case WorkCardType.Ventilation:
                returnObject = checkVentilation;
                break;
            case WorkCardType.AccessRestrictions:
                returnObject = checkAccessRestriction;
                break;
            case WorkCardType.Roads:
                returnObject = checkRoads;
                break;
            case WorkCardType.Equipments:
                returnObject = checkInstallations;
                break;
            case WorkCardType.Instructions:
                returnObject = checkInstructions;
                break;
            case WorkCardType.RadioReception:
                returnObject = checkRadio;
                break;
            case WorkCardType.Drainage:
                returnObject = CheckWaterRemoval;
                break;
            default:
                break;
        }

        return returnObject;
    }

    public void WorkCardDone()
    {
        // The done button is hidden and the continue button shown, so this call moves the tablet
        // from answering to the next step.
        doneButton.SetActive(false);
        continueButton.SetActive(true);
        // Sets the scrollbar to the maximum of its 0 to 1 range.
        verticalScrollBar.value = 1;
    }

    public void CheckAnswers()
    {
        Obdeto.UISoundManager.instance.PlayButtonClickSound();
        // Grading is done entirely by TabletGameManager; this handler only adds the click sound.
        TabletGameManager.Instance.CheckAnswers();
    }
    public void ReturnToMenu()
    {
        Obdeto.UISoundManager.instance.PlayButtonClickSound();
        SceneManager.LoadScene("MainMenu");
    }
}
