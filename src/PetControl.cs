/*
 * Controls one pet: its Spine animations, its physical drop, an optional bigger size and what its
 * first landing means. Start scales the pet by the game's scaleFactor and plays idle for base pets
 * (showIdle) or the flying loop for dealt pets. A base pet (neverDestroy) handles only its first
 * collision: it plays the landing animation if it hit a Finish-tagged object and straightens up
 * after 0.5 s. Any other pet that touches a Finish-tagged object calls GameOver.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class PetControl : MonoBehaviour {
	public PetType petType;

	SkeletonAnimation spineAnim;
	public bool showIdle;
	public bool neverDestroy;
	bool hitGround;
	float bigFactor = 1f;

	void Awake(){
		spineAnim = GetComponent<SkeletonAnimation> ();
	}

	// Use this for initialization
	void Start () {
		if (GameManager.instance.scaleFactor > 0f) {
			// Before GameManager's Start runs, scaleFactor is 0, and multiplying by it would
			// shrink the pet to nothing.
			transform.localScale *= GameManager.instance.scaleFactor;
		}
		if (showIdle) {
			PlayIdleAnim ();
		} else {
			PlayFlyingAnim ();
		}
	}

	public void PlayNhayDuAnim(){
		StartCoroutine (PetFallingDown());
	}

	IEnumerator PetFallingDown(){
		yield return new WaitForSeconds (0.5f);
		spineAnim.Reset ();
		spineAnim.state.SetAnimation (0, "NHAYDU", true);	
		yield return new WaitForSeconds (0.2f);
		JustifyPet ();
	}

	public void PlayFallingAnim(){
		spineAnim.Reset ();
		spineAnim.state.SetAnimation (0, "FALL", true);
	}

	public void PlayCryAnim(){
		spineAnim.Reset ();
		spineAnim.state.SetAnimation (0, "CRY", true);
	}

	public void PlayUnBalanceAnim(){
		spineAnim.Reset ();
		spineAnim.state.SetAnimation (0, "UNBALANCE", true);
	}

	public void PlayDisappearAnim(){
		spineAnim.timeScale = 2;
		spineAnim.state.SetAnimation (0, "DISAPPEAR", false);	
		// The pet is destroyed 0.3 s after the animation starts at double speed, the same delay
		// GameManager waits before building a new base pet.
		Destroy (this.gameObject, 0.3f);
	}

	public void PlayFlyingAnim(){
		spineAnim.state.SetAnimation (0, "CHONGCHONG", true);
	}

	public void PlayIdleAnim(){
		spineAnim.Reset ();
		spineAnim.state.SetAnimation (0, "WAITING", true);
	}

	public void PlayStackOverAnim(){
		spineAnim.Reset ();
		spineAnim.state.SetAnimation (0, "PUT_IN", false);
		spineAnim.state.AddAnimation(0, "WAITING", true, .5f);
		AudioManager.instance.PlayPetStackSound();
	}

	public void PlayHitGroundAnim(){
		spineAnim.Reset ();
		spineAnim.state.SetAnimation (0, "FISRT_SMOKE", false);
		spineAnim.state.AddAnimation(0, "WAITING", true, .5f);
		AudioManager.instance.PlayPetStackSound();
	}

	public void Drop(float extraForce = -900){
		// Removing SmoothMove stops the sideways motion, so gravity and the impulse below take
		// over.
		Destroy (GetComponent<SmoothMove> ());
		if (extraForce != 0 && bigFactor > 1f) {
			// Example: a -1300 drop for a pet with bigFactor 1.4 becomes -2000; a zero force stays
			// zero.
			extraForce -= (bigFactor * 500);
		}
		Rigidbody2D _rigidBody2d = GetComponent<Rigidbody2D> ();
		_rigidBody2d.gravityScale = 2;
		_rigidBody2d.AddForce (new Vector2 (0, extraForce), ForceMode2D.Impulse);
		PlayFallingAnim ();
	}

	void JustifyPet(){
		// eulerAngles.z lies in [0, 360), so any tilt at all is reset to upright.
		if (transform.eulerAngles.z > 0f) {
			transform.eulerAngles = Vector3.zero;
		}
	}

	public void SetupBigSize(int sizeLevel){
		if (sizeLevel > 4)
			sizeLevel = 4;
		// The integer range excludes sizeLevel: level 1 always gives 1.2, level 4 gives 1.2 to
		// 1.5, and level 0 yields 0 and so also gives 1.2.
		int rand = Random.Range(0,sizeLevel);
		switch(rand){
		case 0:
			bigFactor = 1.2f;
			break;
		case 1:
			bigFactor = 1.3f;
			break;
		case 2:
			bigFactor = 1.4f;
			break;
		case 3:
			bigFactor = 1.5f;
			break;
		}
		Debug.LogError (this.gameObject.name + " SetupBigSize " + bigFactor);
		// Runs right after Instantiate, before Start; both steps multiply the scale, so the final
		// size is the product of the two factors either way.
		transform.localScale *= bigFactor;
		// Mass grows with the square of the factor; for example, 1.4 makes the pet 1.96 times as
		// heavy.
		GetComponent<Rigidbody2D> ().mass *= (bigFactor * bigFactor);
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (hitGround)
			return;
		if(neverDestroy){
			if(coll.gameObject.tag == "Finish"){
				PlayHitGroundAnim ();
			}
			// Set whatever the pet hit, so every later collision of a base pet is ignored.
			hitGround = true;
			Invoke ("JustifyPet", 0.5f);
			return;
		}
		if(coll.gameObject.tag == "Finish") {
			Debug.LogError("Gameover roi pa!!!!");
			GameManager.instance.GameOver();
		}
	}
}
