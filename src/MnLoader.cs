/*
 * Shows a loading overlay while scenes load or the app quits, and holds the invitation indicator
 * that InvitationListener turns on.
 */
using UnityEngine;

public class MnLoader : MonoBehaviour {

    static MnLoader _ins;

    public GameObject loadingSprite;

    public GameObject invitationSprite;

    public static MnLoader ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = FindObjectOfType<MnLoader>();
            }
            return _ins;
        }
    }

    public void LoadLevel(int val)
    {
        SetSprite(true);
        // The overlay is shown before the load starts. OnLevelWasLoaded hides it once the new
        // level arrives.
        Application.LoadLevel(val);
    }

    public void LoadLevel(string val)
    {
        SetSprite(true);
        Application.LoadLevel(val);
    }

    void OnLevelWasLoaded(int level)
    {
        SetSprite(false);
    }

    public void Quit()
    {
        SetSprite(true);
        Application.Quit();
    }

    void SetSprite(bool isActive)
    {
        loadingSprite.SetActive(isActive);
    }
}
