/*
 * Drives a hand-held card item with the same pattern as Tablet. It is visible while the secondary
 * grip trigger is held, parked 100 units below the origin when not active, and otherwise
 * positioned by the inherited UpdateLocation. While active, it copies the _isOk value of each of
 * its twelve TarkastuskorttiCheck entries into a matching private bool every frame.
 * GetTarkastuskorttiCheck resolves a WorkCardType to one of those entries.
 */
using UnityEngine;

public class Tarkastuskortti : HandItem
{
   /// <summary>
   /// Snapshots of the matching check's _isOk, refreshed only on frames where the item is active;
   /// while it is inactive they keep their last values.
   /// </summary>
   private bool _personalSafety;
   private bool _trash;
   private bool _rockQuality;
   private bool _supporting;
   private bool _electricity;
   private bool _ventilation;
   private bool _accessRestriction;
   private bool _roads;
   private bool _installations;
   private bool _instructions;
   private bool _radio;
   private bool _waterRemoval;

   /// <summary>
   /// All twelve references must be assigned, since UpdateBools reads each one every active frame
   /// and a missing one throws a NullReferenceException.
   /// </summary>
   [SerializeField] private TarkastuskorttiCheck checkPersonalSafety;
   [SerializeField]private TarkastuskorttiCheck checkTrash;
   [SerializeField]private TarkastuskorttiCheck checkRockQuality;
   [SerializeField]private TarkastuskorttiCheck checkSupporting;
   [SerializeField]private TarkastuskorttiCheck checkElectricity;
   [SerializeField]private TarkastuskorttiCheck checkVentilation;
   [SerializeField]private TarkastuskorttiCheck checkAccessRestriction;
   [SerializeField]private TarkastuskorttiCheck checkRoads;
   [SerializeField]private TarkastuskorttiCheck checkInstallations;
   [SerializeField]private TarkastuskorttiCheck checkInstructions;
   [SerializeField]private TarkastuskorttiCheck checkRadio;
   [SerializeField]private TarkastuskorttiCheck checkWaterRemoval;
   
   /// <summary>
   /// Setters replace the serialized reference, so later UpdateBools calls and lookups use the new
   /// check.
   /// </summary>
   public TarkastuskorttiCheck CheckPersonalSafety { get => checkPersonalSafety; set => checkPersonalSafety = value; }
   public TarkastuskorttiCheck CheckTrash { get => checkTrash; set => checkTrash = value; }
   public TarkastuskorttiCheck CheckRockQuality { get => checkRockQuality; set => checkRockQuality = value; }
   public TarkastuskorttiCheck CheckSupporting { get => checkSupporting; set => checkSupporting = value; }
   public TarkastuskorttiCheck CheckElectricity { get => checkElectricity; set => checkElectricity = value; }
   public TarkastuskorttiCheck CheckVentilation { get => checkVentilation; set => checkVentilation = value; }
   public TarkastuskorttiCheck CheckAccessRestriction { get => checkAccessRestriction; set => checkAccessRestriction = value; }
   public TarkastuskorttiCheck CheckRoads { get => checkRoads; set => checkRoads = value; }
   public TarkastuskorttiCheck CheckInstallations { get => checkInstallations; set => checkInstallations = value; }
   public TarkastuskorttiCheck CheckInstructions { get => checkInstructions; set => checkInstructions = value; }
   public TarkastuskorttiCheck CheckRadio { get => checkRadio; set => checkRadio = value; }
   public TarkastuskorttiCheck CheckWaterRemoval { get => checkWaterRemoval; set => checkWaterRemoval = value; }

   private bool _canBringCard;
   private bool _cardVisible;
   

   private void Start() {
   }
   
   private void Update()
   {
      // Computed before the isActive check, so _itemVisible is forced to false whenever the item
      // is inactive.
      _itemVisible = (isActive) ? OVRInput.Get(OVRInput.Button.PrimaryHandTrigger, VRControls.Instance.secondaryController) : false;

      if (!isActive)
      {
         // Parking off-screen rather than deactivating keeps Update running, so the card can
         // return once isActive is set again.
         transform.position = Vector3.down * 100;
         return;
      }

      UpdateLocation();
      // Runs after positioning and only while the card is active, so changes made to the checks
      // while the card is away show up on the next active frame.
      UpdateBools();
   }

   private void UpdateBools()
   {
      _personalSafety = checkPersonalSafety._isOk;
      _trash = checkTrash._isOk;
      _rockQuality = checkRockQuality._isOk;
      _supporting = checkSupporting._isOk;
      _electricity = checkElectricity._isOk;
      _ventilation = checkVentilation._isOk;
      _accessRestriction = checkAccessRestriction._isOk;
      _roads = checkRoads._isOk;
      _installations = checkInstallations._isOk;
      _instructions = checkInstructions._isOk;
      _radio = checkRadio._isOk;
      _waterRemoval = checkWaterRemoval._isOk;
   }

   public TarkastuskorttiCheck GetTarkastuskorttiCheck(WorkCardType workCardType)
    {
        TarkastuskorttiCheck check = null;

        // Uses the same WorkCardType mapping as Tablet.GetTabletObjectCheck, so one card type
        // selects the paired entry on both items. For example, Equipments gives the installations
        // entry on each.
        switch (workCardType)
        {
            case WorkCardType.ProtectionEquipment:
                check = checkPersonalSafety;
                break;
            case WorkCardType.Cleaning:
                check = checkTrash;
                break;
            case WorkCardType.BedrockQuality:
                check = checkRockQuality;
                break;
            case WorkCardType.Supporting:
                check = checkSupporting;
                break;
            case WorkCardType.ElectricalSafety:
                check = checkElectricity;
                break;
            case WorkCardType.Ventilation:
                check = checkVentilation;
                break;
            case WorkCardType.AccessRestrictions:
                check = checkAccessRestriction;
                break;
            case WorkCardType.Roads:
                check = checkRoads;
                break;
            case WorkCardType.Equipments:
                check = checkInstallations;
                break;
            case WorkCardType.Instructions:
                check = checkInstructions;
                break;
            case WorkCardType.RadioReception:
                check = checkRadio;
                break;
            case WorkCardType.Drainage:
                check = checkWaterRemoval;
                break;
            // Any other value leaves check null, so callers must handle a null result.
            default:
                break;
        }

        return check;
    }
}
