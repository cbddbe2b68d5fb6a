/*
 * Drives a hand-held tablet that is shown while the secondary controller's grip trigger is held
 * and is parked far below the scene when not active. Each active frame it positions itself with
 * the inherited UpdateLocation, or with its own head-relative SetLocation when debugPos is set. It
 * then calls the open or close sound according to the grip. GetTabletObjectCheck maps a
 * WorkCardType to one of twelve serialized TabletObject entries. WorkCardDone swaps the done
 * button for a back-to-menu button and scrolls the list back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tablet : HandItem
{
    [SerializeField] private TabletObject checkPersonalSafety;
    [SerializeField] private TabletObject checkTrash;
    [SerializeField] private TabletObject checkRockQuality;
    [SerializeField] private TabletObject checkSupporting;
    [SerializeField] private TabletObject checkElectricity;
    [SerializeField] private TabletObject checkVentilation;
    [SerializeField] private TabletObject checkAccessRestriction;
    [SerializeField] private TabletObject checkRoads;
    [SerializeField] private TabletObject checkInstallations;
    [SerializeField] private TabletObject checkInstructions;
    [SerializeField] private TabletObject checkRadio;
    [SerializeField] private TabletObject checkWaterRemoval;

    [SerializeField] private GameObject doneButton;
    [SerializeField] private GameObject backToMenuButton; 

    [SerializeField] private Scrollbar verticalScrollBar;

    /// <summary>
    /// The setters replace the serialized reference, and GetTabletObjectCheck returns whatever
    /// reference is current.
    /// </summary>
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
    /// When true, Update places the tablet with SetLocation instead of UpdateLocation every frame.
    /// </summary>
    public bool debugPos = false;


    private void Update()
    {
        // TabletScroll reads _itemVisible, so thumbstick scrolling works only while the grip is
        // held and the tablet is active.
        _itemVisible = isActive ? OVRInput.Get(OVRInput.Button.PrimaryHandTrigger, VRControls.Instance.secondaryController) : false;

        if (!isActive)
        {
            // Moving the tablet 100 units below the origin, rather than deactivating it, keeps
            // this Update running so the tablet can reappear once isActive turns true.
            transform.position = Vector3.down * 100;
            return;
        }

        if (debugPos)
        {
            SetLocation();
        }
        else
        {
            UpdateLocation();
        }

        if (_itemVisible)
        {
            Obdeto.UISoundManager.instance.PlayTabletOpenSound();
        }
        else
        {
            Obdeto.UISoundManager.instance.PlayTabletCloseSound();
        }
    }

    private void SetLocation()
    {
        var playerRot = GalrevelPlayerContainer.Instance.PlayerHead.transform.rotation;
        // Keeping only the y and w components gives a yaw-only rotation. Example: a head at (0,
        // 1.6, 0) facing +Z puts the tablet at (0, trackingY + 1.25, 0.4), closer and higher than
        // the in-game menu.
        playerRot.x = 0.0f;
        playerRot.z = 0.0f;

        var pos = GalrevelPlayerContainer.Instance.PlayerHead.transform.position + (Quaternion.Normalize(playerRot) * Vector3.forward / 2.5f);

        pos.y = GalrevelPlayerContainer.Instance.TrackingSpace.position.y + 1.25f;

        transform.position = pos;
        transform.rotation = playerRot;

    }

    public TabletObject GetTabletObjectCheck(WorkCardType workCardType)
    {
        // Stays null for any WorkCardType not listed, so callers get null rather than an
        // exception.
        TabletObject tabletObject = null;

        switch (workCardType)
        {

            // Names do not match one to one: Cleaning maps to the trash entry, Equipments to the
            // installations entry and Drainage to the water-removal entry.
            case WorkCardType.ProtectionEquipment:
                tabletObject = checkPersonalSafety;
                break;

            case WorkCardType.Cleaning:
                tabletObject = checkTrash;
                break;

            case WorkCardType.BedrockQuality:
                // The cases mix properties and fields, but each property returns the same field,
                // so the result is identical either way.
                tabletObject = CheckRockQuality;
                break;

            case WorkCardType.Supporting:
                tabletObject = CheckSupporting;
                break;

            case WorkCardType.ElectricalSafety:
                tabletObject = CheckElectricity;
                break;

            case WorkCardType.Ventilation:
                tabletObject = checkVentilation;
                break;

            case WorkCardType.AccessRestrictions:
                tabletObject = checkAccessRestriction;
                break;

            case WorkCardType.Roads:
                tabletObject = checkRoads;
                break;

            case WorkCardType.Equipments:
                tabletObject = checkInstallations;
                break;

            case WorkCardType.Instructions:
                tabletObject = checkInstructions;
                break;

            case WorkCardType.RadioReception:
                tabletObject = checkRadio;
                break;

            case WorkCardType.Drainage:
                tabletObject = CheckWaterRemoval;
                break;

            default:
                break;
        }


        return tabletObject;
    }

    public void WorkCardDone()
    {
        doneButton.SetActive(false);
        backToMenuButton.SetActive(true);
        // A value of 1 is the scrollbar's upper end, which is the top of the list for the default
        // bottom-to-top direction.
        verticalScrollBar.value = 1;
    }
}
