/*
 * Tunes the car for the race mode on Awake. Drag locks X movement and Y rotation, while other
 * modes enable auto gears and multiply base torque by 1.5.
 */
using UnityEngine;

public class CarBase : MonoBehaviour {

    void Awake() {
        if (MnRace.ins) {
            if (MnRace.ins.raceMode == RaceMode.Drag) {
                rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY;
            }
            else {
                Engine engine = GetComponent<Engine>();
                engine.autoGear = true;
                engine.baseMaxTorque *= 1.5f;
            }
        }
    }
}
