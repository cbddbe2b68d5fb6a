/*
 * Drives a UI cursor from one hand. Each frame it casts a ray from the head through a fingertip
 * and moves a pointer RectTransform toward the hit point. A pinch followed by a release then
 * presses the VRButton under the ray.
 */
using UnityEngine;

public class MenuPointer : MonoBehaviour {

    [SerializeField] RectTransform _rectTransform;
    [SerializeField] RectTransform _pointer;
    [SerializeField] GameObject _head;
    [SerializeField] OVRHand _aimHand;

    private bool _isPinching;
    private float _pinchStrength;

    private Vector3 _fingerPos;

    private Vector3 _pointerPos;

    private RaycastHit hit;

    private void Update() {
        GetPointingPosition();
        UpdatePointerPosition();
        PressButton();
    }

    private void GetPointingPosition() {
        _isPinching = HandControls.instance.GetPinch(_aimHand);
        _pinchStrength = HandControls.instance.GetPinchStrength(_aimHand);
        // Lerp with a t of 0 returns its first point, so the aim uses finger slot 0 alone.
        _fingerPos = Vector3.Lerp(HandControls.instance.GetFingerPosition(_aimHand, 0), HandControls.instance.GetFingerPosition(_aimHand, 1), 0);
        Vector3 dir = Vector3.Normalize(_fingerPos - _head.transform.position);

        if (Physics.Raycast(_head.transform.position, dir, out hit, 100)) {
            // Only hits on layer 5 move the pointer. Other hits keep the last pointer position but
            // are still used by PressButton.
            if (hit.transform.gameObject.layer == 5)
                _pointerPos = hit.point;
        }
    }

    private void UpdatePointerPosition() {
        Vector2 movePos = _rectTransform.worldToLocalMatrix.MultiplyPoint3x4(_pointerPos);
        // Moving halfway to the target each frame smooths jitter. Assigning to Vector2 drops the
        // local z.
        _pointer.anchoredPosition = Vector3.Lerp(_pointer.anchoredPosition, movePos, 0.5f);
    }

    void PressButton() {
        if (hit.transform != null) {
            var btn = hit.transform.GetComponent<VRButton>();
            
            if (btn == null) {
                var vRButtons = FindObjectsOfType<VRButton>();

                foreach (var item in vRButtons) {
                    item.pressed = false;
                }

                return;
            }

            if(_isPinching) {
                btn.pressed = true;
            }

            // The press fires on release, while the button under the ray is still marked pressed
            // from the pinch.
            if(!_isPinching && btn.pressed) {
                btn.pressed = false;
                btn.Press();
            }
        }
    }
}
