/*
 * Race HUD singleton. HideAll hides the again label, ready window and menu button; ReadyButton
 * reports the client ready to MnGame and, in drift mode, resets the gyro axes; MenuButton loads
 * level 1.
 */
using UnityEngine;

public class MnGameUI : MonoBehaviour {
    #region Properties
    public static MnGameUI ins {
        get;
        private set;
    }
    #endregion

    #region Fields
    public UILabel mainLabel;
    public UILabel smallTimer;
    public UILabel bigTimer;
    public GameObject readyWindow;
    public UILabel readyButton;
    public GameObject menuButton;
    public UILabel againLabel;
    #endregion

    #region General
    void Awake() {
        if (ins) {
            Destroy(gameObject);
        }
        else {
            ins = this;
        }
    }
    #endregion

    #region Rest Functions
    public void HideAll() {
        againLabel.gameObject.SetActive(false);
        readyWindow.SetActive(false);
        menuButton.SetActive(false);
    }

    public void ReadyButton() {
        MnGame.ins.ClientReady();
        
        if (MnRace.ins.raceMode == RaceMode.Drift) {
            MnGyro.ins.ResetAxes(false);
        }
    }

    public void MenuButton() {
        MnLoader.ins.LoadLevel(1);
    }
    #endregion
}
