/*
 * Logs the name of each collider that enters this object's trigger.
 */
using UnityEngine;

public class BodyTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider other) {
        Debug.Log("OnTriggerEnter: " + other.name);
    }
}
