// Stand-in for the ad service: it shows no ad and only records that one was asked for. It compiles
// with the game's scripts, as the ad plug-in would.
using UnityEngine;

public class AdsManager : SingeltonBase<AdsManager> {

    public void showInterstitialAds()
    {
        Debug.Log("AdsManager stand-in: an interstitial ad was asked for; none is shown.");
    }
}
