/*
 * Gameplay ground spawner. Every 3 s after a 3 s delay, it adds a randomly chosen chunk prefab
 * after the last one. It only spawns once the first touch has set waitforthefirsttouch and while
 * the parent holds at most 5 children.
 */
using UnityEngine;

public class groundgeneration : MonoBehaviour {

	public GameObject[] groundchunks;
	public GameObject lastgameobject;

	public GameObject chunkmanagergameobject;
	private int randomchunkindex;
	private int chunkgenerationspeed;


	private bool createnewchunks;

	private GameObject lastchild;

	private int numberofgroundchunks;



	/// <summary>
	/// Reset to false in Awake. The starting tap sets it true, which also lets groundchunkmove
	/// scroll chunks.
	/// </summary>
	public static bool waitforthefirsttouch;

	// Use this for initialization
	void Awake () {

		waitforthefirsttouch = false;

		chunkgenerationspeed = 3;

		createnewchunks = true;


		InvokeRepeating ("createchunk", 3, chunkgenerationspeed);

		InvokeRepeating ("childcount", 1, 1);
	
	}


	void createchunk(){
	
		if (waitforthefirsttouch && createnewchunks) {

			randomchunkindex = Random.Range (0, groundchunks.Length);

			// Each prefab needs a child named "groundchunkchildend". The new chunk is placed that
			// child's x scale plus 5.684 to its right.
			lastchild = lastgameobject.transform.FindChild ("groundchunkchildend").gameObject;

			
			
			lastgameobject = Instantiate (groundchunks [randomchunkindex], new Vector3 (lastchild.transform.position.x + lastchild.transform.localScale.x +5.684f, -0.2848f, 0), Quaternion.identity) as GameObject;
			
		
			
			lastgameobject.transform.parent = chunkmanagergameobject.transform;

		}
		
	}

	void childcount(){
		
		numberofgroundchunks = chunkmanagergameobject.transform.childCount;

		if (numberofgroundchunks > 5) {
			
			createnewchunks = false;
			
		} else {
			
			createnewchunks = true;
		}
		
	}

}
