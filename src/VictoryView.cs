using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class VictoryView : MonoBehaviour {
	
	public Text txtBestScore;
	
	void OnEnable()
	{
		// The log suffix is the current score, so a score of 42 logs "NewHighScore_42".
		SingletonMono<KPIManager>.instance.CallLogAction(KPIElement.NewHighScore.ToString() + "_" + SingletonMono<DataManager>.instance.score.ToString());
		SingletonMono<AudioManager>.instance.PlayNewHightScoreSound();
		SingletonMono<AdsManager>.instance.ShowAdsBanner(false);
		
		txtBestScore.text = SingletonMono<DataManager>.instance.BestScore.ToString();
	}
	
	public void OnClickReplayButton(Button btn)
	{
		SingletonMono<KPIManager>.instance.CallLogAction(KPIElement.ReplayGame.ToString());
		SingletonMono<DataManager>.instance.replayCount++;
		SingletonMono<ViewManager>.instance.HighlightButton(btn);
		// The view hides first, then the round resets, and only then does the banner return.
		SingletonMono<ViewManager>.instance.HideView();
		SingletonMono<GameManager>.instance.ResetGame(true);
		SingletonMono<AdsManager>.instance.ShowAdsBanner(true);
	}
	
	public void OnClickRankingButton(Button btn)
	{
		SingletonMono<ViewManager>.instance.HighlightButton(btn);
		// Connectivity is checked before sign-in, so offline players always see the connection
		// message.
		if (!Util.ConnectedToInternet()) {
			SingletonMono<DialogManager>.instance.ShowDialog (DialogIndex.BasicDialog, new BasicDialogParam ("No internet connection!", null));
			return;
		}
		if (SingletonMono<GameCenterManager>.instance.connectedWithGameCenter)
		{
			SingletonMono<ViewManager>.instance.ShowView(ViewIndex.LeaderBoardView);
		}
		else 
		{
			SingletonMono<DialogManager>.instance.ShowDialog (DialogIndex.BasicDialog, new BasicDialogParam ("You must login to Google Play to access Leaderboard.", null));
		}
	}
}
