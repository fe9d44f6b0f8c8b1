/*
 * Coroutines that call the web services. Each one builds a string dictionary, turns it into one
 * encrypted value with TortazoEncrypt.Serialize, posts that as the form field "param" and yields
 * until the WWW request finishes. Ad info is parsed with JsonUtility and handed to a callback, and
 * the KPI id is parsed with JSONObject and stored in PlayerPrefs. The token and action posts only
 * log the reply. The three GameConfig-based calls do nothing when WEBSERVICE_URL is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public class EAdService
{
	/// <summary>
	/// Must be run with StartCoroutine. On success the callback gets the AdResponse whatever its
	/// ErrorCode. On a network or HTTP error it gets the string "error", so callers must test for
	/// both.
	/// </summary>
	public IEnumerator GetAdsInfo(Action<object> callBack = null)
	{
		string url = ServiceConfig.SERVER_ADS_URL + "/GetAdInfoMethod";
		Dictionary<string, string> dicCompact = new Dictionary<string, string>();
		dicCompact.Add ("key", ServiceConfig.ACCESS_DATA_KEY);
		dicCompact.Add ("name", Application.productName);
		dicCompact.Add ("type", "all");
		dicCompact.Add ("platform", "ad");
		string param = TortazoEncrypt.Serialize (dicCompact);

		WWWForm form = new WWWForm ();
		form.AddField ("param", param);

		WWW www = new WWW (url, form);

		yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("====> GetAdsInfo response: " + www.text);
            // JsonUtility maps keys by field name, so the reply must use ErrorCode, Message and
            // Ads exactly.
            AdResponse rs = JsonUtility.FromJson<AdResponse>(www.text);
            if (rs.ErrorCode != 0)
            {
                if (callBack != null)
                {
                    callBack(rs);
                }
            }
            else
            {
                if (callBack != null)
                {
                    callBack(rs);
                }
            }
        }
        else
        {
            if (callBack != null)
            {
                callBack("error");
            }
        }

    }

    //notification token
    public IEnumerator SaveiOSTokenMethod()
    {
        // When offline or without a URL, the method ends at once without a request or a log.
        if (GameConfig.WEBSERVICE_URL != string.Empty && Util.ConnectedToInternet())
        {
            string url = GameConfig.WEBSERVICE_URL + "/SaveTokenMethod";
			// If no device token has been saved, a fixed default token is sent instead.
			string notifToken = PlayerPrefs.GetString (PushNotificationManager.NOTIFICATION_TOKEN_KEY, "example.petcube.iospushtoken");
            Dictionary<string, string> dicCompact = new Dictionary<string, string>();
            dicCompact.Add("key", "YOUR_ACCESS_KEY");
			dicCompact.Add("id", KPIManager.instance.kpiID);
			dicCompact.Add("notification_token", notifToken);
			dicCompact.Add("token", string.Empty);

			string param = TortazoEncrypt.Serialize(dicCompact);

			WWWForm form = new WWWForm();
			form.AddField("param", param);

			WWW www = new WWW(url, form);
			Debug.LogError("SaveiOSTokenMethod request = " + www.url + " ===> param: " + param);
			yield return www;
			
			if (string.IsNullOrEmpty(www.error)) 
			{
				Debug.LogError("SaveiOSTokenMethod response = " + www.text);
			}
			else
			{
				Debug.LogError("SaveiOSTokenMethod response = " + www.error);
			}
		}
	}

    /// <summary>
    /// successBlock runs only after an Id with ErrorCode 0 has been saved. A nonzero code or a
    /// network error ends the method without calling it.
    /// </summary>
    public IEnumerator RequestKPIIdMethod(Action successBlock = null)
    {
        if (GameConfig.WEBSERVICE_URL != string.Empty)
        {
            string url = GameConfig.WEBSERVICE_URL + "/RequestIdMethod";
            Dictionary<string, string> dicCompact = new Dictionary<string, string>();
            dicCompact.Add("key", "YOUR_ACCESS_KEY");
            dicCompact.Add("token", string.Empty);
            string param = TortazoEncrypt.Serialize(dicCompact);

            WWWForm form = new WWWForm();
            form.AddField("param", param);

            WWW www = new WWW(url, form);
            Debug.LogError("RequestKPIIdMethod request: " + www.url + " ==> param: " + param);
            yield return www;
			Debug.LogError("RequestKPIIdMethod response: " + www.text);
			if (string.IsNullOrEmpty(www.error))
            {
                JSONObject json = new JSONObject(www.text);
                Dictionary<string, string> rep = json.ToDictionary();
                // A reply without ErrorCode, or without Id on success, throws KeyNotFoundException
                // from the dictionary indexer, and non-numeric ErrorCode text makes int.Parse
                // throw.
                int ErrorCode = int.Parse(rep["ErrorCode"].ToString());
                if (ErrorCode == 0)
                {
                    string Id = rep["Id"].ToString();

                    // The saved id is what KPIManager later sends as kpiID in the token and action
                    // posts.
                    PlayerPrefs.SetString(KPIManager.KPI_REQUEST_ID_KEY, Id);
                    PlayerPrefs.Save();

                    if (successBlock != null)
                    {
                        successBlock();
                    }
                }
            }
            else
            {
                Debug.LogError("request KPI response = " + www.error);
            }
        }
    }

    /// <summary>
    /// The reply is only logged; the caller gets no result or error signal.
    /// </summary>
    public IEnumerator ActionMethod(string kpi_id, string action, string device)
    {
        if (GameConfig.WEBSERVICE_URL != string.Empty)
        {
            string url = GameConfig.WEBSERVICE_URL + "/ActionMethod";
            Dictionary<string, string> dicCompact = new Dictionary<string, string>();
            dicCompact.Add("key", "YOUR_ACCESS_KEY");
            dicCompact.Add("id", kpi_id);
            dicCompact.Add("action", action);
            dicCompact.Add("device", device);
            dicCompact.Add("token", string.Empty);

            string param = TortazoEncrypt.Serialize(dicCompact);

            WWWForm form = new WWWForm();
            form.AddField("param", param);

            WWW www = new WWW(url, form);
            Debug.LogError("ActionMethod: " + action + " --> request: " + www.url + ";--> param: " + param);
            yield return www;
			Debug.LogError("ActionMethod response: " + www.text);
        }
    }
}
