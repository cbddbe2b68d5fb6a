/*
 * Exposes the player's head and tracking-space transforms through a static Instance, which is set
 * by whichever component awakes first.
 */
using UnityEngine;

public class GalrevelPlayerContainer : MonoBehaviour {
    [SerializeField]        private     Transform       playerHead;
    [SerializeField]        private     Transform       trackingSpace;

    private             static          GalrevelPlayerContainer 
        instance = null;

    public static GalrevelPlayerContainer Instance        { get => instance; }
    public Transform PlayerHead { get => playerHead; set => playerHead = value; }
    public Transform TrackingSpace { get => trackingSpace; set => trackingSpace = value; }

    private void Awake() {
        // Later copies are not destroyed; they stay in the scene, but Instance keeps pointing at
        // the first one.
        if(instance == null) {
            instance = this;
        }
    }
}
