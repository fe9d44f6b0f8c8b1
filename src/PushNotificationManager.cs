/*
 * Registers for iOS notifications when no token is saved. It then polls each FixedUpdate until the
 * device token arrives, saves it and sends it once through SaveiOSTokenMethod.
 */
using UnityEngine;
using UnityEngine.iOS;

public class PushNotificationManager : MonoBehaviour 
{
	private bool tokenSent = false;
	public static string NOTIFICATION_TOKEN_KEY = "NOTIFICATION_TOKEN_KEY";

	// Use this for initialization
	void  Start () {

		this.tokenSent = false;
		if (string.IsNullOrEmpty (PlayerPrefs.GetString (PushNotificationManager.NOTIFICATION_TOKEN_KEY)))
		{
			NotificationServices.RegisterForNotifications (NotificationType.Alert | NotificationType.Badge | NotificationType.Sound);
		}
		else {
			this.tokenSent = true;
		}
	}

    void FixedUpdate()
    {
		if (!tokenSent && NotificationServices.deviceToken != null) {
			// BitConverter writes bytes as dash-separated hex pairs, such as "0A-1B", and removing
			// the dashes stores "0A1B".
			PlayerPrefs.SetString (NOTIFICATION_TOKEN_KEY, System.BitConverter.ToString (NotificationServices.deviceToken).Replace ("-", ""));
			PlayerPrefs.Save ();
			StartCoroutine (new EAdService ().SaveiOSTokenMethod ());
			// Set after starting the send so the next FixedUpdate does not post again.
			tokenSent = true;
		}
    }
}
