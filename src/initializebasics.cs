/*
 * Picks one of the first two sprites in mainbackgrounds at random (Random.Range excludes 2) and
 * puts it on mainbackground.
 */
using UnityEngine;

public class initializebasics : MonoBehaviour {

	public Sprite[] mainbackgrounds;

	public GameObject mainbackground;

	private int randombackground;
	// Use this for initialization
	void Start () {
		randombackground = Random.Range (0, 2);
		
		
		
		mainbackground.GetComponent<SpriteRenderer> ().sprite = mainbackgrounds [randombackground];

	}
	


}
