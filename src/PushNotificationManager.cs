using UnityEngine;

public class PushNotificationManager : MonoBehaviour 
{
	private bool tokenSent = false;
	public static string NOTIFICATION_TOKEN_KEY = "NOTIFICATION_TOKEN_KEY";

	// Use this for initialization
	void  Start () {

		this.tokenSent = false;
		if (string.IsNullOrEmpty (PlayerPrefs.GetString (PushNotificationManager.NOTIFICATION_TOKEN_KEY)))
		{
		}
		else {
			this.tokenSent = true;
		}
	}

    void FixedUpdate()
    {
    }
}
