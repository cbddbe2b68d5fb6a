/*
 * At start, shows the application version in the Text component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionNumber : MonoBehaviour {
    Text text;
    private void Start() {
        text = GetComponent<Text>();
        text.text = Application.version;
    }
}
