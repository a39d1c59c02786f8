using UnityEngine;

/// <summary>
/// Drives a bot's car: full gas while the race is on, none otherwise.
/// </summary>
public class BotControl : MonoBehaviour {

    AvatarController avatarController;
    float lastGas;

    void Start() {
        avatarController = GetComponent<AvatarController>();
    }

    void Update() {
        float gas = MnRace.ins.isRacing ? 1f : 0f;
        if (gas != lastGas) {
            lastGas = gas;
            avatarController.Gas(gas);
        }
    }
}
