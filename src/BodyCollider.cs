/*
 * Collision shell for the car: any collision calls AvatarController.Crash, while the shell is
 * frozen, weightless and pinned to its parent's origin every frame.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class BodyCollider : MonoBehaviour {

    AvatarController avatarController; 
	
	void Awake () {
        rigidbody.useGravity = false;
        rigidbody.mass = 1;
        rigidbody.angularDrag = 0;
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        // Enlarges the collider by 2% on each axis.
        transform.localScale *= 1.02f;
	}

    void Start() {
        avatarController = transform.root.GetComponent<AvatarController>();
    }

	void Update () {
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
	}

    void OnCollisionEnter(Collision _coll) {
        avatarController.Crash();
    }
}
