/*
 * Holds the static game mode that every script reads and sets it to firstplay in Start. It also
 * starts the ad plugins, picks a day or night background from the local hour, and animates a title
 * bird. Ad setup runs in Awake, and banner and interstitial requests follow in Start.
 */
using UnityEngine;
using System;

public class initializeeverything : MonoBehaviour {

	/// <summary>
	/// In this program the mode goes from firstplay to playing on the first tap, and from playing
	/// to gameover on any bird collision.
	/// </summary>
	public enum GameMode { firstplay,gameover,gamepause,playing };


	public Sprite[] backgrounds;
	
	public Sprite[] flappybirdonfirstplayssprites;

	public GameObject mainbackground;

	private int currenthour;

	public static GameMode gamemode;

	public GameObject flappbirdonfirstplay;

	private int flappyspriteindex;
	void Awake () {

		AppLovin.InitializeSdk();
		
		AppLovin.ShowInterstitial();
		
		AppLovin.ShowAd ();





		ChartboostAndroid.init ("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE", true);
		
		ChartboostAndroid.cacheInterstitial ("default");




		ChartboostAndroid.cacheMoreApps ();

	}

	void Start () {

		AppLovin.ShowAd ();

		AdMobPlugin.CreateBannerView ("YOUR_ADMOB_BANNER_UNIT_ID", AdMobPlugin.AdSize.SmartBanner, true);
		
		AdMobPlugin.RequestBannerAd (true);
		
		
		ChartboostAndroid.showInterstitial ("ssss");
			
				Application.targetFrameRate = 60;

			 flappyspriteindex = 0;

				currenthour = DateTime.Now.Hour;

			
				// Hours 19 to 23 use backgrounds[1] and hours 0 to 18 use backgrounds[0], so 18:59
				// still gets the first sprite.
				if(currenthour > 18)
				{

						mainbackground.GetComponent<SpriteRenderer>().sprite = backgrounds[1];

				}else{
				
						mainbackground.GetComponent<SpriteRenderer>().sprite = backgrounds[0];

				}

			
				gamemode = GameMode.firstplay;

				InvokeRepeating("flappybirdonfirstplayanimation",0.1f,0.2f);

	



	}

	void flappybirdonfirstplayanimation(){

			// Same cycle as birdanimator.flapwings: frames 1 and 2 alternate, and frame 0 is never
			// shown by this timer.
			flappbirdonfirstplay.GetComponent<SpriteRenderer>().sprite = flappybirdonfirstplayssprites[flappyspriteindex+1];
			flappyspriteindex ++;
		
		
		if (flappyspriteindex == 2) {
			
			flappyspriteindex = 0;
		}
		
	}
}
