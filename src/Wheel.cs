/*
 * Holds one wheel's collider and swaps its visible rim and caliper models. Each swap replaces the
 * current model with a new copy under the matching pivot, then re-reads that model's
 * MaterialColor.
 */
using UnityEngine;

/// <summary>
/// One wheel: its collider and the models of the rim and caliper placed under their pivots.
/// </summary>
public class Wheel : MonoBehaviour {

    public WheelCollider wheelCollider;
    public bool isSteer;
    public Transform pivot;
    public Transform caliperPivot;
    public MaterialColor wheelMaterial;
    public MaterialColor caliperMaterial;

    GameObject wheelModel;
    GameObject caliperModel;

    /// <summary>
    /// Overwrites any collider set in the inspector with the one on this object.
    /// </summary>
    void Awake() {
        wheelCollider = GetComponent<WheelCollider>();
    }

    public void SwapWheel(GameObject prefab) {
        wheelModel = Swap(wheelModel, prefab, pivot);
        wheelMaterial = wheelModel.GetComponentInChildren<MaterialColor>();
    }

    public void SwapCaliper(GameObject prefab) {
        caliperModel = Swap(caliperModel, prefab, caliperPivot);
        caliperMaterial = caliperModel.GetComponentInChildren<MaterialColor>();
    }

    /// <summary>
    /// Both swap methods use this. On the first swap of a part, old is still null.
    /// </summary>
    static GameObject Swap(GameObject old, GameObject prefab, Transform parent) {
        Destroy(old);
        GameObject model = (GameObject)Instantiate(prefab);
        model.transform.parent = parent;
        model.transform.Reset();
        return model;
    }
}
