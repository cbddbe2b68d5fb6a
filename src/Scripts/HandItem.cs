/*
 * Base behaviour for an item held in the hand, shown while the grip button is held and isActive is
 * true. ItemManager sets isActive. While the item is inactive or not gripped, it is parked 100
 * units below the world origin. When shown, it is parented to VRControls' secondary controller,
 * using the normal or the alternate offsets according to flippedControls.
 */
using UnityEngine;

public class HandItem : MonoBehaviour
{
    public bool isActive;
    bool _canBringItem = false;
    public bool _itemVisible = false;
    OVRHand hand;

    public Vector3 posOffset;
    public Vector3 rotOffset;

    public Vector3 posOffsetAlt;
    public Vector3 rotOffsetAlt;

    Animator animator;
    public Poses pose;
    protected bool playSound;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The grip is read from the left Touch controller in every case, while UpdateLocation
        // attaches the item to VRControls.secondaryTransform.
        _itemVisible = (isActive) ? OVRInput.Get(OVRInput.Button.PrimaryHandTrigger, OVRInput.Controller.LTouch) : false;

        if (!isActive)
        {
            // Moving the item away instead of deactivating its GameObject keeps this Update
            // running, so the item can come back as soon as isActive is set again.
            transform.position = Vector3.down * 100;
            return;
        }
        UpdateLocation();
    }

    public void UpdateLocation()
    {
        if (_itemVisible)
        {
            // The item is re-parented and re-offset every frame, so the offsets are relative to
            // the controller and a change of flippedControls applies at once.
            transform.parent = VRControls.Instance.secondaryTransform;
            transform.localPosition = VRControls.Instance.flippedControls ? posOffsetAlt : posOffset;
            transform.localRotation = VRControls.Instance.flippedControls ? Quaternion.Euler(rotOffsetAlt.x, rotOffsetAlt.y, rotOffsetAlt.z) : Quaternion.Euler(rotOffset.x, rotOffset.y, rotOffset.z);
        }
        else
        {
            // The parent is left as it was, so a hidden item is only moved, not detached.
            transform.position = Vector3.down * 100;
        }
    }

    void SetAnimator()
    {
        switch (pose)
        {
            case Poses.workCard:
                animator.SetBool("WorkCard", true);
                animator.SetBool("GasDetector", false);
                animator.SetBool("Radio", false);
                break;
            case Poses.gasDetector:
                animator.SetBool("WorkCard", false);
                animator.SetBool("GasDetector", true);
                animator.SetBool("Radio", false);
                break;
            case Poses.radio:
                animator.SetBool("WorkCard", false);
                animator.SetBool("GasDetector", false);
                animator.SetBool("Radio", true);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// The pose selects which of the three animator bools SetAnimator turns on; the other two are
    /// turned off.
    /// </summary>
    public enum Poses
    {
        workCard,
        gasDetector,
        radio
    }
}
