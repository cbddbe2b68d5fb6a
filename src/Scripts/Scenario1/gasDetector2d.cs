/*
 * A floating panel showing O2, CO, NO2 and NH3 readings from the scene's GasLevels, with its text
 * refreshed in Update and its position moved in FixedUpdate. Callers toggle or clear isVisible:
 * when visible, the panel eases to a point in front of the camera, otherwise it sinks below it.
 */
using UnityEngine;
using UnityEngine.UI;

public class gasDetector2d : MonoBehaviour
{
    [SerializeField] Text textComponent;

    float o2_level;
    float co_level;
    float no2_level;
    float nh3_level;

    GasLevels gasLevels;
    [SerializeField] Camera playerCamera;

    public bool isVisible;

    public void ToggleVisiblity()
    {
        isVisible = !isVisible;
    }

    public void Hide()
    {
        isVisible = false;
    }

    private void Start()
    {
        gasLevels = FindObjectOfType<GasLevels>();
    }

    private void Update()
    {
        GetGasValues();

        textComponent.text = GenerateText();
    }

    void FixedUpdate()
    {
        if (isVisible)
        {
            // The target is 0.25 units along the camera's forward axis, and a lerp factor of 0.25
            // covers a quarter of the remaining gap each physics step, so the motion slows as it
            // arrives.
            var des = playerCamera.transform.position + playerCamera.transform.forward * 0.25f;
            transform.position = Vector3.Lerp(transform.position, des, 0.25f);

            // Aims the panel's forward axis from the camera toward the panel.
            var rotDes = Quaternion.LookRotation(transform.position - playerCamera.transform.position);
            transform.rotation = rotDes;
        }
        else
        {
            // Eases toward 5 units below the camera, out of view.
            transform.position = Vector3.Lerp(transform.position, playerCamera.transform.position + Vector3.down * 5, 0.25f);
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
