using UnityEngine;

public class Utils {

	/// <summary>
	/// Turns a toward the point b by the fraction t of the way; 1 faces it.
	/// </summary>
	public static void turnAToB (Transform a, Vector3 b, float t) {
		a.rotation = Quaternion.Lerp (a.rotation, Quaternion.LookRotation (b - a.position), t);
	}
}
