/*
 * Maps the ads popup labels "Race End" and "Banner" to and from AdType in StPlayer.slot0. Any
 * other value is ignored.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour {
    public UIPopupList adsEnum;

    private void OnEnable () {
        ReadAds(StPlayer.slot0.ad);
    }

    public void ReadAds (AdType adType) {
        switch (adType) {
            case AdType.Interstitial:
                adsEnum.value = "Race End";
                break;
            case AdType.Banner:
                adsEnum.value = "Banner";
                break;
        }
    }

    public void SetAds (string ads) {
        switch (ads) {
            case "Race End":
                StPlayer.slot0.ad = AdType.Interstitial;
                break;
            case "Banner":
                StPlayer.slot0.ad = AdType.Banner;
                break;
        }
    }

    /// <summary>
    /// Saves the data slot, then reloads ads for the new choice.
    /// </summary>
    public void SaveSettings () {
        StSaveLoad.Save(Slot.Data,true);
        MnSettings.ins.LoadAd();
    }

}
