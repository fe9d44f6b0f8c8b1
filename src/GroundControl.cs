/*
 * Ends the game when a PetCube-tagged collider enters this trigger.
 */
using UnityEngine;

public class GroundControl : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "PetCube") {
			Debug.LogError ("Gameover wall roi pa!!!!");
			GameManager.instance.GameOver ();
		}
	}
}
