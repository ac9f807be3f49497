// Stand-in for Unity Ads (UnityEngine.Advertisements), which runs only inside the engine: it shows
// nothing and logs each request. IsReady answers false unless a test sets ready.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool ready;

        public static void Initialize(string appId, bool testMode) => Engine.Log("UnityAds.Initialize " + appId);
        public static bool IsReady() => ready;
        public static void Show() => Engine.Log("UnityAds.Show");
    }
}
