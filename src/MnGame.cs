/*
 * Lazily found singleton that passes client loaded and ready events to MnRace, loads the drift
 * scene and holds online/race flags.
 */
using UnityEngine;

public class MnGame : MonoBehaviour {

	// Singleton instance pattern (local : read-only public)
	static MnGame _ins;
	public static MnGame ins {
		get {
			if (_ins == null) _ins = GameObject.FindObjectOfType<MnGame>();
			return _ins;
		}
	}
	
	public bool isOnlineRace;
	public bool isInRaceScene;



	public void ClientLoaded () {
		MnRace.ins.AllLoaded();
	}

	public void ClientReady () {
		MnRace.ins.AllReady();
	}

	public void SetDriftMode () {
		MnLoader.ins.LoadLevel("DriftScene");
	}


}
