/*
 * Stand-in for the Heyzap ad SDK (Menu_Manager shows its interstitial): an ad service, not
 * rebuilt. Showing an ad prints one line.
 */
using System;

namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public static void Show() { Console.WriteLine("Heyzap: interstitial"); }
    }
}
