/*
 * Keeps the static score and high score, draws them digit by digit as sprites, and runs the
 * game-over screen. Awake resets score and mode on each scene load, and Update redraws the large
 * score every frame. On the first gameover frame it plays the crash sounds, shows the banner,
 * picks a medal and schedules the buttons. After that, each finished touch is handed through the
 * static touchposition to inputsystem on the main camera. birdanimator calls setscoreonsprites
 * when the bird collides.
 */
using UnityEngine;

public class scoremanagment : MonoBehaviour {

	/// <summary>
	/// Incremented by birdanimator once per new gap. The digit drawing below covers 0 to 999.
	/// </summary>
	public static int score;

	public GameObject firstletter,secondletter,thirdletter;

	public Sprite[] scorenumbers,scorenumberssmall;

	public Sprite[] medals;

	public GameObject firstletterforcurrentscore,secondletterforcurrentscore,thirdletterforcurrentscore;

	public GameObject firstletterforhighscore,secondletterforhighscore,thirdletterforhighscore;

	public static int highscore;
	public GameObject medal;

	public GameObject scoregui;

	/// <summary>
	/// Makes the game-over block run only once per scene. Awake sets it back to false.
	/// </summary>
	private bool callonce;

	public GameObject  diesound;

	public GameObject playbutton,learderboardbutton;

	public GameObject gameover0,gameover1;

	private bool gameoverbuttonsactivated;


	private RaycastHit2D hit;

	public GameObject crashsound;


	/// <summary>
	/// Written just before touchendedsecondary is called, and read inside it, so the write must
	/// stay ahead of the call.
	/// </summary>
	public static Vector2 touchposition;

	void Awake () {

		gameoverbuttonsactivated = false;

		// Static fields keep their value across scene loads, so the mode has to be reset here each
		// time.
		initializeeverything.gamemode = initializeeverything.GameMode.firstplay;
	
		callonce = false;

		// Starting at 0 also means the first gap scored in birdanimator removes the "one" object.
		score = 0;
	}
	
	// Update is called once per frame
	void Update () {

		// Digits are read from the decimal string. For 47, "4" picks scorenumbers[4] for
		// firstletter and "7" picks scorenumbers[7] for secondletter.
		if (score < 10) {
			
			// Below 10 only firstletter is updated, so the second and third letters keep whatever
			// sprites they already have.
			firstletter.GetComponent<SpriteRenderer>().sprite = scorenumbers[score];

		} else if (score < 100) {
			
			string number = (score).ToString ();
			
			firstletter.GetComponent<SpriteRenderer>().sprite = scorenumbers[int.Parse(number.Substring(0,1))];
			secondletter.GetComponent<SpriteRenderer>().sprite = scorenumbers[int.Parse(number.Substring(1,1))];

		} else if (score < 1000) {
		
			
			string number = (score).ToString ();
			
			firstletter.GetComponent<SpriteRenderer>().sprite = scorenumbers[int.Parse(number.Substring(0,1))];
			secondletter.GetComponent<SpriteRenderer>().sprite = scorenumbers[int.Parse(number.Substring(1,1))];
			thirdletter.GetComponent<SpriteRenderer>().sprite = scorenumbers[int.Parse(number.Substring(2,1))];
		}


		if (initializeeverything.gamemode == initializeeverything.GameMode.gameover) {

			// The score panel slides up 9 units per second until y reaches -0.1, and may overshoot
			// by one frame's step.
			if (scoregui.transform.position.y < -0.1f) {
				
				scoregui.transform.Translate (Vector3.up * 9 * Time.deltaTime);
			}
				
		}


		if (initializeeverything.gamemode == initializeeverything.GameMode.gameover && !callonce) {

			crashsound.audio.Play();
			diesound.audio.Play();

			// Shows the banner view created in initializeeverything.Start.
			AdMobPlugin.ShowBannerView();                                                                                    

			// 10..19 get medals[0], 20 and more medals[1].
			if(score >= 10 && score < 20  ){

				medal.GetComponent<SpriteRenderer>().sprite = medals[0];

			}else  if(score >= 20){
			
				medal.GetComponent<SpriteRenderer>().sprite = medals[1];
			}
		

			// The buttons appear 1.9 s after the crash, while the panel is still sliding in.
			Invoke("showgameoverbuttons",1.9f);

			gameover0.GetComponent<SpriteRenderer>().enabled = true;
			gameover1.GetComponent<SpriteRenderer>().enabled = true;

			callonce = true;
		}

		if (initializeeverything.gamemode == initializeeverything.GameMode.gameover) {
			
			if(Input.touchCount > 0){
				
				foreach(Touch touch in Input.touches){
					
					if(touch.phase == TouchPhase.Ended){

						touchposition  = touch.position;

						// The camera is found by name on every ended touch, so the object named
						// "Main Camera" must carry inputsystem.
						GameObject.Find("Main Camera").GetComponent<inputsystem>().touchendedsecondary();
						

						

					}
				}
			}

			
		}

		

	
	}

