/*
 * Runs the timeline of one race. Start reports this client as loaded through MnGame. AllLoaded
 * shows the ready window and spawns the avatars. AllReady hides the window, enables the controls
 * and starts the warm-up countdown. FixedUpdate counts the active timer down, and at zero EndTimer
 * either starts the race or ends the drift session. Online, MnSync handles the timer and position
 * syncing.
 */
using UnityEngine;

public class MnRace : MonoBehaviour {

	// Singleton instance pattern (local : read-only public)
	public static MnRace ins { get; private set; }
	void Awake() {
		if (ins) Destroy(this.gameObject); else ins = this;
	}


    public RaceMode raceMode;

    public bool isRacing;
    public bool isFinished;
    public float raceStartTime;

    // Timer
    public float startTimer = 7;
    public float endTimer = 5;
    public float freeTimer = 30;
    public TimerType timerType;
    public float counter;
    public bool isPaused;



	void Start () {
		MnGame.ins.ClientLoaded();
    }

    void FixedUpdate()
    {
        Timer();
    }

    private void Timer()
    {
        // The counter only runs while it is positive and not paused. F0 rounds the display, so 6.4
        // shows as 6. The frame the counter reaches zero calls EndTimer once.
        if (!isPaused && ins.counter > 0) {
            ins.counter -= Time.deltaTime;
            MnGameUI.ins.bigTimer.text = ins.counter.ToString("F0");
            MnGameUI.ins.smallTimer.text = MnGameUI.ins.bigTimer.text;
            if (ins.counter <= 0) EndTimer();
        }
    }

    private void HideTimer() {
        ins.counter = 0;
        MnGameUI.ins.bigTimer.gameObject.SetActive(false);
        MnGameUI.ins.smallTimer.gameObject.SetActive(false);
    }

    public void SetTimer(TimerType _timerType)
    {

        ins.timerType = _timerType;
        // Resetting and hiding both displays first leaves only the one that the new timer type
        // turns on.
        HideTimer();
        MnGameUI.ins.mainLabel.text = string.Empty;
        switch (_timerType)
        {
            case TimerType.StartTimer:
                ins.counter = ins.startTimer;
                MnGameUI.ins.mainLabel.text = "WARM UP!";
                MnGameUI.ins.bigTimer.gameObject.SetActive(true);
                break;
            case TimerType.EndTimer:
                ins.counter = ins.endTimer;
                MnGameUI.ins.bigTimer.gameObject.SetActive(true);
                break;

            case TimerType.DriftTimer:
                ins.counter = ins.freeTimer;
                MnGameUI.ins.smallTimer.gameObject.SetActive(true);
                break;
        }
        ins.timerType = _timerType;

    }

    public void EndTimer()
    {
        MnGameUI.ins.mainLabel.text = string.Empty;
        // For the EndTimer type, this only clears the label.
        if (ins.timerType == TimerType.StartTimer)
        {
            HideTimer();
            StartRace();
        }
        else if (ins.timerType == TimerType.DriftTimer)
        {
            HideTimer();
            DriftModeTimeUp();
        }
    }

    public void AllLoaded(){
        MnGameUI.ins.readyWindow.SetActive(true);
        MnLevel.ins.SpawnAvatars(MnGame.ins.isOnlineRace);

        if (MnGame.ins.isOnlineRace){
            MnGameUI.ins.mainLabel.text = "Online Race";
        }else{
            MnGameUI.ins.mainLabel.text = string.Empty;
        }
    }

    public void AllReady()
    {
        MnGameUI.ins.readyWindow.SetActive(false);
        MnGameUI.ins.mainLabel.text = string.Empty;
        MnControlUI.ins.ControlUI(true);
        ins.SetTimer(TimerType.StartTimer);
        
        if (MnGame.ins.isOnlineRace){
            // Starts the repeating countdown broadcast, which stops itself once the timer type is
            // no longer StartTimer.
            MnSync.ins.SendTimerSync();
        }
    }

	private void StartRace()
    {
        // isRacing must be set before SendPosSync, because that method only sends and reschedules
        // while it is true.
        ins.isRacing = true;
        ins.raceStartTime = Time.time;

        if (MnGame.ins.isOnlineRace) {
            MnSync.ins.SendPosSync();
        }
        
        Messenger<bool>.Broadcast("RaceShot",true,MessengerMode.DONT_REQUIRE_LISTENER);

        if (raceMode == RaceMode.Drift) {
            ins.SetTimer(TimerType.DriftTimer);
        }

    }

    private void DriftModeTimeUp()
    {
        // Clearing isRacing also stops the position sync at its next scheduled run.
        ins.isRacing = false;
        ins.isFinished = true;
        Messenger<bool>.Broadcast("RaceShot", false, MessengerMode.DONT_REQUIRE_LISTENER);
        MnDriftBoard.ins.SetActive(true);
    }
}
