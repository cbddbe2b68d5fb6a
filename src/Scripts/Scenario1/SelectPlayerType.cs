/*
 * On Start, activates either the VR player or the 2D player according to
 * GameManager.Instance.isInVR and deactivates the other.
 */
using UnityEngine;

public class SelectPlayerType : MonoBehaviour
{
    [SerializeField] GameObject playerVR;
    [SerializeField] GameObject player2d;

    void Start()
    {
        playerVR.SetActive(GameManager.Instance.isInVR);
        player2d.SetActive(!GameManager.Instance.isInVR);
    }
}
