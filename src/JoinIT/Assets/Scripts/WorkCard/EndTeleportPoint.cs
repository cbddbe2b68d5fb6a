using UnityEngine;

public class EndTeleportPoint : MonoBehaviour {
	public Transform target;
	public bool dontTeleport;
	public HighlightObject[] highlightObjs;
}
