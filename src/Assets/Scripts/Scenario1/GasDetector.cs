/*
 * Shows O2, CO, NO2 and NH3 readings on a hand-held UI text, copied each frame from the GasLevels
 * component found at start. While inactive, the object is parked 100 units below the origin and
 * nothing else runs. While active, it follows the hand and refreshes its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GasDetector : HandItem
{
    // UI text component reference
    [SerializeField] Text textComponent;

    float o2_level;
    float co_level;
    float no2_level;
    float nh3_level;

    GasLevels gasLevels;
    AudioSource audioSource;

    void Start()
    {
        // Get the gas values from the gas level script
        gasLevels = FindObjectOfType<GasLevels>();
        audioSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        GetGasValues();
        // Visible only while active and while the secondary controller's hand trigger is held.
        _itemVisible = (isActive) ? OVRInput.Get(OVRInput.Button.PrimaryHandTrigger, VRControls.Instance.secondaryController) : false;

        if (!isActive)
        {
            transform.position = Vector3.down * 100;
            return;
        }

        UpdateLocation();

        textComponent.text = GenerateText();

        // Picks the open or close sound from the current visibility, every active frame.
        if (_itemVisible)
        {
            Obdeto.UISoundManager.instance.PlayTabletOpenSound();
        }
        else
        {
            Obdeto.UISoundManager.instance.PlayTabletCloseSound();

        }
    }

    string GenerateText()
    {
        string returnText = "O2: " + o2_level.ToString() + " % \n";
        returnText += "CO: " + co_level.ToString() + " ppm \n";
        returnText += "NO2: " + no2_level.ToString() + " ppm \n";
        returnText += "NH3: " + nh3_level.ToString() + " pmm";

        return returnText;
    }

    void GetGasValues()
    {
        // Without a GasLevels object, the last readings stay displayed, which are zero if none
        // were ever read.
        if (gasLevels == null)
        {
            Debug.LogError("GasLevels gameobject is missing from the scene!");
            return;
        }

        o2_level = gasLevels.o2;
        co_level = gasLevels.co;
        no2_level = gasLevels.no2;
        nh3_level = gasLevels.nh3;
    }
}
