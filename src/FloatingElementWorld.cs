using UnityEngine;

/// <summary>
/// Keeps its screen element (pair) at this object's position.
/// </summary>
public class FloatingElementWorld : MonoBehaviour {

    public GameObject pair;

    void Update() {
        pair.transform.position = transform.position;
    }
}
