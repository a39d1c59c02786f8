/*
 * Routes part and color swaps for one car body to the builder that owns each part, and sets the
 * root rigidbody's center of mass from a marker transform on Start.
 */
using UnityEngine;

public class BodyBuilder : MonoBehaviour {
	public Transform centerOfMass;
    public WheelsBuilder wheelsBuilder;
    public PartBuilder[] partBuilders;
    public ColorBuilder[] colorBuilders;
    public GameObject nosLights;

    void Start () {
        SetCenterOfMass();
    }

    void SetCenterOfMass() {
        transform.root.rigidbody.centerOfMass = centerOfMass.localPosition;
    }

    /// <summary>
    /// Wheels and calipers go to WheelsBuilder, which updates every wheel at once. Any other type1
    /// is used directly as an index into partBuilders, so that array needs an entry at each such
    /// index.
    /// </summary>
    public void SwapPart(byte type1, GameObject prefab) {
        switch (type1) {
            case (byte)BodyType.Wheel:
                wheelsBuilder.SwapWheels(prefab);
                break;
            case (byte)BodyType.Caliper:
                wheelsBuilder.SwapCalipers(prefab);
                break;
            default:
                SwapPartSingle(type1, prefab);
                break;
        }
    }

    void SwapPartSingle(byte bodyType, GameObject prefab) {
        partBuilders[bodyType].SwapPart(prefab);
    }

    public void SwapColor(byte type1, MetalColor color) {
        // The length and null checks skip body types with no color builder, e.g. a type1 past the
        // end of the array.
        if (colorBuilders.Length > type1) {
            if (colorBuilders[type1]) {
                colorBuilders[type1].SwapColor(color);
            }
        }
    }

    public void SetNOS(bool isActive) {
        nosLights.SetActive(isActive);
    }
}
