using UnityEngine;

public class stpAdshow : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Shows the StartApp ad once when this object starts.
        AdsManager.Instance.ShowStartApp();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
