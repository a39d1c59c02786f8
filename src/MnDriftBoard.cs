/*
 * End-of-drift result board singleton. It shows the score that MnControlUI.DriftEnd writes into
 * scoreLabel and grants the exp, money and cristal held in its fields. Its replay and quit buttons
 * each submit the total drift to the leaderboards before loading a level.
 */
using UnityEngine;

public class MnDriftBoard : MonoBehaviour {
    #region Properties
    public static MnDriftBoard ins {
        get;
        private set;
    }
    #endregion

    #region Fields

    public UILabel scoreLabel;
    public UILabel expLabel;
    public UILabel moneyLabel;
    public UILabel cristalLabel;

    public GameObject window;

    public int exp;
    public int money;
    public int cristal;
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
    /// <summary>
    /// Labels are refreshed and their rewards granted only when the window opens.
    /// </summary>
    public void SetActive(bool active) {
        if (active) {
            // Rewards are granted on every call with true, so opening the window twice grants them
            // twice.
            StPlayer.AddExp(exp);
            StPlayer.AddCredits(CreditType.Money, money);
            StPlayer.AddCredits(CreditType.Cristal, cristal);
            expLabel.text = exp.ToString() + "Exp";
            moneyLabel.text = money.ToString() + "#$";
            cristalLabel.text = cristal.ToString() + "##";
        }

        window.SetActive(active);
    }
    #endregion

    #region UI Functions
    public void AgainButton() {
        SubmitScores();
        MnLoader.ins.LoadLevel(Application.loadedLevel);
    }

    public void QuitButton() {
        SubmitScores();
        MnLoader.ins.LoadLevel(1);
    }

    public void SubmitScores() {
        // Rounds the banked drift total up before submitting.
        StLeaderBoards.SubmitTotalDrift(Mathf.CeilToInt(MnControlUI.ins.totalDriftBonus));
    }
    #endregion
}
