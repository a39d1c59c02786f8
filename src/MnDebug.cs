/*
 * Shows an on-screen log label when debugMode is set. The text is trimmed from the front so the
 * label stays short.
 */
using UnityEngine;

public class MnDebug : MonoBehaviour {

    static MnDebug _ins;

    public bool debugMode;

    public UILabel debugLabel;

    public static MnDebug ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = FindObjectOfType<MnDebug>();
            }
            return _ins;
        }
    }

    void Start()
    {
        ins.debugLabel.gameObject.SetActive(debugMode);
    }

    public void Log(string debug)
    {
        if (debugMode)
        {
            debugLabel.text += "\n";
            debugLabel.text += debug;
            // Keeps the log bounded. For example, once the text reaches 510 characters, its first
            // 150 are removed, leaving 360.
            if (debugLabel.text.Length > 500)
            {
                debugLabel.text = debugLabel.text.Remove(0, 150);
            }
        }
    }
}
