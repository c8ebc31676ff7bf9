using UnityEngine;

public class loadAdd : MonoBehaviour {
// Use this for initialization
void Start () {
		// Start runs once before the first frame, never on later frames.
		AdsTest.InitializAds ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
