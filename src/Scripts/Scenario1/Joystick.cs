/*
 * Turns a UI drag into stick input, which is zero after the pointer is released or while canMove
 * is false.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    [SerializeField] float radius = 100f;
    public bool canMove = true;
    Vector2 input;

    public Vector2 JoystickInput
    {
        get { return canMove ? input : Vector2.zero; }
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = (eventData.position - (Vector2)transform.position) / radius;
        // Each axis is clamped on its own: with radius 100, a pointer 150 right and 50 up gives
        // (1, 0.5), and a far diagonal gives (1, 1).
        input = new Vector2(Mathf.Clamp(offset.x, -1f, 1f), Mathf.Clamp(offset.y, -1f, 1f));
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
    }
}
