/*
 * Moves the object's local position in a straight line to a target over movingTime seconds of
 * play, pausing while the game is not playing. Finishing the move ends the game unless StopMoving
 * cancels it first.
 */
using UnityEngine;
using System.Collections;

public class SmoothMove : MonoBehaviour
{
	public float movingTime = 3.0f;

	public bool DestroyWhenFinish = false;
	private Vector3 startPosition;
	private Vector3 targetPosition;
	private bool startMove = false;

	private float timeCount = 0;
	private Transform cachedTransform;

	public void MoveToPosition(Vector3 targetPos, float moveTime = 3)
	{
		this.cachedTransform = transform;
		this.movingTime = moveTime;
		startPosition = this.cachedTransform.localPosition;
		targetPosition = targetPos;

		timeCount = 0;
		startMove = true;

		StartCoroutine (MoveObject ());
	}

	public void StopMoving()
	{
		startMove = false;

		StopAllCoroutines ();
	}

	IEnumerator MoveObject()
	{
		// timeCount runs from 0 to 1. With moveTime 3 at 60 fps, each frame adds about 0.0056, so
		// the move takes about 180 frames.
		while (startMove && timeCount < 1)
		{
			if (GameManager.instance.IsPlaying) {
				timeCount = timeCount + Time.deltaTime / movingTime;

				cachedTransform.localPosition = Vector3.Lerp(startPosition, targetPosition, timeCount);
			}

			yield return null;
		}

		// False here only after StopMoving, which skips destroy and GameOver.
		if (startMove) 
		{
			startMove = false;
			// Destroy takes effect at the end of the frame, so GameOver below still runs.
			if (DestroyWhenFinish)
				Destroy (this.gameObject);

			GameManager.instance.GameOver ();
		}
	}
}
