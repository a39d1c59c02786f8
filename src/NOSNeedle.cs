/*
 * Rotates the needle about Z by nos × maxDegree / 100, e.g. nos 50 with maxDegree 180 gives 90
 * degrees.
 */
using UnityEngine;

public class NOSNeedle : MonoBehaviour {

	public float maxDegree;

	void Update () {
		Vector3 needleSway = Vector3.zero;
		needleSway.z = StPlayer.nos * maxDegree * 0.01f;
		transform.localEulerAngles = needleSway;
	}
}
