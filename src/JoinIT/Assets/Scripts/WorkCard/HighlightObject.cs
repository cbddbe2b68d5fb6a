/*
 * Shows or hides its own GameObject by activating or deactivating it.
 */
using UnityEngine;

public class HighlightObject : MonoBehaviour {
	public void SetVisible(bool visible) {
		gameObject.SetActive(visible);
	}
}
