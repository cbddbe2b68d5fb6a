/*
 * Draws a pointer line from the primary controller and lets its index trigger press any
 * VRPressButton or TabletOption the ray hits. With forcePointer set it always runs. Otherwise it
 * runs only while the Tablet item or the IngameMenu is visible, and it hides the line when neither
 * is. Origin and direction come from VRControls every frame.
 */
using UnityEngine;

public class VRPointer : MonoBehaviour
{
    [SerializeField] LineRenderer _pointerLine;

    Vector3 pos;
    Quaternion dir;

    Tablet tablet;
    IngameMenu menu;

    public bool forcePointer;


    // Start is called before the first frame update
    void Start()
    {
        // These are looked up once. If either is absent and forcePointer is false, Update does
        // nothing at all, including leaving the line in whatever state it was in.
        tablet = FindObjectOfType<Tablet>();
        menu = FindObjectOfType<IngameMenu>();
    }

    // Update is called once per frame
    void Update()
    {
        if (forcePointer)
        {
            pos = VRControls.Instance.primaryPos;
            dir = VRControls.Instance.primaryRot;
            _pointerLine.SetPosition(0, pos);
            // Without a hit the line is 10 units long. The raycast reaches 100 units, so a hit
            // beyond 10 units stretches the line out to the hit point.
            _pointerLine.SetPosition(1, pos + dir * Vector3.forward * 10);
            _pointerLine.enabled = true;
            RaycastHit hit;
            if (Physics.Raycast(pos, dir * Vector3.forward, out hit, 100))
            {

                // GetComponent looks only on the hit transform's own GameObject, not on its
                // parents or children.
                VRPressButton button = hit.transform.GetComponent<VRPressButton>();
                TabletOption option = hit.transform.GetComponent<TabletOption>();

                _pointerLine.SetPosition(0, pos);
                _pointerLine.SetPosition(1, hit.point);
                _pointerLine.enabled = true;

                // GetDown is true only on the frame the trigger goes down, so holding it presses
                // once. If the hit object has both components, only the button is pressed.
                if (OVRInput.GetDown(OVRInput.Button.PrimaryIndexTrigger, VRControls.Instance.primaryController))
                {
                    if (button != null)
                    {
                        button.Press();
                        return;
                    }
                    if (option != null)
                    {
                        option.Press();
                        return;
                    }
                }
            }
            // Forced mode returns here, so the visibility check below never runs while
            // forcePointer is set.
            return;
        }
        if (tablet != null && menu != null)
        {
            if (tablet._itemVisible || menu._visible)
            {
                pos = VRControls.Instance.primaryPos;
                dir = VRControls.Instance.primaryRot;
                _pointerLine.SetPosition(0, pos);
                _pointerLine.SetPosition(1, pos + dir * Vector3.forward * 10);
                _pointerLine.enabled = true;
                RaycastHit hit;
                if (Physics.Raycast(pos, dir * Vector3.forward, out hit, 100))
                {

                    VRPressButton button = hit.transform.GetComponent<VRPressButton>();
                    TabletOption option = hit.transform.GetComponent<TabletOption>();

                    _pointerLine.SetPosition(0, pos);
                    _pointerLine.SetPosition(1, hit.point);
                    _pointerLine.enabled = true;

                    if (OVRInput.GetDown(OVRInput.Button.PrimaryIndexTrigger, VRControls.Instance.primaryController))
                    {
                        if (button != null)
                        {
                            button.Press();
                            return;
                        }
                        if(option != null)
                        {
                            option.Press();
                            return;
                        }
                    }
                }
            }
            else
            {
                // The line is turned off only when both references exist and neither the tablet
                // item nor the menu is visible.
                _pointerLine.enabled = false;
            }
        }
    }
}
