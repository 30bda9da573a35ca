/*
 * Drives the player bird. It picks one of three colour sprite sets at random and cycles wing
 * frames on a repeating timer. Any collision ends the round, and each entry into a new object
 * named "gap" counts a point. Static members expose the single bird object and its flapping state
 * so other scripts can start, stop or strip its animation. Collisions save the high score to
 * PlayerPrefs and push digits to the score display object.
 */
using UnityEngine;

public class birdanimator : MonoBehaviour {

	public Sprite[] bluecolorbird;

	public Sprite[] yellowcolorbird;
	
	public Sprite[] redcolorbird;

	public GameObject scoremanagementobject;

	/// <summary>
	/// randombirdcolor is 0, 1 or 2 and selects the blue, red or yellow array everywhere below.
	/// </summary>
	private int randombirdcolor,flappyspriteindex;

	/// <summary>
	/// Assigned in Awake, so the static helpers below only work after Awake and point at the most
	/// recently awakened bird.
	/// </summary>
	public static GameObject flappybirdobject;

	public static bool isbirdflappingwings;

	private GameObject previouscollidedobject;

	public GameObject transfromupscore;

	/// <summary>
	/// 0 until the first gap is scored, then 1 for the rest of the scene.
	/// </summary>
	private int firstcollision;

	public GameObject soundmanager;

	public static AudioClip[] soundsfx;

	// Use this for initialization
	
	void Awake(){

		scoremanagment.highscore = PlayerPrefs.GetInt("highscore", 0);
		firstcollision = 0;

		// Random.Range with int bounds excludes the upper bound, so this gives 0, 1 or 2.
		randombirdcolor = Random.Range (0, 3);

		flappyspriteindex = 0;

		flappybirdobject = gameObject;

		if (randombirdcolor == 0) {

			GetComponent<SpriteRenderer> ().sprite = bluecolorbird [0];

		} else if (randombirdcolor == 1) {

			GetComponent<SpriteRenderer> ().sprite = redcolorbird [0];

		} else if (randombirdcolor == 2) {
			
			GetComponent<SpriteRenderer> ().sprite = yellowcolorbird [0];

		} 


		// The first flap comes after 0.1 s, then one every 0.2 s. starttheinvoke later restarts it
		// at a faster rate.
		InvokeRepeating ("flapwings", 0.1f, 0.2f);

	}
	

	public void flapwings(){

		isbirdflappingwings = true;

		// The frame shown is index+1. From index 0 it shows frame 1 and index becomes 1. The next
		// call shows frame 2 and index reaches 2, which resets it to 0. So frames 1 and 2
		// alternate, and frame 0 is only the pose set in Awake.
		if (randombirdcolor == 0) {
			
			GetComponent<SpriteRenderer> ().sprite = bluecolorbird [flappyspriteindex + 1];
			flappyspriteindex ++;

		} else if (randombirdcolor == 1) {
			
			GetComponent<SpriteRenderer> ().sprite = redcolorbird [flappyspriteindex + 1];
			flappyspriteindex ++;

		} else if (randombirdcolor == 2) {
			
			
			GetComponent<SpriteRenderer> ().sprite = yellowcolorbird [flappyspriteindex + 1];
			flappyspriteindex ++;
		} 

		
		if (flappyspriteindex == 2) {
			
			flappyspriteindex = 0;
		}

	}


	public static void removegamestartanimationclip(){

		Destroy (flappybirdobject.GetComponent<Animator> ());
	}

	public static void canceltheinvoke(){
	
		// CancelInvoke with no argument stops every repeating call on the bird's birdanimator,
		// which includes the flap timer.
		flappybirdobject.GetComponent<birdanimator> ().CancelInvoke ();
	}

	public static void starttheinvoke(){

		flappybirdobject.GetComponent<birdanimator> ().InvokeRepeating ("flapwings", 0.07f, 0.13f);
	}

	void OnCollisionEnter2D(Collision2D other){


		initializeeverything.gamemode = initializeeverything.GameMode.gameover;

		// Only the two ground collider names freeze the bird. Hitting anything else still ends the
		// game but leaves physics running.
		if(other.collider.gameObject.name == "groundchunkchild" ||  other.collider.gameObject.name == "groundchunkchildend") {
		
			flappybirdobject.rigidbody2D.isKinematic = true;
			flappybirdobject.rigidbody2D.gravityScale = 0;
		}

		// The test is strictly greater, so tying the stored high score neither writes PlayerPrefs
		// nor changes highscore.
		if (scoremanagment.score > scoremanagment.highscore) {
			
			
			PlayerPrefs.SetInt ("highscore", scoremanagment.score);
			scoremanagment.highscore = scoremanagment.score;

		}

		scoremanagementobject.GetComponent<scoremanagment> ().setscoreonsprites ();

	}


	void OnTriggerEnter2D(Collider2D other){

		if (other.gameObject.name == "gap") {
				
			if (initializeeverything.gamemode == initializeeverything.GameMode.playing){	
						// score is still 0 on the first scored gap, so the object named "one" is
						// removed then.
						if (scoremanagment.score == 0) {
							
							Destroy (GameObject.Find ("one"));
						}
	
						// The first gap always scores. Later gaps score only when they differ from
						// previouscollidedobject, so re-entering the same trigger adds nothing.
						if(firstcollision == 0){
						
								firstcollision = 1;
								
								scoremanagment.score ++;

								previouscollidedobject = other.gameObject;
						
	
						}else if(firstcollision >= 1 && other.gameObject != previouscollidedobject){
	
								scoremanagment.score ++;

								previouscollidedobject = other.gameObject;

						}

				


							// The sound plays on every gap entry during play, even when no point
							// was added.
							soundmanager.audio.Play();
					}
		}
	}

}
