// Stand-in for the AdMob/StartApp ad manager the game calls: it shows nothing and logs each request.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowBannnerAtBottom() => Engine.Log("AdsManager.ShowBannnerAtBottom");
    public void HideBannner() => Engine.Log("AdsManager.HideBannner");
    public void ShowInterstitial() => Engine.Log("AdsManager.ShowInterstitial");
    public void ShowStartApp() => Engine.Log("AdsManager.ShowStartApp");
}
