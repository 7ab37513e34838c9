// Stand-in for the ConsoliAds ad SDK: no ads are served; a loaded rewarded slot is shown once, and each
// show prints one line.
using System;
using System.Collections.Generic;

namespace ConsoliDLL
{
    public class ConsoliAds
    {
        public static ConsoliAds Instance = new ConsoliAds();
        HashSet<int> loaded = new HashSet<int>();

        public void LoadRewarded(int slot)
        {
            loaded.Add(slot);
        }

        public bool IsRewardedVideoAvailable(int slot)
        {
            return loaded.Contains(slot);
        }

        public void ShowRewardedVideo(int slot)
        {
            loaded.Remove(slot);
            Console.WriteLine("ad: rewarded video " + slot);
        }

        public void ShowInterstitial(int slot)
        {
            Console.WriteLine("ad: interstitial " + slot);
        }

        public void ShowBanner(int slot)
        {
            Console.WriteLine("ad: banner " + slot);
        }
    }
}
