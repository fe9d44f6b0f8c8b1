/*
 * New-high-score screen: each time it is enabled it logs the score, plays the high-score sound,
 * hides the banner and shows the best score. Replay hides the view and restarts with the banner
 * back on. Ranking checks connectivity and sign-in before opening the leaderboard and otherwise
 * shows a dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class VictoryView : MonoBehaviour {
	
	public Text txtBestScore;
	
	void OnEnable()
	{
		KPIManager.instance.CallLogAction(KPIElement.NewHighScore.ToString() + "_" + DataManager.instance.score.ToString());
		AudioManager.instance.PlayNewHightScoreSound();
		AdsManager.instance.ShowAdsBanner(false);
		
		txtBestScore.text = DataManager.instance.BestScore.ToString();
	}
	
	public void OnClickReplayButton(Button btn)
	{
		KPIManager.instance.CallLogAction(KPIElement.ReplayGame.ToString());
		// The replay counter goes up before the reset, as on the game-over screen.
		DataManager.instance.replayCount++;
		ViewManager.instance.HighlightButton(btn);
		ViewManager.instance.HideView();
		GameManager.instance.ResetGame(true);
		AdsManager.instance.ShowAdsBanner(true);
	}
	
	public void OnClickRankingButton(Button btn)
	{
		ViewManager.instance.HighlightButton(btn);
		if (!Util.ConnectedToInternet()) {
			DialogManager.instance.ShowDialog (DialogIndex.BasicDialog, new BasicDialogParam ("No internet connection!", null));
			return;
		}
		if (GameCenterManager.instance.connectedWithGameCenter)
		{
			ViewManager.instance.ShowView(ViewIndex.LeaderBoardView);
		}
		else 
		{
			DialogManager.instance.ShowDialog (DialogIndex.BasicDialog, new BasicDialogParam ("You must login to Google Play to access Leaderboard.", null));
		}
	}
}
