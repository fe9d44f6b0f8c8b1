/*
 * Sends analytics actions through EAdService under an id stored in PlayerPrefs; Start requests an
 * id only when none is stored, and a launch action is logged when that request completes.
 */
using UnityEngine;

public class KPIManager : SingletonMono<KPIManager> {

	// Use this for initialization
	void Start () {
		if (kpiID.Length == 0) {
			RequestKPIId ();
		}
	}

	public static string KPI_REQUEST_ID_KEY = "KPI_REQUEST_ID_KEY";
	/// <summary>
	/// Each read goes to PlayerPrefs; while the id is empty, or the device is offline,
	/// CallLogAction drops its actions.
	/// </summary>
	public string kpiID {
		get { return PlayerPrefs.GetString (KPI_REQUEST_ID_KEY, string.Empty); }
		set { PlayerPrefs.SetString (KPI_REQUEST_ID_KEY, value); PlayerPrefs.Save(); }
	}

	public void RequestKPIId(){
		if (Util.ConnectedToInternet ()) {
			EAdService ads = new EAdService ();
			StartCoroutine (ads.RequestKPIIdMethod(delegate {
				KPIManager.instance.CallLogAction(KPIElement.Launched.ToString());
			}));

		}
	}
	
	public void CallLogAction(string action){
		if (Util.ConnectedToInternet () && kpiID.Length > 0) {
			EAdService ads = new EAdService ();
			StartCoroutine (ads.ActionMethod (kpiID, action, SystemInfo.deviceModel));
		}
	}
}
