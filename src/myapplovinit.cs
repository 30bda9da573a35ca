/*
 * Registers this object's name as the listener for ad events and logs each event string it
 * receives.
 */
using UnityEngine;

public class myapplovinit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		AppLovin.SetUnityAdListener ("myapplovinit");

	
	}
	private void onAppLovinEventReceived(string events) {
		Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>" + events);
		
		
	}
}
