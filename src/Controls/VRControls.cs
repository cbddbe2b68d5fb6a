/*
 * Singleton that works out every frame which Touch controller is primary and which is secondary,
 * based on flippedControls. It then publishes their world-space positions and rotations, their
 * OVRInput ids and their scene transforms. VRPointer, HandItem and Radio read these fields, so
 * toggling flippedControls swaps the roles of the hands for all of them from the next Update.
 */
using UnityEngine;

public class VRControls : MonoBehaviour
{
    private static VRControls instance;
    public static VRControls Instance { get { return instance; } }

    public Vector3 primaryPos;
    public Vector3 secondaryPos;
    public Quaternion primaryRot;
    public Quaternion secondaryRot;
    public OVRInput.Controller primaryController;
    public OVRInput.Controller secondaryController;
    
    public Transform primaryTransform;
    public Transform secondaryTransform;

    public GameObject leftController;
    public GameObject rightController;

    public bool flippedControls;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            // On a second instance only this component is destroyed, not its GameObject, and the
            // first instance stays in Instance.
            Destroy(this);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (flippedControls) {
            // OVRInput gives positions local to the tracking space. TransformPoint through this
            // object's transform turns them into world space, so the results follow any movement
            // or rotation of this object.
            primaryPos = transform.TransformPoint(OVRInput.GetLocalControllerPosition(OVRInput.Controller.LTouch));
            // The rotation is composed the same way: this object's rotation is applied on top of
            // the controller's local rotation.
            primaryRot = transform.rotation * OVRInput.GetLocalControllerRotation(OVRInput.Controller.LTouch);

            secondaryPos = transform.TransformPoint(OVRInput.GetLocalControllerPosition(OVRInput.Controller.RTouch));
            secondaryRot = transform.rotation * OVRInput.GetLocalControllerRotation(OVRInput.Controller.RTouch);

            primaryController = OVRInput.Controller.LTouch;
            secondaryController = OVRInput.Controller.RTouch;

            primaryTransform = leftController.transform;
            secondaryTransform = rightController.transform;
        }
        else
        {
            primaryPos = transform.TransformPoint(OVRInput.GetLocalControllerPosition(OVRInput.Controller.RTouch));
            primaryRot = transform.rotation * OVRInput.GetLocalControllerRotation(OVRInput.Controller.RTouch);

            secondaryPos = transform.TransformPoint(OVRInput.GetLocalControllerPosition(OVRInput.Controller.LTouch));
            secondaryRot = transform.rotation * OVRInput.GetLocalControllerRotation(OVRInput.Controller.LTouch);

            // Without the flip, the right controller is primary and the left is secondary.
            primaryController = OVRInput.Controller.RTouch;
            secondaryController = OVRInput.Controller.LTouch;

            primaryTransform = rightController.transform;
            secondaryTransform = leftController.transform;
        }
    }
}
