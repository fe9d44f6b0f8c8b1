using UnityEngine;

/// <summary>
/// A MonoBehaviour with one object in the scene; instance finds it, and finds it again after the scene
/// reloads, since a destroyed object compares equal to null.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour {
	static T _instance;

	public static T instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<T> ();
			return _instance;
		}
	}
}
