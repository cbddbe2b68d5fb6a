/*
 * Wraps a required LineRenderer and replaces its whole point list on each call.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class TeleportLine : MonoBehaviour {
    LineRenderer _lineRenderer;
    private void Start() {
        _lineRenderer = GetComponent<LineRenderer>();
    }

    public void SetPoints(Vector3[] points) {
        // Setting positionCount first makes SetPositions fill exactly the given points, leaving
        // none from a longer earlier line.
        _lineRenderer.positionCount = points.Length;
        _lineRenderer.SetPositions(points);
    }
}
