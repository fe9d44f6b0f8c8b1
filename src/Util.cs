/*
 * Tells whether the device counts as online: any reachability but NotReachable.
 */
using UnityEngine;

public static class Util
{
	public static bool ConnectedToInternet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
