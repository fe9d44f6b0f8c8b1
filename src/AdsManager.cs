/*
 * Decides whether ads may appear, using the NotShowAds switch and the stored RemoveAds flag, and
 * activates the ad controller's object at Start.
 */
using UnityEngine;

public class AdsManager : SingletonMono<AdsManager> {
    public AdsController adsController;

    public bool NotShowAds;

	void Start(){
		InitAdsIfNeeded ();
	}

	public void InitAdsIfNeeded(){
		if (!NotShowAds && !adsController.gameObject.activeInHierarchy) {
            adsController.gameObject.SetActive(true);
		}

	}

    public bool ShowAds()
    {
        if (NotShowAds || DataManager.instance.RemoveAds)
        {
            return false;
        }

        // An ad shows only after more than four replays, on a multiple of three, with an ad ready.
        // For example, replayCount 6 qualifies, 5 and 7 fail the modulo test, and 3 fails the
        // first test.
        if (DataManager.instance.replayCount > 4 && DataManager.instance.replayCount % 3 == 0  && adsController.hasAd())
        {
			adsController.ShowAds ();
            return true;
        }

        return false;
    }

    public void ShowAdsBanner(bool show)
    {
        if (NotShowAds || DataManager.instance.RemoveAds)
        {
            adsController.ShowBanner(false);
            return;
        }

        adsController.ShowBanner(show);
    }
}
