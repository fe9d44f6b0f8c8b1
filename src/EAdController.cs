/*
 * Refreshes ad unit keys from the ad service at most once per calendar day by storing the fetch
 * date in PlayerPrefs. It runs EAdService.GetAdsInfo on the caller's MonoBehaviour and saves the
 * Google reward and interstitial keys, which the static getters then read back.
 */
using UnityEngine;
using System;

public class EAdController
{
	public static string GOOGLE_VIDEO_KEY = "GOOGLE_VIDEO_KEY";
	public static string GOOGLE_REWARD_KEY = "GOOGLE_REWARD_KEY";

	public void CallRefreshAdsInfo(MonoBehaviour mono, Action<object> callBack = null)
	{
		string expirdDate = PlayerPrefs.GetString ("ADS_EXPIRED_KEY", string.Empty);
		string currentDate = System.DateTime.Now.ToShortDateString();
		// Fetches when no date is stored or today's date is later than the stored one, so a second
		// call on the same day takes the else branch.
		if (string.IsNullOrEmpty (expirdDate) || System.DateTime.Compare (System.DateTime.Parse (currentDate), System.DateTime.Parse (expirdDate)) > 0) {
			
			PlayerPrefs.SetString ("ADS_EXPIRED_KEY", System.DateTime.Now.ToShortDateString());
			PlayerPrefs.Save ();

			EAdService adservice = new EAdService ();
			mono.StartCoroutine (adservice.GetAdsInfo ((object o) => {
				AdResponse rs = o as AdResponse;
				// The "error" check comes first because rs is null in that case, and the
				// short-circuit keeps rs.ErrorCode from being read.
				if (o.ToString ().Equals ("error") || rs.ErrorCode != 0) {
					Debug.Log ("Error");
					// Cleared, so the next call asks again rather than waiting for tomorrow.
					PlayerPrefs.SetString ("ADS_EXPIRED_KEY", string.Empty);
				}
				else{

					foreach (Ad item in rs.Ads) {
						// Provider and type match case-insensitively; "reward" fills the reward
						// key, "inter" the video key, and other entries are ignored.
						if (item.provider.ToLower ().Equals ("admod") || item.provider.ToLower ().Equals ("google")) {
							if (item.type.ToLower ().Equals ("reward")) {
								PlayerPrefs.SetString (GOOGLE_REWARD_KEY, item.key);

							}
							else if (item.type.ToLower ().Equals ("inter")) {
								PlayerPrefs.SetString (GOOGLE_VIDEO_KEY, item.key);
							}
						}
						PlayerPrefs.Save ();
					}

				}
				// The callback gets the AdResponse or the string "error"; it gets "no need" when
				// the fetch is skipped.
				if (callBack != null) {
					callBack (o);
				}

			}));
		}
		else {
			if (callBack != null) {
				callBack ("no need");
			}
		}

	}

	public void InitAds()
	{
	}

	public void ShowAd()
	{
	}

	public static string GetAdmodVideoKey()
	{
		return PlayerPrefs.GetString (GOOGLE_VIDEO_KEY);
	}

	public static string GetAdmodRewardKey()
	{
		return PlayerPrefs.GetString (GOOGLE_REWARD_KEY);
	}
}
