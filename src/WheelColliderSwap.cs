/*
 * On Awake in a race, copies a template wheel setup onto this wheel. The template is picked by
 * race mode (drag or drift colliders in MnAssets) and colliderNo, and covers WheelCollider mass,
 * suspension and friction plus WheelFriction grip and slip fields. A missing template leaves the
 * wheel unchanged.
 */
using UnityEngine;

public class WheelColliderSwap : MonoBehaviour {

    public byte colliderNo;
	
    void Awake() {
        if (MnRace.ins) {
            GameObject colliderObject = null;
            if (MnRace.ins.raceMode == RaceMode.Drag) {
                colliderObject = MnAssets.ins.dragColliders[colliderNo];
            }
            else {
                colliderObject = MnAssets.ins.driftColliders[colliderNo];
            }

            // colliderNo must lie within the chosen array, and the template needs both components.
            if (colliderObject) {
                SwapWheelCollider(colliderObject.GetComponent<WheelCollider>());
                SwapWheelFrict(colliderObject.GetComponent<WheelFriction>());
            }
        }
    }

    void SwapWheelCollider(WheelCollider val) {
        WheelCollider target = gameObject.GetComponent<WheelCollider>();
        target.mass = val.mass;
        target.suspensionDistance = val.suspensionDistance;
        // The spring and friction curves are structs, so they are copied by value.
        target.suspensionSpring = val.suspensionSpring;
        target.forwardFriction = val.forwardFriction;
        target.sidewaysFriction = val.sidewaysFriction;
    }

    void SwapWheelFrict(WheelFriction val) {
        WheelFriction target = gameObject.GetComponent<WheelFriction>();
        target.isDynamic = val.isDynamic;
        target.gripForce = val.gripForce;
        target.slipForce = val.slipForce;
        target.slipPoint = val.slipPoint;
        target.slipStart = val.slipStart;
        target.slipP = val.slipP;
        target.particles = val.particles;
    }
}
