using UnityEngine;

/// <summary>
/// A label that shows the value of a StPlayer broadcast (e.g. "UpdateCredit" with key "Money")
/// while enabled.
/// </summary>
public class MessengerLabel : MonoBehaviour {

    public string eventType;
    public string key;

    void OnEnable() {
        Messenger<string, string>.AddListener(eventType, OnMessage);
    }

    void OnDisable() {
        Messenger<string, string>.RemoveListener(eventType, OnMessage);
    }

    void OnMessage(string messageKey, string value) {
        if (messageKey == key) {
            GetComponent<UILabel>().text = value;
        }
    }
}
