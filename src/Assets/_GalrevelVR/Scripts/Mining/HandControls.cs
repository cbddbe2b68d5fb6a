/*
 * A scene singleton that reads both tracked hands each frame and answers gesture queries from
 * other scripts. It caches index-finger pinch state and strength, plus five bone positions per
 * hand. Accessors ending in L or R return these cached values. Overloads that take an OVRHand
 * query that hand's pinch directly and pick a cached position array by skeleton type.
 * GetMenuGesture builds a stateful two-step gesture on top of GetPalmFacingFace.
 */
using UnityEngine;

public class HandControls : MonoBehaviour {
    public static HandControls instance;

    [SerializeField] OVRHand _leftHand;
    [SerializeField] OVRHand _rightHand;

    [SerializeField] OVRSkeleton _leftSkeleton;
    [SerializeField] OVRSkeleton _rightSkeleton;

    [SerializeField] GameObject _head;

    private Vector3[] _fingersL = new Vector3[5];
    private Vector3[] _fingersR = new Vector3[5];

    private Animator _leftAnimator;
    private Animator _rightAnimator;

    public OVRHand _primaryHand;
    public OVRHand _secondaryHand;

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else {
            Destroy(gameObject);
        }
    }

    private void Start() {
        _leftAnimator = _leftHand.GetComponentInChildren<Animator>();
        _rightAnimator = _rightHand.GetComponentInChildren<Animator>();
        // The right hand's animator starts off; ChangePrimaryHand later enables exactly one of the
        // two.
        _rightAnimator.enabled = false;
    }

    private bool _pinchL;
    private bool _pinchR;

    private float _pinchStrengthL;
    private float _pinchStrengthR;

    private void Update() {
        UpdatePinchValues();
        UpdateFingerPositions();
    }

    private void UpdatePinchValues() {
        _pinchL = _leftHand.GetFingerIsPinching(OVRHand.HandFinger.Index);
        _pinchR = _rightHand.GetFingerIsPinching(OVRHand.HandFinger.Index);

        _pinchStrengthL = _leftHand.GetFingerPinchStrength(OVRHand.HandFinger.Index);
        _pinchStrengthR = _rightHand.GetFingerPinchStrength(OVRHand.HandFinger.Index);
    }

    private void UpdateFingerPositions() {
        // Positions update only when both skeletons report bones; until then the arrays keep their
        // previous values, which are zero vectors at first. Bones 19 to 23 fill slots 0 to 4.
        if (_leftSkeleton.Bones.Count > 0 && _rightSkeleton.Bones.Count > 0) {
            for (int i = 0; i < 5; i++) {
                _fingersL[i] = _leftSkeleton.Bones[19+i].Transform.position;
                _fingersR[i] = _rightSkeleton.Bones[19+i].Transform.position;
            }
        }
    }

    public void ChangePrimaryHand() {
        // The animator that runs belongs to the new secondary hand. A null or left primary takes
        // the else branch and makes the right hand primary.
        if(_primaryHand == _rightHand) {
            _leftAnimator.enabled = false;
            _rightAnimator.enabled = true;
            _primaryHand = _leftHand;
            _secondaryHand = _rightHand;
        }
        else {
            _rightAnimator.enabled = false;
            _leftAnimator.enabled = true;
            _primaryHand = _rightHand;
            _secondaryHand = _leftHand;
        }
    }

    public bool GetPinchL() { return _pinchL; }

    public bool GetPinchR() { return _pinchR; }

    public bool GetPinch(OVRHand hand) { return hand.GetFingerIsPinching(OVRHand.HandFinger.Index); }

    public float GetPinchStrengthL() { return _pinchStrengthL; }

    public float GetPinchStrengthR() { return _pinchStrengthR; }

    public float GetPinchStrength(OVRHand hand) { return hand.GetFingerPinchStrength(OVRHand.HandFinger.Index); }

    public Vector3 GetFingerPositionL(int index) { return _fingersL[index]; }

    public Vector3 GetFingerPositionR(int index) { return _fingersR[index]; }

    /// <summary>
    /// Returns the live array that Update overwrites each frame, not a snapshot.
    /// </summary>
    public Vector3[] GetFingerPositionL() { return _fingersL; }

    public Vector3[] GetFingerPositionR() { return _fingersR; }

    public Vector3[] GetFingerPosition(OVRHand hand) {

        if (hand.GetComponent<OVRSkeleton>().GetSkeletonType() == OVRSkeleton.SkeletonType.HandLeft)
            return _fingersL;
        else
            return _fingersR;
    }

    public Vector3 GetFingerPosition(OVRHand hand, int index) {

        if (hand.GetComponent<OVRSkeleton>().GetSkeletonType() == OVRSkeleton.SkeletonType.HandLeft)
            return _fingersL[index];
        else
            return _fingersR[index];
    }

    public bool GetPalmFacingFace(OVRHand hand) {

        Vector3 palmDirection;

        if (hand.GetComponent<OVRSkeleton>().GetSkeletonType() == OVRSkeleton.SkeletonType.HandRight) {
            palmDirection = -hand.transform.up;
        }
        else {
            palmDirection = hand.transform.up;
        }

        float dotProduct = Vector3.Dot(
            palmDirection,
            (_head.transform.position - hand.transform.position).normalized
        );

        // The dot product of two unit vectors is the cosine of their angle, so 0.75 accepts a palm
        // within about 41 degrees of pointing at the head.
        if(dotProduct > 0.75f) {
            return true;
        }

        return false;
    }

    public bool GetPalmFacingFaceL() { if (GetPalmFacingFace(_leftHand)) { return true; } return false; }

    public bool GetPalmFacingFaceR() { if (GetPalmFacingFace(_rightHand)) { return true; } return false; }

    private bool _canOpenMenu;

    /// <summary>
    /// Both palms must face the head before either hand pinches. A frame with both palms facing and
    /// no pinch arms the gesture, and a later frame with both still facing and both pinching
    /// returns true. Pinching first keeps it disarmed until released, and turning a palm away
    /// disarms it. Call it each frame so the state follows the hands.
    /// </summary>
    public bool GetMenuGesture() {
        if(!_canOpenMenu) {
            if (_pinchL || _pinchR) { return false; }
        }
        
        if(GetPalmFacingFaceL() && GetPalmFacingFaceR()) {
            _canOpenMenu = true;
        }
        else {
            _canOpenMenu = false;
        }

        if(_canOpenMenu && (_pinchL && _pinchR)) {
            return true;
        }

        return false;
    }
}
