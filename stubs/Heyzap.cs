// Stand-in for the Heyzap ad network's interstitial: it shows nothing and logs each request.
// IsAvailable answers false unless a test sets available.
namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public static bool available;

        public static bool IsAvailable() => available;
        public static void show() => UnityEngine.Engine.Log("Heyzap.HZInterstitialAd.show");
    }
}
