using UnityEngine;

/// <summary>
/// The device tilt measured from a reference taken when the player holds the device steady.
/// </summary>
public class MnGyro : MonoBehaviour {

    static MnGyro _ins;

    public static MnGyro ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = FindObjectOfType<MnGyro>();
            }
            return _ins;
        }
    }

    public Vector3 curAc;
    Vector3 reference;

    void Update() {
        curAc = Input.acceleration - reference;
    }

    /// <summary>
    /// False takes the current tilt as the reference; true goes back to the zero vector.
    /// </summary>
    public void ResetAxes(bool toDefault) {
        reference = toDefault ? Vector3.zero : Input.acceleration;
    }
}
