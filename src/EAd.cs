/*
 * Plain data holders. AdResponse and Ad are serializable so JsonUtility can fill them from the
 * ad-service reply, matching the JSON keys to these field names.
 */
using UnityEngine;

public class EAd
{
	public EAd()
	{
	}

	public int ErrorCode
	{
		get;
		set;
	}

	public string Message
	{
		get;
		set;
	}

	public object Object
	{
		get;
		set;
	}
}

[System.Serializable]
public class AdResponse
{
	public int ErrorCode;
	public string Message;
	/// <summary>
	/// One entry per ad unit; EAdController picks entries by provider and type.
	/// </summary>
	public System.Collections.Generic.List<Ad> Ads;
}

[System.Serializable]
public class Ad
{
	public string platform;
	public string type;
	public string provider;
	public string key;
}


[System.Serializable]
public class MyClass {
	public int level;
	public float timeElapsed;
	public string playerName;
}
