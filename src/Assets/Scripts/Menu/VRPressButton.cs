/*
 * Base for pressable colliders; Press does nothing until a subclass overrides it.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class VRPressButton : MonoBehaviour
{
    public virtual void Press() {}

    private void OnTriggerEnter(Collider other) {}
}
