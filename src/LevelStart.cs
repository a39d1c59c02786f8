/*
 * On scene start, shows an interstitial when chosen and hides the banner.
 */
using UnityEngine;

public class LevelStart : MonoBehaviour {

	void Start () {
		MnSettings.ins.ShowInterstitial();
		MnSettings.ins.ToggleBanner(false);
	}

	public void OnDisable(){
	}
	
}
