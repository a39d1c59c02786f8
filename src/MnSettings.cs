/*
 * Lazily found singleton that loads and shows ads according to the AdType in StPlayer.slot0.
 */
using UnityEngine;

public class MnSettings : MonoBehaviour {

	// Singleton instance pattern (local : read-only public)
	static MnSettings _ins;
	public static MnSettings ins {
		get {
			if (_ins == null) _ins = GameObject.FindObjectOfType<MnSettings>();
			return _ins;
		}
	}
		

	public void LoadAd(){
		if(StPlayer.slot0.ad == AdType.Interstitial){
			StAdmob.LoadInterstitial();
		}else if(StPlayer.slot0.ad == AdType.Banner){
			StAdmob.LoadBanner();
		}
	}
	public void ShowInterstitial(){
		if(StPlayer.slot0.ad == AdType.Interstitial){
			StAdmob.ShowInterstitial();
		}
	}

	public void ToggleBanner(bool show){
		// A request to hide is always passed on. A request to show is passed on only when the ad
		// type is Banner.
		if(StPlayer.slot0.ad == AdType.Banner || !show){
			StAdmob.ToggleBanner(show);
		}
	}

}
