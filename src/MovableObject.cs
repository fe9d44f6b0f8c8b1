/*
 * Slides an object between the local position it has at Start and targetPosition with iTween,
 * remembering which side it was last sent to.
 */
using UnityEngine;

public class MovableObject : MonoBehaviour {
	public float movingTime = 0.3f;
	public Vector3 targetPosition;
	public bool bouncing;

	Vector3 originalPosition;
	bool isShowing;

	// Use this for initialization
	void Start () {
		// HideObject and HideObjectWithoutEffect return here, so ShowObject must not run before
		// Start has captured this position, or the position stays at zero.
		originalPosition = this.transform.localPosition;
		Debug.LogError(this.gameObject.name + " pos: x = " + originalPosition.x + " pos: y = " + originalPosition.y + " pos: z = " + originalPosition.z );
	}

	public void ShowObject(){
		isShowing = true;
		if (bouncing) {
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", targetPosition, "islocal", true, "time", movingTime, "easetype", iTween.EaseType.easeOutBounce));
		} else {
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", targetPosition, "islocal", true, "time", movingTime));
		}
	}

	public void HideObject(){
		isShowing = false;
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", originalPosition, "islocal", true, "time", movingTime));
	}

	public void HideObjectWithoutEffect(){
		isShowing = false;
		this.transform.localPosition = originalPosition;
	}

	/// <summary>
	/// Reports the last request at once, not whether the tween has finished.
	/// </summary>
	public bool ObjectShowed{
		get { return isShowing; }
	}
}
