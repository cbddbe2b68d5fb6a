/*
 * In Awake, activates the VR or the 2D variant depending on whether XR is enabled, deactivating
 * the other, so only one of them starts.
 */
using UnityEngine;
using UnityEngine.XR;

public class SelectType : MonoBehaviour
{
    [SerializeField] GameObject typeVR;
    [SerializeField] GameObject type2d;

    void Awake()
    {
        if (XRSettings.enabled)
        {
            typeVR.SetActive(true);
            type2d.SetActive(false);
        }
        else
        {
            type2d.SetActive(true);
            typeVR.SetActive(false);
        }
    }
}
