/*
 * Home screen controls: sound toggle, leaderboard, more-games link, and the remove-ads purchase
 * and restore. The ranking and purchase actions first check connectivity and show a basic dialog
 * when offline. Purchase and restore show a loading indicator until the IAP callback returns; on
 * success they set the remove-ads flag and rearrange the buttons. A repeating invoke blinks the
 * tap-to-play text once per second and is cancelled on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeView : MonoBehaviour {

	public Image imgSoundStatus;
	public Text txtTapToPlay;
	public GameObject btnRestore;
	public GameObject btnRemoveAds;

	void Start()
	{
		imgSoundStatus.sprite = AudioManager.instance.SoundStatusSprite;
		ArrageButtons(true);
		InvokeRepeating("ToggleWithTapText", 1.0f, 1.0f);
	}

	public void OnClickMoreGameButton(Button btn)
	{
		KPIManager.instance.CallLogAction(KPIElement.ClickMoreGame.ToString());
		ViewManager.instance.HighlightButton(btn);
		Application.OpenURL("http://www.velnonix.com"); 
	}

	public void OnClickSoundButton(Button btn)
	{
		ViewManager.instance.HighlightButton(btn);
		// Any positive volume counts as on, so the toggle always lands on exactly 0 or 1, and the
		// icon is then refreshed from the new volume.
		if (AudioManager.instance.SoundVolume > 0)
		{
			AudioManager.instance.SoundVolume = 0;
		}
		else
		{
			AudioManager.instance.SoundVolume = 1;	
		}
		imgSoundStatus.sprite = AudioManager.instance.SoundStatusSprite;
	}

	public void OnClickRankingButton(Button btn)
	{
		ViewManager.instance.HighlightButton(btn);
		if (!Util.ConnectedToInternet()) {
			DialogManager.instance.ShowDialog (DialogIndex.BasicDialog, new BasicDialogParam ("No internet connection!", null));
			return;
		}	

		// Online but not signed in to the leaderboard service, so it explains the problem instead
		// of opening the view.
		if (GameCenterManager.instance.connectedWithGameCenter)
		{
			ViewManager.instance.ShowView(ViewIndex.LeaderBoardView);
		}
		else 
		{
			DialogManager.instance.ShowDialog (DialogIndex.BasicDialog, new BasicDialogParam ("You must login to Google Play to access Leaderboard.", null));
		}
	}

	public void OnClickRemoveAdsButton(Button btn)
	{
		ViewManager.instance.HighlightButton(btn);
		if (!Util.ConnectedToInternet()) {
			DialogManager.instance.ShowDialog (DialogIndex.BasicDialog, new BasicDialogParam ("No internet connection!", null));
			return;
		}
		GameManager.instance.ShowLoadingIndicator();
		// On failure the callback only hides the indicator and shows no dialog, unlike restore.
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

	public void OnClickRestoreAdsButton()
	{
		if (!Util.ConnectedToInternet()) {
			DialogManager.instance.ShowDialog (DialogIndex.BasicDialog, new BasicDialogParam ("No internet connection!", null));
			return;
		}
		GameManager.instance.ShowLoadingIndicator();
		IAPManager.instance.RestoreTransactions(delegate(bool success) 
		{
			GameManager.instance.HideLoadingIndicator();
			if (success)
			{
				AudioManager.instance.PlayPurchaseSuccessSound();
				DataManager.instance.RemoveAds = true;
				btnRestore.SetActive(false);
				ArrageButtons();
			}
			else
			{
				DialogManager.instance.ShowDialog(DialogIndex.BasicDialog, new BasicDialogParam("Restore IAP failed!", null));
			}
		});
	}

	private void ArrageButtons(bool atFirst = false)
	{
		// Rearranging runs only while the remove-ads button is still active. It hides that button,
		// so a second call does nothing and the other buttons are not shifted twice.
		if (btnRemoveAds.activeInHierarchy && DataManager.instance.RemoveAds)
		{
			for (int i = 0; i < transform.childCount - 1; i++)
			{
				Transform btn = transform.GetChild(i);
				if (btn.tag == "Button")
				{
					if (btn.name == "btnRemoveAds")
					{
						btn.gameObject.SetActive(false);
						// Only at startup is the restore button hidden here; after a purchase it
						// stays until a restore hides it.
						if (atFirst)
						{
							btnRestore.SetActive(false);
						}
					}
					else
					{
						Vector2 pos = btn.GetComponent<RectTransform>().anchoredPosition;
						// Each remaining button moves right by 80 times the scale factor, e.g. 160
						// at a factor of 2, to close the gap left by the hidden button.
						pos.x += 80 * GameManager.instance.scaleFactor;
						btn.GetComponent<RectTransform>().anchoredPosition = pos;						
					}
				}
			}
		}
	}

	private void ToggleWithTapText()
	{
		txtTapToPlay.gameObject.SetActive(!txtTapToPlay.gameObject.activeInHierarchy);
	}


	void OnDisable()
	{
		CancelInvoke("ToggleWithTapText");
	}
}
