using UnityEngine;

/// <summary>
/// Tyre values for a wheel, copied from a template by WheelColliderSwap.
/// </summary>
public class WheelFriction : MonoBehaviour {

    public bool isDynamic;
    public float gripForce;
    public float slipForce;
    public float slipPoint;
    public float slipStart;
    public float slipP;
    public GameObject particles;
}
