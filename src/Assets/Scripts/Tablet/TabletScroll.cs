/*
 * Scrolls the tablet's content panel with the secondary controller thumbstick while the Tablet on
 * the same GameObject reports _itemVisible. It plays a scroll sound keyed to the content position.
 * Trigger events record the first collider touching the panel and its local height.
 */
using UnityEngine;

public class TabletScroll : MonoBehaviour
{
    [SerializeField] private RectTransform contentTransform;
    private GameObject touchingObject;
    public bool canScroll = true;
    private bool isScrolling;
    private float startY;
    private float deltaY;
    private float movement;
    private float t;

    private Tablet _tablet;

    private void Start()
    {
        // Requires a Tablet on this GameObject, because Scroll reads its _itemVisible every frame.
        _tablet = GetComponent<Tablet>();
    }

    private void Update()
    {
        Scroll();
    }

    private void Scroll()
    {
        if (_tablet._itemVisible)
        {
            // Speed is per frame and not scaled by time. A full push (y = 1) moves the content
            // down 25 local units each frame, and a pull moves it up.
            var yValue = OVRInput.Get(OVRInput.Axis2D.PrimaryThumbstick, VRControls.Instance.secondaryController).y * 25f;

            contentTransform.localPosition -= Vector3.up * yValue;

            if (OVRInput.Get(OVRInput.Axis2D.PrimaryThumbstick).y != 0)
            {
                Obdeto.UISoundManager.instance.PlayScrollbarMoveWithValue(contentTransform.localPosition.y);
            }
        }
    }

    private void ScrollTouch()
    {
        if (!canScroll)
        {
            return;
        }

        if (isScrolling)
        {
            float dist = transform.InverseTransformPoint(touchingObject.transform.position).y;

            deltaY = dist - startY;

            contentTransform.localPosition += (Vector3.up * deltaY * 5000f);

            t = 0;

            startY = dist;
        }
        else
        {
            t += Time.deltaTime;

            movement = Mathf.Lerp(deltaY, 0f, t);

            contentTransform.localPosition += (Vector3.up * movement * 5000f);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        isScrolling = true;
        startY = transform.InverseTransformPoint(other.transform.position).y;

        // Only the first collider is kept, but every collider that enters resets startY, and any
        // exit clears both values.
        if (touchingObject == null)
        {
            touchingObject = other.gameObject;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        isScrolling = false;
        touchingObject = null;
    }
}
