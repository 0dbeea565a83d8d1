// Stand-in for the game's ads wrapper: each call only prints what it would show; no ad, store or
// rating service is reached.
using UnityEngine;

public static class TsAdsManager
{
    public static void showBanner() => Debug.Log("[ads] the banner would show");
    public static void hideBanner() => Debug.Log("[ads] the banner would hide");
    public static void showvungleAds() => Debug.Log("[ads] a video ad would show");
    public static void showfb() => Debug.Log("[ads] an interstitial ad would show");
    public static void RateUs() => Debug.Log("[ads] the store's rating page would open");
    public static void MoreGames() => Debug.Log("[ads] the store's page of more games would open");
}
