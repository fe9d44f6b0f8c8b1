/*
 * Forwards ad show and banner requests to inherited calls. When any of the three ad types is
 * closed, it requests a new ad of that same type, then hides the current view and resets the game.
 */
using UnityEngine;
using System;

public class AdsController : EAdManager {

    #region EAdManager implementation

    public void ShowAds()
    {
       
        _ShowAds();
    }

    /// <summary>
    /// Passing true shows the banner and false hides it. AdsManager always passes false while ads
    /// are switched off.
    /// </summary>
    public void ShowBanner(bool show)
    {
        if (show)
        {
            _ShowAdsBanner();
        }
        else
        {
            _HideAdsBanner();
        }
    }

    /// <summary>
    /// All three close handlers share this method, so closing any ad type leads to the same place:
    /// the view is hidden first, then the game is reset with true.
    /// </summary>
    void UserDidCloseAds()
    {
        ViewManager.instance.HideView();     
        GameManager.instance.ResetGame(true);
    }

    #endregion

    #region implemented abstract members of EAdManager

    public override void HandleAdClosed (object sender, EventArgs args)
    {
        Debug.LogError("===========> User click close ads");
        RequestInterstitial();
        UserDidCloseAds();
    }
    
    public override void HandleInterstitialClosed (object sender, EventArgs args)
    {
        Debug.LogError("===========> User click close ads");
        RequestInterstitial();
        UserDidCloseAds();
    }

    public override void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debug.LogError("===========> User click close ads");
        // A reward-based video close re-requests a reward video rather than an interstitial.
        RequestRewardBasedVideo();
        UserDidCloseAds();
    }
    #endregion

}
