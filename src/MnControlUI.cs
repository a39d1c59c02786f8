/*
 * In-race HUD singleton that scores drifts and handles pause, quit and restart. DriftBonus is fed
 * bonus values; each value of at least 1 adds to the running drift total and refreshes a 2-second
 * timer. DriftTimer in Update ends the drift as a success once that timer runs out. DriftEnd
 * multiplies the total by the multiplier, banks it into totalDriftBonus, shows a rating and resets
 * the per-drift state; a crash ends it without banking. Quit and restart submit the banked total
 * to the leaderboards.
 */
using UnityEngine;

public class MnControlUI : MonoBehaviour {

    #region Properties
    public static MnControlUI ins {
        get;
        private set;
    }
    #endregion

    #region Fields
    public GameObject controlMenu;
    public GameObject pauseMenu;

    public GameObject driftUI;
    public UILabel driftBonusLabel;
    public UILabel multiLabel;

    bool multiUp = true;
    byte driftMulti;
    public float totalDriftBonus;
    public float curTotalDriftBonus;

    public float curDriftBonus;

    float driftTime;

    public UILabel driftEndLabel;
    public SingleEventTrigger driftEndAnim;
    /// <summary>
    /// Needs at least five entries: index 0 for a crash and 1 to 4 for rising ratings.
    /// </summary>
    public Color[] driftColors;
    #endregion

    #region General
    /// <summary>
    /// A second instance destroys itself so ins always points to the first.
    /// </summary>
    void Awake() {
        if (ins) {
            Destroy(gameObject);
        }
        else {
            ins = this;
            Awake2();
        }
    }

    void Awake2() {
        AddListeners();
    }

    void Update() {
        DriftTimer();
    }
    #endregion

    #region DriftFunctions
    public void DriftBonus(float bonus) {
        curDriftBonus = bonus;

        // A value below 1 only re-arms the multiplier; it leaves the timer running.
        if (curDriftBonus < 1) {
            multiUp = true;
            return;
        }

        driftTime = 2f;
        
        // The multiplier rises once per run of scoring values: bonuses 3, 4, 0.5, 2 take it from 0
        // to 2, and it is capped at 15.
        if (multiUp) {
            multiUp = false;
            driftMulti++;
            if (driftMulti > 15) {
                driftMulti = 15;
            }
        }

        curTotalDriftBonus += curDriftBonus;
        driftBonusLabel.text = curTotalDriftBonus.ToString("F0");
        multiLabel.text = "x" + driftMulti.ToString();
    }

    void DriftTimer() {
        if (driftTime > 0) {
            driftTime -= Time.deltaTime;

            if (driftTime <= 0) {
                driftTime = 0;
                DriftEnd(true);
            }
        }
    }

    public void DriftEnd(bool success) {
        if (success) {
            // The multiplier is applied before banking and rating, e.g. 4000 × 5 = 20000, which
            // banks 20000 and rates PERFECT.
            curTotalDriftBonus *= driftMulti;
            totalDriftBonus += Mathf.CeilToInt(curTotalDriftBonus);
            MnDriftBoard.ins.scoreLabel.text = "SCORE: " + ins.totalDriftBonus.ToString();
            
            string msg = string.Empty;
            
            // Thresholds use the multiplied total; at 5000 or below the message is empty and only
            // the score shows.
            if (curTotalDriftBonus > 50000) {
                msg = "MONSTER!";
                driftEndLabel.color = driftColors[4];
            }
            else if (curTotalDriftBonus > 15000) {
                msg = "PERFECT";
                driftEndLabel.color = driftColors[3];
            }
            else if (curTotalDriftBonus > 5000) {
                msg = "Good";
                driftEndLabel.color = driftColors[2];
            }
            else {
                driftEndLabel.color = driftColors[1];
            }

            driftEndLabel.text = msg + "\n+" + curTotalDriftBonus.ToString("F0");
            StAchiements.SubmitScore(curTotalDriftBonus);
        }
        else {
            driftEndLabel.color = driftColors[0];
            driftEndLabel.text = "CRASH!!";
            // Setting the timer to -1 stops DriftTimer until the next scoring bonus sets it back
            // to 2.
            driftTime = -1;
        }
        
        driftEndAnim.OnCall();
        driftBonusLabel.text = string.Empty;
        multiLabel.text = string.Empty;
        driftMulti = 0;
        curTotalDriftBonus = 0;
        multiUp = true;
    }
    #endregion
    
    #region Functions
    public void ControlUI(bool _active) {
        // Hidden first so it stays off outside drift mode, whatever _active is.
        driftUI.SetActive(false);
        if (MnRace.ins.raceMode == RaceMode.Drift) {
            driftUI.SetActive(_active);
        }
    }

    public void PauseButton() {
        MnRace.ins.isPaused = !MnRace.ins.isPaused;
        // Other listeners learn the new pause state through the "PausePhx" message with the "Car"
        // argument.
        Messenger<string, bool>.Broadcast("PausePhx", "Car", MnRace.ins.isPaused);
        pauseMenu.SetActive(MnRace.ins.isPaused);
    }

    public void QuitButton() {
        SubmitScores();
        MnLoader.ins.LoadLevel(1);
    }

    public void RestartButton() {
        SubmitScores();
        MnLoader.ins.LoadLevel(Application.loadedLevel);
    }

    void SubmitScores() {
        StLeaderBoards.SubmitTotalDrift(Mathf.CeilToInt(ins.totalDriftBonus));
    }
    #endregion

    #region Listeners
    void AddListeners() {
    }

    void RemoveListeners() {
    }

    void OnDestroy() {
        RemoveListeners();
    }
    #endregion
}
