/*
 * Pinch-to-teleport: each frame the primary hand's pinch state and finger positions are read from
 * HandControls. While the palm faces away and the pinch holds, it aims from the head through the
 * pinch point, snaps the hit to the NavMesh, and draws a curved line and a pointer. Releasing with
 * a valid target fades the screen, moves this transform there and fades back. _allowTeleport stops
 * new aiming during that fade, and TeleportPlayer starts the same move from outside.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Locomotion : MonoBehaviour {
    [SerializeField] GameObject _head;
    [SerializeField] OVRHand _leftHand;
    [SerializeField] OVRHand _rightHand;

    private float leftStrength;
    private float rightStrength;
    private Vector3 fingerPos;

    private OVRHand _aimHand;
    private OVRSkeleton _aimSkeleton;

    private bool _isPinching;
    private float _pinchStrength;

    Vector3 _teleportPos;
    Vector3 aimingPoint;

    AudioSource teleportSound;

    TeleportLine _teleportLine;

    [SerializeField] GameObject _teleportPointer;
    bool _teleporting;
    bool _teleportableArea;
    bool _handFacingAway;
    bool _allowTeleport = true;

    bool _canTeleport;

    OVRScreenFade _screenFade;

    void Start() {
        _teleportLine = FindObjectOfType<TeleportLine>();
        _screenFade = FindObjectOfType<OVRScreenFade>();
        teleportSound = GetComponent<AudioSource>();
    }

    void Update() {
        GetPinchGestures();
        GetTeleportLocation();
    }

    private void GetPinchGestures() {
        _aimHand = HandControls.instance._primaryHand;
        if (_aimHand != null) {
            _isPinching = HandControls.instance.GetPinch(_aimHand);
            _pinchStrength = HandControls.instance.GetPinchStrength(_aimHand);
            // The midpoint of finger indices 0 and 1 is the aim direction's reference and the
            // start of the drawn curve.
            fingerPos = (HandControls.instance.GetFingerPosition(_aimHand, 0) + HandControls.instance.GetFingerPosition(_aimHand, 1)) / 2;
        }
    }

    private void GetTeleportLocation() {
        // A pinch that begins with the palm toward the face returns here before _handFacingAway is
        // read again, so that pinch never turns into a teleport; the flag updates only after
        // release.
        if (!_handFacingAway && _isPinching) {
            UpdateTeleportVisuals(false);
            _teleporting = false;
            return;
        }

        _handFacingAway = !HandControls.instance.GetPalmFacingFace(_aimHand);

        // _canTeleport latches on while pinching with the palm away and clears on release.
        if (_handFacingAway && HandControls.instance.GetPinch(_aimHand)) {
            _canTeleport = true;
        }

        if (!HandControls.instance.GetPinch(_aimHand)) {
            _canTeleport = false;
            if (!_handFacingAway) { return; }
            // Release teleports only if the last frame was aiming and found a NavMesh point;
            // releasing with the palm toward the face cancels instead.
            if (_teleporting && _allowTeleport && _teleportableArea) {
                StartCoroutine(TeleportToNewLocation());
            }

        }

        if (_canTeleport) {
            if (_allowTeleport) {
                _teleporting = true;

                RaycastHit hit;

                // First casts up to 10 units from the head through the pinch point. On a miss, a
                // 100-unit ray drops straight down from 10 units along that direction, so aiming
                // above the floor still lands on the ground below. If both miss, aimingPoint keeps
                // its last value.
                Vector3 dir = Vector3.Normalize(fingerPos - _head.transform.position);
                if (Physics.Raycast(_head.transform.position, dir, out hit, 10)) {
                    aimingPoint = hit.point;
                }
                else if (Physics.Raycast(_head.transform.position + dir * 10, Vector3.down, out hit, 100)) {
                    aimingPoint = hit.point;
                }

                _teleportableArea = SamplePosition(aimingPoint);
                UpdateTeleportVisuals(true);
            }
        }
        else {
            UpdateTeleportVisuals(false);
            _teleporting = false;
        }
    }

    private bool SamplePosition(Vector3 position) {
        NavMeshHit hit;
        // Snaps to the closest NavMesh point within 10 units. On failure _teleportPos keeps its
        // old value, so the line still draws there, but release will not teleport.
        if (NavMesh.SamplePosition(position, out hit, 10.0f, NavMesh.AllAreas)) {
            _teleportPos = hit.position;
            return true;
        }
        return false;
    }

    private void UpdateTeleportVisuals(bool visible) {
        if (visible) {
            // The control point sits midway horizontally and is raised to finger height plus the
            // target's height above this rig. It is then clamped between 1 above the average end
            // height and 10 above the target. Example: finger y 1.5, target y 0 and rig y 0 give
            // 1.5, which is raised to 1.75.
            Vector3 middlePos = (fingerPos + _teleportPos) / 2;
            middlePos.y = fingerPos.y + (_teleportPos.y - transform.position.y);
            middlePos.y = Mathf.Clamp(middlePos.y, (fingerPos.y + _teleportPos.y) / 2 + 1, _teleportPos.y + 10);

            var vertices = BezierCurve.GenerateCurve(fingerPos, middlePos, _teleportPos, 10);
            _teleportLine.SetPoints(vertices.ToArray());
            _teleportLine.gameObject.SetActive(true);
            _teleportPointer.transform.position = _teleportPos;
            _teleportPointer.SetActive(true);
        }
        else {
            _teleportLine.gameObject.SetActive(false);
            _teleportPointer.SetActive(false);
        }
    }

    /// <summary>
    /// Skips aiming and NavMesh checks and moves straight to the given position without checking
    /// _allowTeleport.
    /// </summary>
    public void TeleportPlayer(Vector3 position) {
        _teleportPos = position;
        StartCoroutine(TeleportToNewLocation());
    }

    private IEnumerator TeleportToNewLocation() {
        // Clearing both flags first stops a repeat trigger and keeps aiming off until the fade-in
        // ends.
        _teleporting = false;
        _allowTeleport = false;
        _screenFade.fadeTime = 0.35f;
        _screenFade.fadeColor = Color.black;
        _screenFade.FadeOut();

        teleportSound.Play();

        // The 0.5 s wait outlasts the 0.35 s fade-out, so the move happens on a black screen.
        yield return new WaitForSeconds(0.5f);
        transform.position = _teleportPos;

        _screenFade.FadeIn();
        yield return new WaitForSeconds(0.35f);

        _allowTeleport = true;
    }
}
