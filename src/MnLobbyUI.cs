/*
 * Lobby screen singleton. Start shows the main menu, loads the save, sets up ads, leaves any
 * multiplayer room and refreshes the UI and stats. The login buttons mirror
 * StGoogleMulti.isLogged, offline drift hands off to MnGame, and quitting first asks for
 * confirmation through a popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class MnLobbyUI : MonoBehaviour {

    public static MnLobbyUI ins {
        get;
        private set;
    }

    public GameObject mainMenu;

    public GameObject loginButton;
    public GameObject logoutButton;
	
	void Awake () {
        if (ins) {
            Destroy(gameObject);
        }
        else {
            ins = this;
        }
	}

    /// <summary>
    /// The save is loaded before the UI, stats and ads read it; every way back here leaves any room.
    /// </summary>
    void Start() {
        mainMenu.SetActive(true);
        StSaveLoad.Load((byte)SaveType.Local_All, false);
        MnSettings.ins.LoadAd();
        MnSettings.ins.ToggleBanner(true);
        MnGoogleMulti.ins.LeaveRoom();

        StUpdateUI.UpdateUI();
        StPlayerAsset.GetTotalStats();

        UpdateLoginButton();
    }

    public void UpdateLoginButton() {
        // Exactly one of the two buttons is active at a time.
        loginButton.SetActive(!StGoogleMulti.isLogged);
        logoutButton.SetActive(StGoogleMulti.isLogged);
    }
    
    public void OfflineDriftMode() {
        MnGame.ins.SetDriftMode();
    }

    public void QuitButton() {
        List<EventDelegate> allowButton = new List<EventDelegate>();
        EventDelegate.Set(allowButton, () => {
            MnLoader.ins.Quit();
        });

        MnPopup.ins.Show("QUIT?", allowButton, null);
    }
}
