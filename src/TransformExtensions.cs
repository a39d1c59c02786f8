using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Puts the transform at its parent's origin with no rotation and unit scale.
    /// </summary>
    public static void Reset(this Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }
}
