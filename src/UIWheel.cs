using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A dial turned by dragging; a drag runs onChange, SetAngle does not.
/// </summary>
public class UIWheel : MonoBehaviour {

    public float angle;
    public float minAngle = 0;
    public float maxAngle = 360;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public void SetAngle(float val) {
        angle = val;
        transform.localEulerAngles = new Vector3(0, 0, angle);
    }

    void OnDrag(Vector2 delta) {
        SetAngle(Mathf.Clamp(angle + delta.x, minAngle, maxAngle));
        EventDelegate.Execute(onChange);
    }
}
