// Stand-in for the BezierSpline curve component (a curves-and-splines asset): cubic Bezier segments
// through its points (each segment shares its end point with the next).
using UnityEngine;

public class BezierSpline : MonoBehaviour {
	public Vector3[] points = { new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 0, 2), new Vector3(0, 0, 3) };

	private int SegmentCount { get { return (points.Length - 1) / 3; } }

	/// <summary>The point at t (0 to 1) along the whole spline, in world space.</summary>
	public Vector3 GetPoint(float t) {
		t = Mathf.Clamp01(t) * SegmentCount;
		int i = Mathf.Min((int)t, SegmentCount - 1);
		t -= i;
		Vector3 p0 = points[i * 3], p1 = points[i * 3 + 1], p2 = points[i * 3 + 2], p3 = points[i * 3 + 3];
		float u = 1 - t;
		return transform.position + p0 * (u * u * u) + p1 * (3 * u * u * t) + p2 * (3 * u * t * t) + p3 * (t * t * t);
	}

	/// <summary>The length, measured along samples of the curve.</summary>
	public float GetLength() {
		float length = 0;
		Vector3 last = GetPoint(0);
		for (int s = 1; s <= 100; s++) {
			Vector3 next = GetPoint(s / 100f);
			length += Vector3.Distance(last, next);
			last = next;
		}
		return length;
	}
}
