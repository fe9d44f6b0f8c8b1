/*
 * In-game pause menu. The home button toggles a container of sliding buttons, and each toggle sets
 * the global state to paused when the menu opens and to playing when it closes. Replay works once
 * per opening of the menu. Sound, ranking, back and remove-ads mirror the home screen, and ranking
 * and remove-ads close the menu first. When ads are removed, the remove-ads button is hidden and
 * the last button takes its slot.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using GoogleMobileAds.Api;

public class PlayView : MonoBehaviour {

	public Transform buttonContainer;
	public Image soundImage;

	bool canClickReplayButton = false;

	void OnEnable()
	{
		AdsManager.instance.ShowAdsBanner(true);
	}

	void Start()
	{
		soundImage.sprite = AudioManager.instance.SoundStatusSprite;
		ArrageButtons();
	}

	public void OnClickHomeButton()
	{
		// Ignored once the game has finished, so the menu cannot open over a finished round.
		if (GameManager.instance.gameFinished) 
		{
			return;
		}
		AudioManager.instance.PlayButtonClickSound();
		ToggleButtonList();
	}

	public void OnClickReplayButton(Button btn)
	{
		// The flag is set only when the menu opens and is cleared here, so repeated taps before
		// the next opening cannot reset the game twice.
		if (!canClickReplayButton) {
			return;
		}
		canClickReplayButton = false;
		DataManager.instance.replayCount++;
		ViewManager.instance.HighlightButton(btn);
		ToggleButtonList();
		GameManager.instance.ResetGame(true);
	}
	
	public void OnClickSoundButton(Button btn)
	{
		ViewManager.instance.HighlightButton(btn);
		if (AudioManager.instance.SoundVolume > 0)
		{
			AudioManager.instance.SoundVolume = 0;
		}
		else
		{
			AudioManager.instance.SoundVolume = 1;	
		}
		soundImage.sprite = AudioManager.instance.SoundStatusSprite;
	}
	
	public void OnClickRankingButton(Button btn)
	{
		ViewManager.instance.HighlightButton(btn);
		ToggleButtonList();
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
	
	public void OnClickBackButton(Button btn)
	{
		ViewManager.instance.HighlightButton(btn);
		AdsManager.instance.ShowAdsBanner(false);
		Application.LoadLevel(Application.loadedLevel);
	}

	public void OnClickRemoveAdsButton(Button btn)
	{
		ViewManager.instance.HighlightButton(btn);
		ToggleButtonList();
		if (!Util.ConnectedToInternet()) {
			DialogManager.instance.ShowDialog (DialogIndex.BasicDialog, new BasicDialogParam ("No internet connection!", null));
			return;
		}
		GameManager.instance.ShowLoadingIndicator();
		
		IAPManager.instance.BuyProduct(IAPAssets.NO_ADS_PRODUCT_ID, delegate(bool success) {
			GameManager.instance.HideLoadingIndicator();
			if (success) 
			{
				AudioManager.instance.PlayPurchaseSuccessSound();
				DataManager.instance.RemoveAds = true;
				ArrageButtons();
			}
		});
	}

	public void OnClickHideButtonList()
	{
		// Tapping outside the buttons toggles the menu only while the game manager reports it is
		// not playing.
		if (!GameManager.instance.IsPlaying)
		{
			ToggleButtonList();
		}
	}

	void ToggleButtonList()
	{
		// The first child's shown state stands for the whole list, and all children are moved
		// together so they stay in step.
		if (buttonContainer.GetChild(0).GetComponent<MovableObject>().ObjectShowed)
		{
			for (int i = 0; i < buttonContainer.childCount; i++)
			{
				buttonContainer.GetChild(i).GetComponent<MovableObject>().HideObject();
			}
			GameManager.instance.gameState = GameState.GamePlaying;
		}
		else
		{
			for (int i = 0; i < buttonContainer.childCount; i++)
			{
				buttonContainer.GetChild(i).GetComponent<MovableObject>().ShowObject();
			}
			canClickReplayButton = true;
			GameManager.instance.gameState = GameState.GamePaused;
		}
	}

	void ArrageButtons()
	{
		if (DataManager.instance.RemoveAds) 
		{
			Vector3 temp = Vector3.zero;
			for (int i = 0; i < buttonContainer.childCount; i++)
			{
				Transform btn = buttonContainer.GetChild(i);
				if (btn.name == "btnRemoveAds")
				{
					btn.gameObject.SetActive(false);
					// Remembers the hidden button's slide target so the last child can take that
					// slot.
					temp = btn.GetComponent<MovableObject>().targetPosition;
				}
				else if (i == buttonContainer.childCount - 1)
				{
					// This needs the remove-ads button to come before the last child; otherwise
					// temp is still zero when it is assigned.
					btn.GetComponent<MovableObject>().targetPosition = temp;
				}
			}
		}
	}
}
