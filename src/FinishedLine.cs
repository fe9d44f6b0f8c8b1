/*
 * Sets GameManager's meetFinishedLine the first time an object tagged PetCube enters this trigger,
 * then deactivates the line.
 */
using UnityEngine;

public class FinishedLine : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        //not meet finished line before
        if (!GameManager.instance.meetFinishedLine && other.gameObject.tag == "PetCube")
        {
            Debug.LogError("Meet finish line with object " + other.gameObject.name);
            GameManager.instance.meetFinishedLine = true;
            gameObject.SetActive(false);
        }
    }
}
