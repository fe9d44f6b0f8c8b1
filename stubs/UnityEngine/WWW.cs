// Stand-in for Unity's WWW, WWWForm and JsonUtility: the form is posted for real (HttpClient) when the
// WWW is made, so a coroutine that yields it resumes next frame with text or error; offline it fails.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
		public readonly string url;
		public readonly string text = "";
		public readonly string error;

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				error = "no internet connection";
				return;
			}
			try
			{
				HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}
}
