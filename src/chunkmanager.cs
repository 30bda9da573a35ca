/*
 * Spawns ground chunks end to end under a parent object every 4 s after a 3 s delay. A check once
 * per second pauses spawning while the parent holds more than 5 children.
 */
using UnityEngine;

public class chunkmanager : MonoBehaviour {

	public GameObject chunkmanagergameobject;

	public GameObject lastgameobject;

	public GameObject groundchunk;

	private bool createnewchunks;

	private int numberofgroundchunks;

	private GameObject lastchild;

	private float chunkgenerationspeed;



	void Awake(){

		chunkgenerationspeed = 4f;

		createnewchunks = true;


		InvokeRepeating("createchunk",3,chunkgenerationspeed);

		InvokeRepeating ("childcount", 1, 1);

	}




	void createchunk(){
	
		if(createnewchunks){

			// Each new chunk goes right of the last chunk's child at index 3, offset by that
			// child's x scale plus 0.1, at a fixed y of -0.278.
			lastchild = lastgameobject.transform.GetChild(3).gameObject;
		
			lastgameobject = Instantiate(groundchunk,new Vector3(lastchild.transform.position.x + lastchild.transform.localScale.x+ 0.1f,-0.278f,0),Quaternion.identity) as GameObject;
			
			lastgameobject.transform.parent = chunkmanagergameobject.transform;

		}

	}


	void childcount(){
	
			numberofgroundchunks = chunkmanagergameobject.transform.childCount;

			if(numberofgroundchunks > 5){

					createnewchunks = false;

				}else{

					createnewchunks = true;
				}

		}
}
