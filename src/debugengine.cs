/*
 * When isdebugengineenabled is set, the bird is placed straight under physics, Space makes it
 * jump, and its vertical speed is shown as GUI text. The jump and fall tilts mirror the touch
 * handling in inputsystem. The coroutines call birdanimator's static helpers, so a birdanimator
 * must have awakened first.
 */
using UnityEngine;
using System.Collections;

public class debugengine : MonoBehaviour {

	public GameObject flappybird;

	public bool isdebugengineenabled;

	public GameObject debugguitext;

	private Quaternion newRot;

	private int rotationstep;

	/// <summary>
	/// Set true in Start and never changed here, so the fall tilt is restarted on every falling
	/// frame.
	/// </summary>
	private bool isdownanimationover;
	void Start () {

		isdownanimationover  =true;

	
		if (isdebugengineenabled) {
			
						// Removing the Animator and enabling physics with gravity 1.15 matches
						// what the first touch does in normal play.
						Destroy (flappybird.GetComponent<Animator> ());
						flappybird.rigidbody2D.gravityScale = 1.15f;
						flappybird.rigidbody2D.isKinematic = false;

						debugguitext.guiText.enabled = true;
				}

	}
	
	// Update is called once per frame
	void Update () {

		if (isdebugengineenabled) {
			
						debugguitext.guiText.text = flappybird.rigidbody2D.velocity.y.ToString ();
			
						if (isdebugengineenabled) {
			
								if (Input.GetKeyUp (KeyCode.Space)) {
				
										rotationstep = 0;
				
										// Each Space release sets the upward speed to 5,
										// discarding whatever fall speed the bird had.
										flappybird.rigidbody2D.velocity = new Vector3 (0, 5);
				
										StopCoroutine ("rotatebirddown");
				
										StartCoroutine ("rotatebirdup");
				
				
								}
				
								// Any downward speed stops the rise tilt, so a jump tilts up only
								// while the bird is still climbing.
								if (flappybird.rigidbody2D.velocity.y < 0) {
				
										StopCoroutine ("rotatebirdup");
				
										if (isdownanimationover) {
					
												StartCoroutine ("rotatebirddown");
					
										}
				
								}
						}
				}

	}

	IEnumerator rotatebirdup(){


		if (!birdanimator.isbirdflappingwings) {
			
			birdanimator.starttheinvoke();
			
			
		}

		// rotationstep is shared with rotatebirddown, which zeroes it, so each tilt runs 30 steps of
		// 10% toward the target.
		while(rotationstep != 30){
			
			flappybird.transform.rotation = Quaternion.Slerp(flappybird.transform.rotation,Quaternion.Euler(new Vector3(0,0,30)),0.1f);
			
			rotationstep = rotationstep +1;
			
			yield return new WaitForSeconds(0.01f);
		}
		
	}
	
	IEnumerator rotatebirddown(){

		birdanimator.canceltheinvoke ();
		
		if (birdanimator.isbirdflappingwings) {
			
			birdanimator.isbirdflappingwings = false;
			
			
			
		}
		
		// Zeroing here lets a later jump, which also zeroes it, run a full 30-step rise. The reset
		// after the loop does the same once the fall tilt ends.
		rotationstep=0;
		
		while(rotationstep != 30){
			
			flappybird.transform.rotation = Quaternion.Slerp(flappybird.transform.rotation,Quaternion.Euler(new Vector3(0,0,-30)),0.1f);
			
			rotationstep = rotationstep +1;
			
			yield return new WaitForSeconds(0.01f);
		}
		
		rotationstep=0;
		
	}
}
