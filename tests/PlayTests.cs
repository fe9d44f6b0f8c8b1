/*
 * Each test starts the scene as a fresh install through Play, drives it with taps, clicks and
 * waits in game seconds, and checks the game's state and the objects on screen: the home view,
 * scoring, clearing a stage, misses, taps that must drop nothing, big pets and the finish line.
 */
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
	[Fact]
	public void StartShowsTheHomeViewWithTheSoundIconAndABlinkingPrompt()
	{
		Play.Start();
		Play.Do("wait 0.1");
		Assert.True(Play.Shows("HomeView"));
		Assert.Equal("sound_on", GameObject.Find("imgSound").GetComponent<Image>().sprite.name);
		Assert.True(Play.Shows("btnRemoveAds") && Play.Shows("btnRestore"));
		// The tap prompt blinks: it is hidden a second after the checks above and shown again a
		// second after that.
		Play.Do("wait 1");
		Assert.False(Play.Shows("txtTapToPlay"));
		Play.Do("wait 1");
		Assert.True(Play.Shows("txtTapToPlay"));
	}

	[Fact]
	public void ATapDropsThePetWhichScoresOnTheStackAndTheNextOneFliesASecondLater()
	{
		Play.Start();
		Play.Do("tap");
		Assert.False(Play.Shows("HomeView"));
		Assert.True(Play.Shows("PlayView"));
		GameObject first = Play.game.curPet;
		// The tap dropped the first pet. 0.9 s later it has landed and raised the score from 1 to
		// 2 with a Perfect label, yet it is still the current pet until the next one appears
		// before 1.1 s.
		Play.Do("wait 0.9");
		Assert.Equal(2, Play.data.score);
		Assert.Equal("2", Play.data.scoreText.text);
		Assert.True(Play.Shows("text_Perfect(Clone)"));
		Assert.Same(first, Play.game.curPet);
		Play.Do("wait 0.2");
		Assert.NotSame(first, Play.game.curPet);
		// Pets of the first stage cross in 3 seconds.
		Assert.Equal(3f, Play.game.curPet.GetComponent<SmoothMove>().movingTime);
		Play.DropAt(0);
		Play.Do("wait 1");
		Assert.Equal(3, Play.data.score);
	}

	[Fact]
	public void ATapOnTheMenuButtonsColliderDropsNothing()
	{
		Play.Start();
		Play.Do("tap", "wait 2.5", "tap 100 1840", "wait 1");
		Assert.Equal(2, Play.data.score);
		Assert.Equal(0, Play.game.curPet.GetComponent<Rigidbody2D>().gravityScale);
	}

	[Fact]
	public void APetAtTheFinishLineClearsTheBoardForAFasterStage()
	{
		Play.Start();
		Play.Do("tap");
		// The first tap made the score 2, and each of five pets dropped over the stack adds one,
		// giving 7. The last of them reaches the finish line, which clears the board down to one
		// kept pet.
		for (int i = 0; i < 5; i++)
			Play.DropAt(0);
		Play.Do("wait 0.9");
		Assert.Equal(1, Play.game.mainBoard.childCount);
		Assert.True(Play.Shows("text_NextStage(Clone)"));
		Assert.True(Play.game.curPet.GetComponent<PetControl>().neverDestroy);
		Play.Do("wait 1");
		// The next stage is faster: 2.85 s, which is 5% under 3.
		Assert.Equal(2.85f, Play.game.curPet.GetComponent<SmoothMove>().movingTime, 3);
		Assert.Equal(7, Play.data.score);
	}

	[Fact]
	public void OnATabletsScreenAStageOutlastsThePoolOfPetsAndANinthOneFlies()
	{
		// A 3:4 screen instead of the 1080×1920 that the finally block restores.
		Screen.width = 1536;
		Screen.height = 2048;
		try
		{
			Play.Start();
			Play.Do("tap");
			for (int i = 0; i < 8; i++)
				Play.DropAt(0);
			Play.Do("wait 2");
			Assert.Equal(2.85f, Play.game.curPet.GetComponent<SmoothMove>().movingTime, 3);
			// Once the first stage has cleared, the next pets are dropped over the pet left on the
			// board, wherever it now stands.
			float baseX = Play.game.mainBoard.GetChild(0).position.x;
			for (int i = 0; i < 8; i++)
				Play.DropAt(baseX);
			Play.Do("wait 1.1");
			// The base pet, eight landed pets and a ninth that flies, while the game goes on.
			Assert.Equal(10, Play.game.mainBoard.childCount);
			Assert.NotNull(Play.game.curPet.GetComponent<SmoothMove>());
			Assert.False(Play.game.gameFinished);
		}
		finally
		{
			Screen.width = 1080;
			Screen.height = 1920;
		}
	}

	[Fact]
	public void AMissEndsTheRoundWithTheNewBestOrTheGameOverView()
	{
		Play.Start();
		Play.Do("tap");
		// A pet that crosses untouched ends the round. Every pet on the board cries, and the score
		// of 2 is a new best.
		Play.CrossUntouched();
		for (int i = 0; i < Play.game.mainBoard.childCount; i++)
			Assert.Equal("CRY", Play.game.mainBoard.GetChild(i).GetComponent<SkeletonAnimation>().state.current);
		Assert.True(Play.Shows("VictoryView"));
		Assert.Equal("2", GameObject.Find("txtBestScore").GetComponent<Text>().text);
		Assert.Equal(2, Play.data.BestScore);
		Play.Do("click btnReplay");
		// The second round ends at score 1, below the best, so the game over view shows both
		// numbers.
		Play.CrossUntouched();
		Assert.True(Play.Shows("GameOverView"));
		Assert.Equal("1", GameObject.Find("txtGameOverScore").GetComponent<Text>().text);
		Assert.Equal("2", GameObject.Find("txtGameOverBest").GetComponent<Text>().text);
	}

	[Fact]
	public void WhereTheDroppedPetLandsDecides()
	{
		Play.Start();
		Play.Do("tap", "wait 0.9");
		// Half a unit off the stack still lands and scores, but without Perfect. 1.7 units off
		// ends the game within the following second.
		Play.DropAt(0.5f);
		Play.Do("wait 0.9");
		Assert.Equal(3, Play.data.score);
		Assert.False(Play.Shows("text_Perfect(Clone)"));
		Assert.False(Play.game.gameFinished);
		Play.DropAt(1.7f);
		Play.Do("wait 1");
		Assert.True(Play.game.gameFinished);
		Play.Start();
		Play.Do("tap");
		// At 2.5 units off, the game is not over 0.5 s after the drop but is over a second later.
		Play.DropAt(2.5f);
		Play.Do("wait 0.5");
		Assert.False(Play.game.gameFinished);
		Play.Do("wait 1");
		Assert.True(Play.game.gameFinished);
	}

	[Fact]
	public void TapsDropNothingWhileADialogTheLoadingIndicatorOrAViewIsUp()
	{
		Play.Start();
		Play.Do("tap", "wait 2.5");
		// A flying pet has gravity 0. It stays 0 through taps on a dialog, on the loading
		// indicator and on the ranking view, so none of these taps dropped it.
		Rigidbody2D flying = Play.game.curPet.GetComponent<Rigidbody2D>();
		DialogManager.instance.ShowDialog(DialogIndex.BasicDialog, new BasicDialogParam("Hello"));
		Play.Do("tap", "click btnOK");
		Play.game.ShowLoadingIndicator();
		Play.Do("tap");
		Play.game.HideLoadingIndicator();
		Play.Do("click btnMenu", "click btnRanking", "tap");
		Assert.True(Play.Shows("RankingView"));
		Assert.Equal(0, flying.gravityScale);
	}

	[Fact]
	public void ABigPetGrowsAndItsMassGrowsWithItsArea()
	{
		Play.Start();
		Play.Do("wait 0.1");
		PetControl pet = Play.game.curPet.GetComponent<PetControl>();
		float size = pet.transform.localScale.x;
		pet.SetupBigSize(0);
		// SetupBigSize makes the pet 1.2 times as large and gives it a mass of 144, which is 100
		// times 1.2 squared.
		Assert.Equal(size * 1.2f, pet.transform.localScale.x, 3);
		Assert.Equal(144f, pet.GetComponent<Rigidbody2D>().mass, 2);
	}

	[Fact]
	public void TheFinishLineCountsOnlyPets()
	{
		Play.Start();
		Play.Do("wait 0.1");
		GameObject line = Play.game.finishedLine;
		// An untagged box with a collider placed at the finish line. Gravity 0 keeps it there.
		GameObject crate = new GameObject("crate");
		crate.AddComponent<BoxCollider2D>();
		crate.AddComponent<Rigidbody2D>().gravityScale = 0;
		crate.transform.position = line.transform.position;
		line.SetActive(true);
		Play.Do("wait 0.5");
		// The line stays on and the board is not cleared, because the box is not a pet.
		Assert.True(line.activeSelf);
		Assert.Equal(2, Play.game.mainBoard.childCount);
		line.SetActive(false);
		Play.Do("wait 0.1");
		// The line is switched off for a frame and then on again. With the box tagged PetCube, the
		// line now counts it and turns itself off.
		crate.tag = "PetCube";
		line.SetActive(true);
		Play.Do("wait 0.1");
		Assert.False(line.activeSelf);
	}
}
