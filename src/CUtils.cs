/*
 * Reads the ads-removed flag, shows an interstitial through ConsoliAds, and stores action times as
 * wall-clock tick strings whose age later gives seconds; a key never set reads as 0 seconds.
 */
using System;
using ConsoliDLL;

public class CUtils
{
    public static bool IsAdsRemoved()
    {
        return CPlayerPrefs.GetInt("ads_removed", 0) == 1;
    }

    public static void ShowInterstitialAd()
    {
        ConsoliAds.Instance.ShowInterstitial(0);
    }

    // Wall-clock time, so that the time while the game is closed counts.
    public static void SetActionTime(string key)
    {
        CPlayerPrefs.SetString(key, DateTime.Now.Ticks.ToString());
    }

    public static double GetActionDeltaTime(string key)
    {
        string ticks = CPlayerPrefs.GetString(key, "");
        return ticks == "" ? 0 : (DateTime.Now - new DateTime(long.Parse(ticks))).TotalSeconds;
    }
}
