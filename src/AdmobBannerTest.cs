using UnityEngine;

public class AdmobBannerTest : MonoBehaviour {
	public string publisherId = "YOUR_ADMOB_PUBLISHER_ID";
	public float refreshRate = 60;
	public string testDevice = "YOUR_TEST_DEVICE_ID";			


	// Use this for initialization
	void Start () {
		// Keeps this component alive across scene loads so its settings persist.
		DontDestroyOnLoad(this);	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
