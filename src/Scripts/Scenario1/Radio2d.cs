/*
 * Non-VR radio that floats 0.25 units in front of the camera while isVisible is true and sinks to
 * 5 units below the camera otherwise. The reception meter is rolled once in Start from
 * WorkCardObjectInvisible.isOk, in the same way as the VR radio.
 */
using UnityEngine;
using UnityEngine.UI;

public class Radio2d : MonoBehaviour
{
    int reception;
    [SerializeField] Image receptionMeter;
    [SerializeField] Camera playerCamera;
    WorkCardObjectInvisible workCardObject;

    public bool isVisible;

    public void Hide()
    {
        isVisible = false;
    }

    public void ToggleVisiblity()
    {
        isVisible = !isVisible;
    }

    void Start()
    {
        workCardObject = GetComponent<WorkCardObjectInvisible>();
        GenerateReceptionValue();
    }

    void FixedUpdate()
    {
        if (isVisible)
        {
            // The radio eases a quarter of the way to its target on each physics step, so it
            // trails the camera slightly as the view moves.
            var des = playerCamera.transform.position + playerCamera.transform.forward * 0.25f;
            transform.position = Vector3.Lerp(transform.position, des, 0.25f);

            // The radio's forward axis points along the line from the camera through the radio,
            // and the rotation is set directly rather than eased.
            var rotDes = Quaternion.LookRotation(transform.position - playerCamera.transform.position);
            transform.rotation = rotDes;
        }
        else
        {
            // While hidden, the radio keeps following the camera 5 units below it, so it rises
            // from under the view when shown.
            transform.position = Vector3.Lerp(transform.position, playerCamera.transform.position + Vector3.down * 5,0.25f);
        }
    }

    void GenerateReceptionValue()
    {
        if (workCardObject.isOk)
        {
            reception = Random.Range(2, 5);
        }
        else
        { 
            reception = 0;
        }

        // A reception of 2 to 4 fills the meter to 0.4 to 0.8, and 0 empties it.
        float recValue = reception * 20 / 100f;
        receptionMeter.fillAmount = recValue;
    }
}
