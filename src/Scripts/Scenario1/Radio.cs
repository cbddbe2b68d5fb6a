/*
 * Radio hand item with a reception meter. Start rolls the reception once from the isOk flag on the
 * WorkCardObjectInvisible on the same object. Update follows the HandItem flow but reads the grip
 * from the controller VRControls marks as secondary, and it requests a tablet open or close sound
 * on every frame the radio is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class Radio : HandItem
{
    int reception;
    [SerializeField] Image receptionMeter;
    WorkCardObjectInvisible workCardObject;

    // Start is called before the first frame update
    void Start()
    {
        workCardObject = GetComponent<WorkCardObjectInvisible>();
        GenerateReceptionValue();
    }

    // Update is called once per frame
    void Update()
    {
        // Unity calls this Update instead of the base one for the radio. It reads the grip from
        // VRControls.secondaryController, so it respects flippedControls.
        _itemVisible = (isActive) ? OVRInput.Get(OVRInput.Button.PrimaryHandTrigger, VRControls.Instance.secondaryController) : false;

        if (!isActive)
        {
            transform.position = Vector3.down * 100;
            return;
        }

        UpdateLocation();

        if (_itemVisible)
        {
            // Either the open or the close sound is requested on every frame the radio is active,
            // not only when its visibility changes.
            Obdeto.UISoundManager.instance.PlayTabletOpenSound();
        }
        else
        {
            Obdeto.UISoundManager.instance.PlayTabletCloseSound();

        }
    }

    void GenerateReceptionValue()
    {
        if (workCardObject.isOk)
        {
            // The integer Random.Range excludes 5, so the reception is 2, 3 or 4, and a failed
            // check gives 0.
            reception = Random.Range(2, 5);
        }
        else
        { 
            reception = 0;
        }
        
        // For example, a reception of 3 gives 60, and dividing by 100f gives a fill of 0.6.
        float recValue = reception * 20 / 100f;
        receptionMeter.fillAmount = recValue;
    }
}
