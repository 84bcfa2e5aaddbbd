using UnityEngine;

public class FlurryInterstitial : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Runs once per scene start, requesting one video ad each load.
        AdColony.ShowVideoAd("YOUR_ADCOLONY_ZONE_ID");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
