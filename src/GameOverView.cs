/*
 * Game-over screen: each time it is enabled it logs the final score, plays the game-over sound,
 * hides the banner ad and shows the score and best score. Replay restarts in place, while Home
 * reloads the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class GameOverView : MonoBehaviour {
	
	public Text txtScore;
	public Text txtBest;

	void OnEnable()
	{
		// The logged key is the event name, an underscore and the score, so each score value
		// produces its own key.
		KPIManager.instance.CallLogAction(KPIElement.GameOver.ToString() + "_" + DataManager.instance.score.ToString());
		AudioManager.instance.PlayGameOverSound();
		AdsManager.instance.ShowAdsBanner(false);

		txtScore.text = DataManager.instance.score.ToString();
		txtBest.text = DataManager.instance.BestScore.ToString();
	}

	public void OnClickReplayButton(Button btn)
	{
		KPIManager.instance.CallLogAction(KPIElement.ReplayGame.ToString());
		DataManager.instance.replayCount++;
		ViewManager.instance.HighlightButton(btn);
		ViewManager.instance.HideView();
		GameManager.instance.ResetGame(true);
		AdsManager.instance.ShowAdsBanner(true);
	}

	public void OnClickHomeButton(Button btn)
	{
		ViewManager.instance.HighlightButton(btn);
		Application.LoadLevel(Application.loadedLevel);
	}
}
