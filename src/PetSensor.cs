/*
 * Scores a stacking contact once and rewards an exact landing. Touching a PetCube scores a point
 * and schedules this collider's shutdown. Reaching a BottomSensor cancels that shutdown, plays the
 * perfect effect and sound, and disables both colliders.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;


public class PetSensor : MonoBehaviour
{
	public GameObject matchedEffect;
	/// <summary>
	/// Set by the first scoring contact so a later contact on the same sensor cannot score again.
	/// </summary>
	private bool isIdle = false;

	void NotMatch100Percent()
	{
		this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
	}

	void HideMatchedEffect()
	{
		matchedEffect.SetActive (false);
	}

	void ShowMatchedEffect()
	{
		matchedEffect.SetActive (true);
		Invoke ("HideMatchedEffect", 0.5f);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!isIdle && other.gameObject.tag == "PetCube") {
			isIdle = true;
			DataManager.instance.UpdateScore (1);
			other.gameObject.GetComponent<PetControl> ().PlayStackOverAnim ();
			// If a BottomSensor is reached within 0.5 s, the disable is cancelled and the perfect
			// branch below runs.
			Invoke ("NotMatch100Percent", 0.5f);
		} else if (other.gameObject.tag == "BottomSensor") {
			CancelInvoke ("NotMatch100Percent");

			if (!isIdle) {
				isIdle = true;
				DataManager.instance.UpdateScore (1);
				// On this path the PetControl sits on the sensor's parent object.
				other.gameObject.transform.parent.GetComponent<PetControl> ().PlayStackOverAnim ();
			}

			GameManager.instance.ShowTextEffect (PetCubeTextEffect.Perfect, 0.3f);
			ShowMatchedEffect ();

			this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			other.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			AudioManager.instance.PlayPerfectSound();
		}
	}
}
