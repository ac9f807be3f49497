using UnityEngine;

public class admobAdShow : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Shows an interstitial ad once when this object starts.
        AdsManager.Instance.ShowInterstitial();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
