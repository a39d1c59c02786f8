/*
 * Finds every Wheel among its children, inactive ones included, and swaps the wheel or caliper
 * prefab on each, keeping the color builders pointed at the new materials.
 */
using UnityEngine;

public class WheelsBuilder : MonoBehaviour {

    public Wheel[] wheels;
    public ColorBuilder wheelColorBuilder;
    public ColorBuilder caliperColorBuilder;

    void Awake() {
        wheels = GetComponentsInChildren<Wheel>(true);
    }

    public void SwapWheels(GameObject prefab) {
        for (int i = 0; i < wheels.Length; i++) {
			wheels[i].SwapWheel(prefab);
            // Slot i follows wheel i, so the color builders' materials arrays must be at least as
            // long as wheels.
            wheelColorBuilder.materials[i] = wheels[i].wheelMaterial;
		}
    }

    public void SwapCalipers(GameObject prefab) {
        for (int i = 0; i < wheels.Length; i++) {
			wheels[i].SwapCaliper(prefab);
            caliperColorBuilder.materials[i] = wheels[i].caliperMaterial;
		}
    }
}
