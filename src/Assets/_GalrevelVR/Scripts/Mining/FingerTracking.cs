/*
 * Builds five small kinematic trigger spheres under this hand. Each frame it moves them to the
 * finger positions reported by HandControls, and while the hand pinches it parks them far below
 * the scene.
 */
using UnityEngine;

public class FingerTracking : MonoBehaviour {
    /// <summary>
    /// One collider per index 0–4, and that index is passed as the finger index to
    /// GetFingerPosition.
    /// </summary>
    GameObject[] _fingers = new GameObject[5];
    OVRHand _hand;

    private void Start() {
        _hand = GetComponent<OVRHand>();
        CreateColliders();
    }

    private void Update() {
        UpdateColliders();
    }

    private void CreateColliders() {
        GameObject fingerColliders = new GameObject("FingerColliders");
        fingerColliders.transform.parent = transform;

        for (int i = 0; i < _fingers.Length; i++) {
            _fingers[i] = new GameObject("FingerCollider");
            _fingers[i].transform.parent = fingerColliders.transform;
            // Layer 2 is Unity's built-in Ignore Raycast layer, so default-mask raycasts, such as
            // the teleport aim, pass through these spheres.
            _fingers[i].layer = 2;
            SphereCollider col = _fingers[i].AddComponent<SphereCollider>();
            col.radius = 0.005f;
            col.isTrigger = true;
            // A kinematic Rigidbody lets the triggers raise trigger events while they are moved by
            // transform rather than by physics.
            _fingers[i].AddComponent<Rigidbody>().isKinematic = true;
        }
    }

    private void UpdateColliders() {
        if (!HandControls.instance.GetPinch(_hand)) {
            for (int i = 0; i < _fingers.Length; i++) {
                _fingers[i].transform.position = HandControls.instance.GetFingerPosition(_hand, i);
            }
        }
        else {
            for (int i = 0; i < _fingers.Length; i++) {
                // Moving the spheres 1000 units down, instead of disabling them, keeps the objects
                // active but out of reach of any trigger.
                _fingers[i].transform.position = Vector3.down * 1000;
            }
        }
    }
}
