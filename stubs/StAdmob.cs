// Stand-in for the AdMob ad service: each call only logs what it would load or show.
using UnityEngine;

public static class StAdmob
{
    public static void LoadInterstitial() => Debug.Log("AdMob: load interstitial");
    public static void LoadBanner() => Debug.Log("AdMob: load banner");
    public static void ShowInterstitial() => Debug.Log("AdMob: show interstitial");
    public static void ToggleBanner(bool show) => Debug.Log(show ? "AdMob: show banner" : "AdMob: hide banner");
}
