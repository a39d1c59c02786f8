/*
 * Turns a rev needle from the local player's engine RPM, easing toward the target each frame;
 * until the local avatar exists it keeps trying to look up its Engine.
 */
using UnityEngine;

public class RPMNeedle : MonoBehaviour {
	
	public float oneDegree;
	
    Engine _engine;
    float _prevDegree;

	void Update () {
        if (_engine) {
            float needleSway = _engine.curEngineRPM * oneDegree;
            
            // Angles are clamped to zero or below, so with positive RPM the needle only moves when
            // oneDegree is negative, e.g. 3000 × -0.03 = -90.
            if (needleSway > 0) {
                needleSway = 0;
            }

            // The blend factor is deltaTime × 15.
            _prevDegree = Mathf.Lerp(_prevDegree, needleSway, Time.deltaTime * 15);
            Vector3 rotation = Vector3.zero;
            rotation.z = _prevDegree;
            transform.localEulerAngles = rotation;
        }
        else if (MnLevel.ins.avatarObject[StGoogleMulti.myNetworkOrder]) {
            _engine = MnLevel.ins.avatarObject[StGoogleMulti.myNetworkOrder].GetComponent<Engine>();
        }
    }
}
