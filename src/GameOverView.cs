using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class GameOverView : MonoBehaviour {
	
	public Text txtScore;
	public Text txtBest;

	void OnEnable()
	{
		// OnEnable runs each time the view is shown. The log entry carries the score as a suffix,
		// so a score of 42 logs "GameOver_42".
		SingletonMono<KPIManager>.instance.CallLogAction(KPIElement.GameOver.ToString() + "_" + SingletonMono<DataManager>.instance.score.ToString());
		SingletonMono<AudioManager>.instance.PlayGameOverSound();
		SingletonMono<AdsManager>.instance.ShowAdsBanner(false);

		txtScore.text = SingletonMono<DataManager>.instance.score.ToString();
		txtBest.text = SingletonMono<DataManager>.instance.BestScore.ToString();
	}

	public void OnClickReplayButton(Button btn)
	{
		SingletonMono<KPIManager>.instance.CallLogAction(KPIElement.ReplayGame.ToString());
		SingletonMono<DataManager>.instance.replayCount++;
		SingletonMono<ViewManager>.instance.HighlightButton(btn);
		SingletonMono<ViewManager>.instance.HideView();
		SingletonMono<GameManager>.instance.ResetGame(true);
		// The banner returns only after the reset has started the new round.
		SingletonMono<AdsManager>.instance.ShowAdsBanner(true);
	}

	public void OnClickHomeButton(Button btn)
	{
		SingletonMono<ViewManager>.instance.HighlightButton(btn);
		// Reloading the current scene drops all of this round's scene state.
		Application.LoadLevel(Application.loadedLevel);
	}
}
