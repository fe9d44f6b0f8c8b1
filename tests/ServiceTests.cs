using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using WebService;
using Xunit;

public class ServiceTests
{
	// The web service's protocol: the fields, serialized and encrypted with the service's key.
	static string Decrypt(string text)
	{
		PasswordDeriveBytes secret = new PasswordDeriveBytes(ServiceConfig.sKey, Encoding.ASCII.GetBytes(ServiceConfig.sKey.Length.ToString()));
		using (Aes aes = Aes.Create())
		{
			byte[] cipher = Convert.FromBase64String(text);
			return Encoding.Unicode.GetString(aes.CreateDecryptor(secret.GetBytes(16), secret.GetBytes(16)).TransformFinalBlock(cipher, 0, cipher.Length));
		}
	}

	static string[] Calls(string method)
	{
		// The service's listener thread adds to this list under the same lock.
		lock (AdsService.calls)
			return AdsService.calls.Where(c => c.Key == method).Select(c => Decrypt(c.Value)).ToArray();
	}

	static void Launch(bool asNewInstall)
	{
		if (asNewInstall)
			Play.Start();
		else
			Game.Start();
		// The list is shared by every test in the process, so it is emptied here and the checks
		// see only calls made from this point on.
		lock (AdsService.calls)
			AdsService.calls.Clear();
		Play.Do("wait 0.1");
	}

	[Fact]
	public void TheFirstStartAsksForAnIdOnceAndEachActionIsPostedWithIt()
	{
		Launch(true);
		string id = PlayerPrefs.GetString(KPIManager.KPI_REQUEST_ID_KEY);
		Assert.NotEmpty(id);
		Assert.Single(Calls("RequestIdMethod"));
		Play.Do("click btnMoreGame");
		string[] actions = Calls("ActionMethod");
		Assert.Equal(2, actions.Length);
		Assert.Contains("action=Launched", actions[0]);
		Assert.Contains("action=ClickMoreGame", actions[1]);
		Assert.All(actions, a => Assert.Contains("id=" + id, a));
		// A second launch keeps the stored id: there is no new id request and one Launched action.
		Launch(false);
		Assert.Empty(Calls("RequestIdMethod"));
		Assert.Contains("action=Launched", Assert.Single(Calls("ActionMethod")));
		// While offline, no action reaches the service, even after seven seconds.
		Play.Do("net off", "click btnMoreGame", "tap", "wait 7");
		Assert.Single(Calls("ActionMethod"));
	}

	[Fact]
	public void AdUnitsAreFetchedAndStoredOnceADay()
	{
		Launch(true);
		object answer = null;
		// The callback gets an AdResponse, and the two ad unit keys from ads.json are stored.
		new EAdController().CallRefreshAdsInfo(Play.game, o => answer = o);
		Play.Do("wait 0.1");
		Assert.IsType<AdResponse>(answer);
		Assert.Equal("ca-app-pub-0000000000000000/1111111111", EAdController.GetAdmodVideoKey());
		Assert.Equal("ca-app-pub-0000000000000000/2222222222", EAdController.GetAdmodRewardKey());
		// A second call on the same day answers "no need" at once, without a request.
		new EAdController().CallRefreshAdsInfo(Play.game, o => answer = o);
		Assert.Equal("no need", answer);
		Assert.Single(Calls("GetAdInfoMethod"));
		PlayerPrefs.DeleteAll();
		// With prefs cleared and nothing listening on port 1, the request fails and the callback
		// gets "error".
		ServiceConfig.SERVER_ADS_URL = "http://127.0.0.1:1/ads/Services.asmx";
		new EAdController().CallRefreshAdsInfo(Play.game, o => answer = o);
		Play.Do("wait 0.1");
		Assert.Equal("error", answer);
	}

	[Fact]
	public void ThePushTokenIsStoredAndSentOnce()
	{
		Launch(true);
		string token = PlayerPrefs.GetString(PushNotificationManager.NOTIFICATION_TOKEN_KEY);
		// The 32-byte device token is stored as 64 uppercase hex digits.
		Assert.Matches("^[0-9A-F]{64}$", token);
		Assert.Contains("notification_token=" + token, Assert.Single(Calls("SaveTokenMethod")));
		Play.Do("wait 1");
		Assert.Single(Calls("SaveTokenMethod"));
		Launch(false);
		Assert.Empty(Calls("SaveTokenMethod"));
	}

	[Fact]
	public void SerializeGivesTheSameTextForTheSameFieldsEachLengthPrefixed()
	{
		Dictionary<string, string> fields = new Dictionary<string, string> { { "key", "abc" }, { "action", "ReplayGame" } };
		string text = TortazoEncrypt.Serialize(fields);
		Assert.Equal(text, TortazoEncrypt.Serialize(new Dictionary<string, string>(fields)));
		Assert.NotEqual(text, TortazoEncrypt.Serialize(new Dictionary<string, string> { { "key", "abd" }, { "action", "ReplayGame" } }));
		// Each field is written as the number of digits in its length, then the length, then the
		// field. "key=abc" has 7 characters, so it is prefixed 17. "action=ReplayGame" has 17, so
		// it is prefixed 217.
		Assert.Equal("beggin17key=abc217action=ReplayGame", Decrypt(text));
	}
}
