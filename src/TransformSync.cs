/*
 * Corrects a networked car's forward position from a received pack. data[0] is the sender's z
 * position and data[1] its z velocity.
 */
using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;

public class TransformSync : MonoBehaviour
{

    float deltaZ;
    public void Sync(FloatPack pack)
    {
        if (pack.data == null || pack.data.Count < 2)
            return;

        deltaZ = pack.data[0] - transform.position.z;

        Vector3 velocity = rigidbody.velocity;
        // Only the z velocity is overwritten, and x and y keep local physics.
        velocity.z = pack.data[1];
        rigidbody.velocity = velocity;

        // Gaps of 2 or less are left for velocity to close. Larger gaps are closed by a quarter
        // each pack. For example, at remote z 10 and local z 5, the car moves to 6.25.
        if (Mathf.Abs(deltaZ) > 2f)
        {
            Lerp(0.25f);
        }
    }


    void Lerp(float f)
    {
        Vector3 pos = rigidbody.position;
        pos.z += deltaZ * f;

        rigidbody.MovePosition(pos);
    }
}
