/*
 * Applies display settings and a fixed frame-rate target from inspector values at startup, and
 * saves PlayerPrefs when the app quits. It is reached through a lazily found static instance.
 */
using UnityEngine;

public class MnApplication : MonoBehaviour {

    static MnApplication _ins;

    public bool fullScreen = true;

    public int targetFPS = 30;

    public static MnApplication ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = FindObjectOfType<MnApplication>();
            }
            return _ins;
        }
    }

    void Awake()
    {
        Init();
    }

    void Start()
    {
        Init();
    }

    void Init()
    {
        // Init runs from both Awake and Start, so these settings are applied twice on startup.
        SetScreen();
        SetTargetFPS(targetFPS);
    }

    void SetScreen()
    {
        Screen.fullScreen = fullScreen;
        // targetFPS is passed as the preferred refresh rate, and the current width and height are
        // kept.
        Screen.SetResolution(Screen.width, Screen.height, fullScreen, targetFPS);
    }

    void SetTargetFPS(int fps_)
    {
        // vSync is turned off, because Unity ignores targetFrameRate while vSyncCount is non-zero.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = fps_;
    }

    void VSyncOn()
    {
        QualitySettings.vSyncCount = 1;
        // -1 returns the frame rate to the platform default and lets vSync pace frames.
        Application.targetFrameRate = -1;
    }

    void OnApplicationFocus(bool status)
    {

    }

    void OnApplicationPause(bool status)
    {

    }

    void OnApplicationQuit()
    {
        PlayerPrefs.Save();
    }

}
