/*
 * Leaderboard screen: on enable it logs the visit, hides the banner and shows a loading indicator
 * until the ranking callback delivers a list, which fills the scroll view. Back reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using System.Collections.Generic;

public class RankingView : MonoBehaviour {
	public LeaderBoardScrollView scrollView;

	void OnEnable()
	{
		KPIManager.instance.CallLogAction(KPIElement.ShowLeaderBoard.ToString());
		AdsManager.instance.ShowAdsBanner(false);

		GameManager.instance.ShowLoadingIndicator();
		GameCenterManager.instance.LoadGCRankingData( delegate(object data) 
		{
			List<RankingInfo> lstGCData = (List<RankingInfo>)data;
			scrollView.ShowScrollViewWithData(lstGCData);
			GameManager.instance.HideLoadingIndicator();
		});
	}
	
	public void OnClickBackButton(Button btn)
	{
		ViewManager.instance.HighlightButton(btn);
		Application.LoadLevel(Application.loadedLevel);
	}
}
