using UnityEngine;

/// <summary>
/// The car's drive: turns gas, brakes, steering, gear and nitrous into the values of its wheel
/// colliders each physics step. Disabled in the prefab until CustomBuilder.BuildAll enables it.
/// </summary>
public class Engine : MonoBehaviour {

    public Wheel[] wheels;
    public bool autoGear;
    public float baseMaxSpeed = 50;
    public float baseMaxTorque = 400;
    public float[] gearRatios = { 3.2f, 2.1f, 1.5f, 1.15f, 0.93f };
    /// <summary>Engine rpm for one m/s at a gear ratio of 1.</summary>
    public float rpmPerSpeed = 150;
    public float idleRPM = 800;
    public float maxRPM = 7000;
    public float maxSteerAngle = 30;
    public float maxBrakeTorque = 1500;

    public float gas;
    public float steer;
    public float brake;
    public float handBreak;
    public float nos;
    /// <summary>The current gear, from 1.</summary>
    public byte gear = 1;
    public float curEngineRPM;

    public float maxSpeed;
    public float maxTorque;

    void Awake() {
        Init();
    }

    /// <summary>
    /// Working limits from the base values, once CustomBuilder.BuildStats has added the stat bonus.
    /// </summary>
    public void Init() {
        maxSpeed = baseMaxSpeed;
        maxTorque = baseMaxTorque;
    }

    public void HandBreak(float val) {
        handBreak = val;
    }

    public void SetGear(byte val) {
        gear = (byte)Mathf.Clamp(val, 1, gearRatios.Length);
    }

    void FixedUpdate() {
        float speed = rigidbody.velocity.magnitude;
        curEngineRPM = Mathf.Clamp(speed * gearRatios[gear - 1] * rpmPerSpeed, idleRPM, maxRPM);

        if (autoGear) {
            if (curEngineRPM > maxRPM * 0.9f && gear < gearRatios.Length) {
                gear++;
            }
            else if (curEngineRPM < idleRPM * 2 && gear > 1) {
                gear--;
            }
        }

        // Nitrous adds half the torque again; past the top speed the engine pulls no more.
        float torque = 0;
        if (speed < maxSpeed) {
            torque = gas * maxTorque * gearRatios[gear - 1] * (1 + nos * 0.5f);
        }

        for (int i = 0; i < wheels.Length; i++) {
            WheelCollider wc = wheels[i].wheelCollider;
            wc.motorTorque = torque;
            if (wheels[i].isSteer) {
                wc.steerAngle = steer * maxSteerAngle;
                wc.brakeTorque = brake * maxBrakeTorque;
            }
            else {
                wc.brakeTorque = Mathf.Max(brake, handBreak) * maxBrakeTorque;
            }
        }
    }
}
