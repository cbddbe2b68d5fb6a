/*
 * Samples a quadratic Bezier curve by nested linear interpolation and returns the points in order
 * from p1 to p3.
 */
using System.Collections.Generic;
using UnityEngine;

public class BezierCurve : MonoBehaviour {
    public static List<Vector3> GenerateCurve(Vector3 p1, Vector3 p2, Vector3 p3, float seqments) {
        List<Vector3> pointList = new List<Vector3>();

        // The loop includes seqments itself, so 10 gives 11 points with t stepping 0, 0.1, … 1; p2
        // bends the curve but is not passed through.
        for (int i = 0; i <= seqments; i++) {
            Vector3 firstLerp = Vector3.Lerp(p1, p2, i / seqments);
            Vector3 secondLerp = Vector3.Lerp(p2, p3, i / seqments);
            Vector3 bezierPoint = Vector3.Lerp(firstLerp, secondLerp, i / seqments);
            pointList.Add(bezierPoint);
        }
        return pointList;
    }
}
