using UnityEngine;

public class hideBannerad : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Hides the banner ad once when this object starts.
        AdsManager.Instance.HideBannner();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
