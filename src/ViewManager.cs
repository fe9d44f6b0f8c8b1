/*
 * Switches between full-screen UI views while remembering only one previous view. ShowView
 * activates the new view and hides the last one. HideView hides the current view and restores the
 * previous one, and reaching no view puts the game back into play.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ViewManager :SingletonMono<ViewManager>
{
	private ViewIndex previousViewIndex;
	private ViewIndex curViewIndex;

	/// <summary>
	/// IsShowingView reports this; only HideView clears it, when it reaches None.
	/// </summary>
	private bool _viewShowed = false;

	public GameObject HomeView;
	public GameObject GamoverView;
	public GameObject NewHighScoreView;
	public GameObject RankingView;

	void Start()
	{
		curViewIndex = ViewIndex.HomeView;
		previousViewIndex = ViewIndex.None;
	}

	public bool IsShowingView{
		get{ return _viewShowed;}
	}

	public void ShowView(ViewIndex viewIndex)
	{
		_viewShowed = true;

		// The old current view becomes the only history entry, replacing any earlier one.
		previousViewIndex = curViewIndex;
		curViewIndex = viewIndex;

		//show current view
		switch (curViewIndex)
		{

		case ViewIndex.GameOverView:
			GamoverView.SetActive (_viewShowed);
			break;

		case ViewIndex.HomeView:
			HomeView.SetActive (_viewShowed);
			break;

		case ViewIndex.VictoryView:
			NewHighScoreView.SetActive (_viewShowed);
			break;

		case ViewIndex.LeaderBoardView:
			RankingView.SetActive (_viewShowed);
			break;
		}

		// Only game-over, home and victory views are deactivated here; a leaderboard left behind
		// stays active.
		if (previousViewIndex != ViewIndex.None) 
		{
			//hide previous view
			switch (previousViewIndex)
			{
			case ViewIndex.GameOverView:
				GamoverView.SetActive (false);
				break;

			case ViewIndex.HomeView:
				HomeView.SetActive (false);
				break;
				
			case ViewIndex.VictoryView:
				NewHighScoreView.SetActive (false);
				break;
			}
		}
	}

	public void HideView()
    {
		//hide current view
		switch (curViewIndex)
		{
		case ViewIndex.GameOverView:
			GamoverView.SetActive (false);
			break;
		
		case ViewIndex.HomeView:
			HomeView.SetActive (false);
			break;
	
		case ViewIndex.VictoryView:
			NewHighScoreView.SetActive (false);
			break;
		
		case ViewIndex.LeaderBoardView:
			RankingView.SetActive (false);
			break;
		}

		// History is one level deep. After Home then ShowView(GameOverView), one HideView restores
		// Home and a second reaches None.
		curViewIndex = previousViewIndex;
		previousViewIndex = ViewIndex.None;

		//set show current view
		switch (curViewIndex)
		{
		case ViewIndex.None:

			this._viewShowed = false;
			curViewIndex = ViewIndex.None;

			// Leaving every view sets GameManager back to playing.
			GameManager.instance.gameState = GameState.GamePlaying;
			break;

		case ViewIndex.GameOverView:
			GamoverView.SetActive (true);
			break;

		case ViewIndex.HomeView:
			HomeView.SetActive (true);
			break;
	
		case ViewIndex.VictoryView:
			NewHighScoreView.SetActive (true);
			break;
		}
	}

	public void HighlightButton(Button btn)
	{
		AudioManager.instance.PlayButtonClickSound ();
		StartCoroutine (DoHighlightButton (btn));
	}

	private IEnumerator DoHighlightButton(Button btn)
	{
		// The button's parent, not the button, is tinted and scaled.
		Transform targetObj = btn.gameObject.transform.parent;
		targetObj.GetComponent<Image> ().color = Color.gray;

		targetObj.GetComponent<RectTransform> ().localScale = targetObj.GetComponent<RectTransform> ().localScale * 1.05f;
		yield return new WaitForSeconds (0.1f);

		targetObj.GetComponent<Image> ().color = Color.white;

		// The scale resets to Vector3.one rather than to the scale held before.
		targetObj.GetComponent<RectTransform> ().localScale = Vector3.one;
	}
}

/// <summary>
/// None is the default and means no view. GamePlaying and AboutView have no case in ViewManager's
/// switches, so passing them only moves the indices.
/// </summary>
public enum ViewIndex
{
	None,

	GamePlaying,
	GameOverView,
	VictoryView,

	HomeView,
	LeaderBoardView,
	AboutView,
}