	/// <summary>
	/// Fills the small current-score and high-score digits from scorenumberssmall, using the same
	/// digit split as Update. For example, highscore 105 gives the digits 1, 0 and 5. birdanimator
	/// updates highscore before calling this, so a new record shows the same value in both rows.
	/// </summary>
	public void setscoreonsprites(){
	
		if (score < 10) {
			
			firstletterforcurrentscore.GetComponent<SpriteRenderer>().sprite = scorenumberssmall[score];
	
		} else if (score < 100) {
			
			string number = (score).ToString ();
			
			firstletterforcurrentscore.GetComponent<SpriteRenderer>().sprite = scorenumberssmall[int.Parse(number.Substring(0,1))];
			secondletterforcurrentscore.GetComponent<SpriteRenderer>().sprite = scorenumberssmall[int.Parse(number.Substring(1,1))];

		} else if (score < 1000) {
			
			
			string number = (score).ToString ();
			
			firstletterforcurrentscore.GetComponent<SpriteRenderer>().sprite = scorenumberssmall[int.Parse(number.Substring(0,1))];
			secondletterforcurrentscore.GetComponent<SpriteRenderer>().sprite = scorenumberssmall[int.Parse(number.Substring(1,1))];
			thirdletterforcurrentscore.GetComponent<SpriteRenderer>().sprite = scorenumberssmall[int.Parse(number.Substring(2,1))];
		}

		if (highscore < 10) {
			
			firstletterforhighscore.GetComponent<SpriteRenderer>().sprite = scorenumberssmall[highscore];
			
		} else if (highscore < 100) {
			
			string number = (highscore).ToString ();
			
			firstletterforhighscore.GetComponent<SpriteRenderer>().sprite = scorenumberssmall[int.Parse(number.Substring(0,1))];
			secondletterforhighscore.GetComponent<SpriteRenderer>().sprite = scorenumberssmall[int.Parse(number.Substring(1,1))];
			
		} else if (highscore < 1000) {
			
			
			string number = (highscore).ToString ();
			
			firstletterforhighscore.GetComponent<SpriteRenderer>().sprite = scorenumberssmall[int.Parse(number.Substring(0,1))];
			secondletterforhighscore.GetComponent<SpriteRenderer>().sprite = scorenumberssmall[int.Parse(number.Substring(1,1))];
			thirdletterforhighscore.GetComponent<SpriteRenderer>().sprite = scorenumberssmall[int.Parse(number.Substring(2,1))];
		}
	}

		public void scenereload(){

				// Reloads the current scene by index, which runs every Awake again and so resets
				// score and mode.
				Application.LoadLevel (Application.loadedLevel);
		
		}


		/// <summary>
		/// Until the colliders are enabled here, the raycast in touchendedsecondary cannot hit
		/// these buttons, so early taps on the game-over screen do nothing.
		/// </summary>
		public void showgameoverbuttons(){

					playbutton.GetComponent<SpriteRenderer>().enabled = true;
					learderboardbutton.GetComponent<SpriteRenderer>().enabled = true;

					playbutton.GetComponent<BoxCollider2D>().enabled = true;
					learderboardbutton.GetComponent<BoxCollider2D>().enabled = true;

					playbutton.GetComponent<BoxCollider2D>().isTrigger = true;
					learderboardbutton.GetComponent<BoxCollider2D>().isTrigger = true;

					gameoverbuttonsactivated = true;

	}
}
