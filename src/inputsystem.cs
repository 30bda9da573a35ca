using UnityEngine;
using System.Collections;

/// <summary>
/// Handles the first tap that starts play, the flap taps, and the bird's tilt.
/// </summary>
public class inputsystem : MonoBehaviour {

	public GameObject getready;

	public GameObject flappybird;

	public float flappybirdjumpforce;

	private int firsttouchcount,rotationstep;

	private bool isdownanimationover;

	public GameObject audiomanager;



	private RaycastHit2D hit;

	void Awake(){


		// The interstitial and more-apps ads are requested every time this scene loads.
		AppLovin.InitializeSdk ();

		AppLovin.PreloadInterstitial ();
		
		AppLovin.ShowInterstitial ();

		AppLovin.ShowAd ();

		ChartboostAndroid.showInterstitial ("defualt");
		
		
		ChartboostAndroid.cacheMoreApps ();

	}

	void Start () {
	
		isdownanimationover  =true;

		firsttouchcount = 0;

	}
	
	// Update is called once per frame
	void Update () {

		// firsttouchcount counts the starting tap; once it is 1 this block never runs again in this
		// scene.
		if (firsttouchcount == 0 && initializeeverything.gamemode != initializeeverything.GameMode.playing) {

						if (Input.touchCount > 0) {

								foreach (Touch touch in Input.touches) {

										if (touch.phase == TouchPhase.Began) {

												firsttouchcount = firsttouchcount + 1;

												groundgeneration.waitforthefirsttouch = true;

											    initializeeverything.gamemode = initializeeverything.GameMode.playing;

												getready.SetActive (false);

												birdanimator.removegamestartanimationclip ();

												// Gravity and physics only switch on here, so the
												// bird hangs still until the first tap.
												flappybird.rigidbody2D.gravityScale = 1.15f;

												flappybird.rigidbody2D.isKinematic = false;

												audio.Play ();

										}

								}

			
						}
				}
		
		if (firsttouchcount >= 1 && initializeeverything.gamemode == initializeeverything.GameMode.playing) {
		

			if (Input.touchCount > 0) {
				
				foreach (Touch touch in Input.touches) {
					
					if (touch.phase == TouchPhase.Began) {

							// Taps above y 5.45 are ignored, capping how high the bird can go.
							if(flappybird.transform.position.y < 5.45f){


												// Resetting rotationstep restarts the 30-step upward
												// tilt in rotatebirdup.
												rotationstep=0;
												
												flappybird.rigidbody2D.velocity = new Vector3 (0, 4.25f);
												
												StopCoroutine ("rotatebirddown");
												
												StartCoroutine ("rotatebirdup");
												
												audio.Play ();

							}

		
					}
				}
			}

		}
		

	
		// After the starting tap, any downward velocity starts the nose-down tilt; StartCoroutine
		// runs each frame while falling since isdownanimationover stays true.
		if(firsttouchcount >= 1 && flappybird.rigidbody2D.velocity.y < 0){
		

			StopCoroutine ("rotatebirdup");

			if(isdownanimationover){

				StartCoroutine("rotatebirddown");

			}

		}

	}

	/// <summary>
	/// Each step eases 10% toward +20 degrees; rotationstep is shared with rotatebirddown, which
	/// zeroes it.
	/// </summary>
	IEnumerator rotatebirdup(){

		if (!birdanimator.isbirdflappingwings) {
			
			birdanimator.starttheinvoke();
			

		}

		// Loops while rotationstep is not 30, so a rotationstep already past 30 would never
		// stop.
		while(rotationstep != 30){

			flappybird.transform.rotation = Quaternion.Slerp(flappybird.transform.rotation,Quaternion.Euler(new Vector3(0,0,20)),0.1f);

			rotationstep = rotationstep +1;

			yield return new WaitForSeconds(0.01f);
		}

	}

	IEnumerator rotatebirddown(){

		// Stops the wing flap while falling; rotatebirdup restarts it on the next tap.
		birdanimator.canceltheinvoke ();

		if (birdanimator.isbirdflappingwings) {

						birdanimator.isbirdflappingwings = false;

			
	
				}
		
		rotationstep=0;

		while(rotationstep != 30){

			flappybird.transform.rotation = Quaternion.Slerp(flappybird.transform.rotation,Quaternion.Euler(new Vector3(0,0,-40)),0.1f);
			
			rotationstep = rotationstep +1;
			
			yield return new WaitForSeconds(0.01f);
		}

		rotationstep=0;

	}







	/// <summary>
	/// Called by scoremanagment during game over with the last ended touch position.
	/// </summary>
	public void touchendedsecondary(){

				// A zero-direction raycast only hits colliders under the touch point.
				hit = Physics2D.Raycast (camera.ScreenToWorldPoint (new Vector3 (scoremanagment.touchposition.x, scoremanagment.touchposition.y, 0)), Vector2.zero);
				
				if (hit.collider) {

						if (hit.collider.gameObject.name ==  "playbuttongameover") {
		
									Application.LoadLevel (1);
			
		
								} else if(hit.collider.gameObject.name == "leaderboardgameover"){

										
										ChartboostAndroid.showMoreApps();
								}

				}
	}

}
