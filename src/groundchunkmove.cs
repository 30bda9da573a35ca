/*
 * Scrolls a chunk left at speed units per second and destroys it once x passes -40.47906. In the
 * main menu it always moves. In gameplay it moves only after the first touch and while the mode is
 * playing.
 */
using UnityEngine;

public class groundchunkmove : MonoBehaviour {

	public float speed;
	
	// Update is called once per frame
	void Update () {


		if (Application.loadedLevelName == "MainMenu") {
			
			transform.Translate(Vector3.left * Time.deltaTime*speed);
				
						if (transform.position.x < -40.47906f) {
								
								Destroy(gameObject);

								
						}
				}else if(Application.loadedLevelName == "GamePlay"){

						if(groundgeneration.waitforthefirsttouch){
				
								if(initializeeverything.gamemode == initializeeverything.GameMode.playing){
									
										transform.Translate(Vector3.left * Time.deltaTime*speed);
										
										if (transform.position.x < -40.47906f) {
											
											Destroy(gameObject);
											
											
										}
								}
						
						}
				}	
	
	}
}
