/*
 * Checks the views around a round: replaying, going home, the sound switch, the sliding menu, a
 * dialog, the loading indicator's timeout and the more games button. Each test starts as a fresh
 * install through Play.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ViewTests
{
	/// <summary>
	/// A new round starts at score 1 with only the base pet; 1.1 s later a second pet is flying.
	/// </summary>
	static void AssertNewRound()
	{
		Assert.Equal(1, Play.data.score);
		Assert.Equal("1", Play.data.scoreText.text);
		Assert.Equal(1, Play.game.mainBoard.childCount);
		Assert.False(Play.Shows("GameOverView") || Play.Shows("VictoryView"));
		Play.Do("wait 1.1");
		Assert.Equal(2, Play.game.mainBoard.childCount);
		Assert.NotNull(Play.game.curPet.GetComponent<SmoothMove>());
	}

	static string Sprite(string image)
	{
		return GameObject.Find(image).GetComponent<Image>().sprite.name;
	}

	[Fact]
	public void ReplayFromTheNewBestTheGameOverViewAndTheMenuStartsANewRound()
	{
		Play.Start();
		Play.Do("tap");
		Play.CrossUntouched();
		Play.Do("click btnReplay");
		AssertNewRound();
		Play.CrossUntouched();
		Assert.True(Play.Shows("GameOverView"));
		Play.Do("click btnReplay");
		AssertNewRound();
		Play.Do("wait 0.5", "tap", "click btnMenu", "click btnReplay");
		AssertNewRound();
		// Each of the three replays, from the new best view, the game over view and the menu, is
		// counted once.
		Assert.Equal(3, Play.data.replayCount);
	}

	[Fact]
	public void HomeAndBackReloadTheSceneAndKeepTheBest()
	{
		Play.Start();
		Play.Do("tap");
		Play.CrossUntouched();
		Play.Do("click btnReplay");
		Play.CrossUntouched();
		GameManager before = Play.game;
		Play.Do("click btnHome");
		Assert.True(Play.Shows("HomeView"));
		// Home reloads the scene, giving a new GameManager, but the best score of 2 is kept.
		Assert.NotSame(before, Play.game);
		Assert.Equal(2, Play.data.BestScore);
		// The menu's back button during a round also returns to the home view.
		Play.Do("tap", "wait 1.5", "click btnMenu", "click btnBack");
		Assert.True(Play.Shows("HomeView"));
		Assert.False(Play.Shows("PlayView"));
	}

	[Fact]
	public void SoundTurnsOffAndOnFromHomeAndTheMenuAndIsKeptBetweenRuns()
	{
		Play.Start();
		Play.Do("click btnSound");
		Assert.Equal("sound_off", Sprite("imgSound"));
		Assert.Contains("sound tapScreen at volume 0", Play.Output("tap"));
		// Game.Start without clearing prefs, like a new run: the sound stays off.
		Game.Start();
		Play.Do("wait 0.1");
		Assert.Equal("sound_off", Sprite("imgSound"));
		Play.Do("tap", "click btnMenu", "click btnSound");
		Assert.Equal("sound_on", Sprite("imgSound"));
		Assert.Contains("sound buttonClick at volume 1", Play.Output("click btnMenu"));
	}

	[Fact]
	public void TheMenuSlidesOpenPausingTheRoundAndShuts()
	{
		Play.Start();
		Play.Do("tap", "wait 2", "click btnMenu", "wait 0.5");
		Transform back = GameObject.Find("btnBack").transform;
		// With the menu open its back button sits at y 230; when shut, at 880.
		Assert.Equal(230f, back.localPosition.y, 1);
		float x = Play.game.curPet.transform.position.x;
		Play.Do("wait 1");
		// The flying pet stays still while the menu is open.
		Assert.Equal(x, Play.game.curPet.transform.position.x);
		Play.Do("click btnBackdrop", "wait 0.5");
		Assert.Equal(880f, back.localPosition.y, 1);
		Assert.NotEqual(x, Play.game.curPet.transform.position.x);
		// Two clicks on the menu button open and shut it, and the round keeps playing.
		Play.Do("click btnMenu", "click btnMenu", "wait 0.5");
		Assert.Equal(880f, back.localPosition.y, 1);
		Assert.True(Play.game.IsPlaying);
	}

	[Fact]
	public void ADialogsOkClosesItAndRunsItsActionAndTheLoadingIndicatorTimesOut()
	{
		Play.Start();
		Play.Do("wait 0.1");
		bool ran = false;
		DialogManager.instance.ShowDialog(DialogIndex.BasicDialog, new BasicDialogParam("Hello", () => ran = true));
		Play.Do("click btnOK");
		Assert.True(ran);
		Assert.False(Play.Shows("BasicDialog(Clone)"));
		Play.game.ShowLoadingIndicator();
		// The loading indicator gives up after 30 s and shows a timeout message.
		Play.Do("wait 29.9");
		Assert.True(Play.game.IsLoading);
		Play.Do("wait 0.2");
		Assert.False(Play.game.IsLoading);
		Assert.Equal("Request timeout!", GameObject.Find("message").GetComponent<Text>().text);
	}

	[Fact]
	public void MoreGamesOpensThePublishersPage()
	{
		Play.Start();
		Assert.Contains("open http://www.velnonix.com", Play.Output("click btnMoreGame"));
	}
}
