/*
 * First-person control for the non-VR player using two on-screen joysticks. The move stick sets
 * Rigidbody velocity, and the look stick turns the body (yaw) and the camera (pitch). A visible
 * tablet locks both sticks, and CanMove false leaves only looking. TeleportPlayer fades the screen
 * to black through fadePanel, moves and turns the player, then fades back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class JoystickMovement : MonoBehaviour
{
    public bool CanMove { get { return canMove; } set { canMove = value; }}
    [SerializeField] Camera playerCamera;
    public Camera PlayerCamera { get { return playerCamera; } }

    [SerializeField] Joystick joystickMove;
    [SerializeField] Joystick joystickLook;
    [SerializeField] Image fadePanel;
    [SerializeField] Tablet2D tablet;
    [SerializeField] Rigidbody rb;

    private bool canMove = true;
    Vector2 mouseLook;
    
    Obdeto.MovementSound movementSound;

    void Start()
    {
        movementSound = GetComponent<Obdeto.MovementSound>();
        // Yaw starts from the current heading, so the first MouseLook does not snap the player to
        // 0 degrees.
        mouseLook.x = transform.eulerAngles.y;
        SetFadeAlpha(0);
    }

    void Update()
    {
        if(tablet.IsVisible)
        {
            joystickMove.canMove = joystickLook.canMove = false;
            return;
        }

        if(!canMove)
        {
            joystickMove.canMove = false;
            joystickLook.canMove = true;
            MouseLook();
        }
        else
        {
            joystickMove.canMove = joystickLook.canMove = true;
            MovePlayer();
            MouseLook();
        }
    }

    void MovePlayer()
    {
        Vector3 vel = transform.right * joystickMove.JoystickInput.x * 2;
        vel += transform.forward * joystickMove.JoystickInput.y * 2;
        // The Rigidbody keeps its own vertical velocity, so gravity still acts. A fully pushed
        // stick gives 2 units per second horizontally.
        vel.y = rb.velocity.y;

        rb.velocity = vel;

        // A new footstep coroutine starts on every frame the player moves. It receives the squared
        // speed, which for full forward input is 4 plus the squared vertical speed.
        StartCoroutine(movementSound.PlayFootstep(vel.sqrMagnitude));
    }

    void MouseLook()
    {
        // Horizontal input is doubled, so yaw turns twice as fast as pitch. Pitch is clamped to
        // ±90 so the camera cannot roll over, and it is negated so pushing the stick up tilts the
        // view up.
        mouseLook += new Vector2(joystickLook.JoystickInput.x * 2, joystickLook.JoystickInput.y);
        mouseLook.y = Mathf.Clamp(mouseLook.y, -90f, 90f);
        transform.rotation = Quaternion.Euler(0f, mouseLook.x, 0f);
        playerCamera.transform.localRotation = Quaternion.Euler(-mouseLook.y, 0f, 0f);
    }
    public void SetMouseLook(float value)
    {
        // Only the stored yaw changes here; the transform follows on the next MouseLook.
        mouseLook.x = value;
    }

    public void TeleportPlayer(Vector3 position, float dirAngle)
    {
        StartCoroutine(TeleportCoroutine(position, dirAngle));
    }

    IEnumerator TeleportCoroutine(Vector3 position, float dirAngle)
    {
        // The fade lasts 0.25 s and the wait is 0.5 s, so the screen stays fully black for about
        // 0.25 s before the move.
        StartCoroutine(FadeEffect(0, 1));
        yield return new WaitForSeconds(0.5f);

        Vector3 pos = position;
        // The y of the given position is discarded, so the player is always placed at height 0.
        pos.y = 0f;
        transform.position = pos;
        mouseLook.x = dirAngle;
        transform.rotation = Quaternion.Euler(0f, mouseLook.x, 0f);
        // The fade back is not awaited, so the coroutine ends here while the screen is still
        // clearing.
        StartCoroutine(FadeEffect(1, 0));
    }


    IEnumerator FadeEffect(float startAlpha, float endAlpha)
    {
        float elapsedTime = 0;
        float fadeTime = 0.25f;
        float alpha = 0;

        while(elapsedTime < fadeTime)
        {
            elapsedTime += Time.deltaTime;

            // Clamp01 keeps the ratio at 1 when the last frame overshoots. For example, an elapsed
            // time of 0.26 s gives 1.04, which becomes 1.
            alpha = Mathf.Lerp(startAlpha, endAlpha, Mathf.Clamp01(elapsedTime / fadeTime));
            SetFadeAlpha(alpha);

            yield return new WaitForEndOfFrame();
        }

        // The exact end value is set after the loop, since the loop may end before reaching it.
        alpha = endAlpha;
        SetFadeAlpha(alpha);
    }

    void SetFadeAlpha(float alpha)
    {
        Color col = Color.black;
        col.a = alpha;

        // Without a panel the fade is skipped, but the teleport still happens.
        if(fadePanel != null)
        {
            fadePanel.color = col;
        }
    }
}
