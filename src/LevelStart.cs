using UnityEngine;

public class LevelStart : MonoBehaviour {

	void Start () {
		MnSettings.ins.ShowInterstitial();
	}

	public void OnDisable(){
	}
	
}
