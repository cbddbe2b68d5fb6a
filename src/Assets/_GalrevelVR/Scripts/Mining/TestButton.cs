/*
 * A press loads the Drifting scene directly, with no fade or sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestButton : VRButton {
    public override void Press() {
        SceneManager.LoadScene("Drifting");
    }
}
