using UnityEngine;

/// <summary>
/// The car's inputs, from its player, its bot or the network, passed to its Engine; also pauses
/// its physics and scores the player's drift.
/// </summary>
public class AvatarController : MonoBehaviour {

    public byte order;
    public bool isMine;

    Engine engine;
    Vector3 pausedVelocity;

    void Awake() {
        engine = GetComponent<Engine>();
        Messenger<string, bool>.AddListener("PausePhx", PausePhx);
    }

    void OnDestroy() {
        Messenger<string, bool>.RemoveListener("PausePhx", PausePhx);
    }

    void PausePhx(string group, bool isPaused) {
        if (group != "Car") {
            return;
        }
        if (isPaused) {
            pausedVelocity = rigidbody.velocity;
            rigidbody.isKinematic = true;
        }
        else {
            rigidbody.isKinematic = false;
            rigidbody.velocity = pausedVelocity;
        }
    }

    bool IsDriftRacing() {
        return MnRace.ins && MnRace.ins.raceMode == RaceMode.Drift && MnRace.ins.isRacing;
    }

    /// <summary>
    /// The slide scores its angle times the speed times the step; driving straight scores below 1.
    /// </summary>
    void FixedUpdate() {
        if (isMine && IsDriftRacing() && !MnRace.ins.isPaused) {
            Vector3 velocity = rigidbody.velocity;
            float speed = velocity.magnitude;
            float angle = Vector3.Angle(velocity, transform.forward);
            float bonus = 0;
            if (speed > 1 && angle < 90) {
                bonus = angle * speed * Time.deltaTime;
            }
            MnControlUI.ins.DriftBonus(bonus);
        }
    }

    public void Dir(float val) {
        engine.steer = val;
    }

    public void Gas(float val) {
        engine.gas = val;
    }

    public void Break(float val) {
        engine.brake = val;
    }

    public void HandBreak(float val) {
        engine.HandBreak(val);
    }

    public void Gear(byte val) {
        engine.SetGear(val);
    }

    /// <summary>
    /// Upright on its heading, at rest.
    /// </summary>
    public void ResetCar() {
        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
    }

    public void Horn() {
        GetComponentInChildren<CustomBuilder>().soundBuilder.soundSource[(int)SoundType.Horn].Play();
    }

    public void NOS(float val) {
        engine.nos = val;
        GetComponentInChildren<CustomBuilder>().bodyBuilder.SetNOS(val > 0);
    }

    /// <summary>
    /// A hit ends the player's drift combo as a crash.
    /// </summary>
    public void Crash() {
        if (isMine && IsDriftRacing()) {
            MnControlUI.ins.DriftEnd(false);
        }
    }
}
