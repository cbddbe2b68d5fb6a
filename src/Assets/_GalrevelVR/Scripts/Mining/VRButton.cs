/*
 * Button base with a press flag and a Press method that does nothing unless a subclass overrides
 * it.
 */
using UnityEngine;

public class VRButton : MonoBehaviour {
    public bool pressed = false;

    public virtual void Press() { }
}
