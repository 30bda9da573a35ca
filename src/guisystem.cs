/*
 * Handles menu input while the mode is firstplay. Escape quits the application. Each finished
 * touch is raycast at its screen point into 2D colliders, and the button is picked by the hit
 * object's name.
 */
using UnityEngine;

public class guisystem : MonoBehaviour {

	private RaycastHit2D hit;

	private Vector2 touchposition;


	void Awake () {


		Invoke ("calllittebitlate", 0.25f);
	

	}
	
	// Update is called once per frame
	void Update () {
	

		if(Input.GetKeyUp(KeyCode.Escape) && initializeeverything.gamemode == initializeeverything.GameMode.firstplay){

			Application.Quit();
		}

		if (initializeeverything.gamemode == initializeeverything.GameMode.firstplay) {

				if (Input.touchCount > 0) {
				
						// Every touch that ends this frame is handled, so two releases in one
						// frame can trigger two button actions.
						foreach (Touch touch in Input.touches) {
					
							if (touch.phase == TouchPhase.Ended) {
								
								touchposition =  touch.position;
								touchended();

								}
						}
				}
		}
	}



	void touchended(){

			// A zero direction turns the ray into a point test at the touch's world position,
			// converted through the camera on this object.
			hit = Physics2D.Raycast (camera.ScreenToWorldPoint (new Vector3 (touchposition.x, touchposition.y, 0)), Vector2.zero);
		
			if (hit.collider) {

			


							
		
							if (hit.collider.gameObject.name == "playbutton") {
		
									// Loads the scene at build index 1.
									Application.LoadLevel (1);
			
		
							} else if (hit.collider.gameObject.name == "ratebutton") {

							
							// Opens the review prompt through the Android plugin. The false
							// argument is passed straight through.
							EtceteraAndroid.askForReviewNow ("Thanks for playing Flappy Wingss","We would really appreciate your review",false);

		
							}else if(hit.collider.gameObject.name == "leaderboardbutton"){

										Debug.Log("pressed action");
										ChartboostAndroid.showMoreApps();

							}


						}


	}


	void calllittebitlate(){

	}
}
