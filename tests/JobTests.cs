/*
 * Plays the game through Program.Command as a player would, one xUnit test a job, and checks the
 * text OnGUI drew, the lines printed to the console and the scripts' static fields. Game state
 * lives in statics shared by every test, so the constructor sets them back and parallel runs are
 * turned off. Console output goes to a StringWriter before Program.Start, so Printed sees
 * everything from the first frame on. Time moves in frames of 0.02 s: "wait 1.1" rounds 1.1 / 0.02
 * to 55 frames.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md, through the scripts as the example joins them.
public class JobTests
{
	StringWriter output = new StringWriter();

	/// <summary>
	/// Statics are reset before Program.Start because Start already runs a frame; nulling Instance
	/// lets the next Activate build a platform with no scores or achievements. Time.time is not
	/// reset, so tests compare differences in it.
	/// </summary>
	public JobTests()
	{
		menuController.STATE = "MAIN_MENU";
		menuController.SCORE = 0;
		menuController.difficulty = 0.5f;
		menuController.birdsCrushed = 0;
		menuController.adCounter = 0;
		menuController.signedIn = false;
		PlayGamesPlatform.Instance = null;
		PlayerPrefs.SetInt("totalBirdsCrushed", 0);
		Application.quit = false;
		Console.SetOut(output);
		Program.Start();
	}

	static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Program.Command(c);
	}

	static Transform[] Birds() => GameObject.Find("Spawner").transform.children.ToArray();

	static string Drawn() => string.Join(" | ", GUI.texts);

	static Animator Crusher() => GameObject.Find("Crusher").GetComponent<Animator>();

	/// <summary>
	/// Counts every output line containing the text since the constructor, repeats included.
	/// </summary>
	int Printed(string text) => output.ToString().Split('\n').Count(l => l.Contains(text));

	// plays until the first birds fly, then lets one get past x 1.7
	static void GameOver(long score)
	{
		// The first wave arrives between 0.9 and 1.1 s of play, so after 1.1 s Birds()[0] exists;
		// SCORE is then set so the game-over screen and leaderboard see that value.
		Do("click Play", "wait 1.1");
		menuController.SCORE = score;
		Birds()[0].position = new Vector3(1.8f, 0, 0);
		Do("wait 0.02");
	}

	[Fact]
	public void StartShowsMainMenuSignsInOnceAndShowsBanner()
	{
		Assert.EndsWith("Birds Crushed: 0 | [Play] | [Scores] | [Achievements]", Drawn());
		Assert.True(menuController.signedIn);
		// Visiting the main menu a second time loads a second banner but signs in only once.
		Do("click Play", "key Escape", "click Main Menu", "wait 0.1");
		Assert.Equal(1, Printed("signed in"));
		Assert.Equal(2, Printed("Banner ad shows"));
		Assert.Equal(1, Printed("Banner ad removed"));
		Assert.Equal(1, Printed("Interstitial ad released"));
	}

	[Fact]
	public void PlayShowsHudAndRunsGameTime()
	{
		// Time.time carries over from earlier tests; it stands still on the main menu and grows by
		// about 1 over a second of play.
		float time = Time.time;
		Do("wait 1");
		Assert.Equal(time, Time.time);
		Do("click Play", "wait 1");
		Assert.Equal("GAME", menuController.STATE);
		Assert.Equal("Score: 0 | Difficulty: 0.5", Drawn());
		Assert.InRange(Time.time - time, 0.9f, 1.1f);
	}

	[Fact]
	public void SpawnerSendsSixKindsOfBirdEverySpawnTime()
	{
		Do("click Play", "wait 0.9");
		Assert.Empty(Birds());
		Do("wait 0.2");
		// Birds come in the order of Spawn's fields; zeroing forwardSpeed keeps them from reaching
		// the line before the next wave at spawnTime 3, giving 6 + 6 = 12.
		Assert.Equal(new[] { "YellowBird", "BlueBird", "PurpleBird", "RedBird", "GreenBird", "OrangeBird" }, Birds().Select(b => b.name));
		foreach (Transform bird in Birds())
		{
			Assert.Equal(8, bird.gameObject.layer);
			Assert.True(bird.GetComponent<BoxCollider2D>().isTrigger);
			bird.GetComponent<moveBird>().forwardSpeed = 0;
		}
		Do("wait 3");
		Assert.Equal(12, Birds().Length);
	}

	[Fact]
	public void BirdsFlyRightAndOnePastTheLineEndsTheGame()
	{
		Do("click Play", "wait 1.5");
		foreach (Transform bird in Birds())
		{
			Assert.InRange(bird.GetComponent<moveBird>().forwardSpeed, 0.5f, 1.5f);
			Assert.True(bird.position.x > -2);
			Assert.True(bird.GetComponent<Animator>().GetBool("DoFlap"));
		}
		// 1.69 is short of the line, but one frame at 0.02 s and a speed of at least 0.5 moves it
		// at least 0.01 further.
		Birds()[0].position = new Vector3(1.69f, 0, 0);
		Do("wait 0.02");
		Assert.Equal("GAME_OVER", menuController.STATE);
	}

	[Fact]
	public void TapInGameShutsThePipesOnTheBirdsBetweenThem()
	{
		// Taps on the main menu and while paused must leave the crusher alone.
		Do("tap", "click Play", "wait 0.1", "key Escape", "tap");
		Assert.False(Crusher().GetBool("isTouched"));
		Do("click Resume", "wait 1");
		// At x 0 the bird sits under the pipes; the tap moves PipeTop from 5.5 down 4 to 1.5, its
		// 4-high box then spanning -0.5 to 3.5 and covering the bird's box at y 1.
		Birds()[0].position = new Vector3(0, 1, 0);
		Do("tap");
		Assert.True(Crusher().GetBool("isTouched"));
		Assert.Equal(2, Printed("Sound: crack") + Printed("Sound: collide"));
		Do("wait 0.02");
		Assert.Equal(1, menuController.SCORE);
		Assert.Equal(1, menuController.birdsCrushed);
		// One of the six birds is crushed, leaving 5.
		Assert.Equal(5, Birds().Length);
		Assert.Equal(1, Printed("YellowBird squash"));
		// A second BloodSplat appears beside the one at y -10; half a second later only one is
		// left.
		Assert.Equal(2, PlayerLoop.scene.Count(g => g.name == "BloodSplat"));
		Do("wait 0.5");
		Assert.Equal(1, PlayerLoop.scene.Count(g => g.name == "BloodSplat"));
		Assert.False(Crusher().GetBool("isTouched"));
		// After 0.25 s CrusherClip opens the pipes again, so PipeTop is back at 5.5.
		Assert.Equal(5.5f, GameObject.Find("PipeTop").transform.position.y);
	}

	[Fact]
	public void DifficultyRisesEveryTenSecondsOfGame()
	{
		// With no Spawner no bird can end the game, and 10.1 s of play crosses one rise, from 0.5
		// to 0.75.
		GameObject.Destroy(GameObject.Find("Spawner"));
		Do("click Play", "wait 10.1");
		Assert.Equal(0.75f, menuController.difficulty);
	}

	[Fact]
	public void CloudDriftsAndJumpsBackToItsStart()
	{
		Transform cloud = GameObject.Find("Cloud").transform;
		Do("click Play", "wait 1");
		// The cloud starts at x -3 and drifts right at 0.2 a second.
		Assert.InRange(cloud.position.x, -2.82f, -2.78f);
		cloud.position = new Vector3(3, 3, 0);
		Do("wait 0.02");
		// Reaching FINISH_POSITION at x 3 sends it back to -3, with at most one frame of drift.
		Assert.InRange(cloud.position.x, -3f, -2.99f);
	}

	[Fact]
	public void PauseResumeAndMainMenuFromPause()
	{
		Do("click Play", "key Escape");
		Assert.Equal("Game Paused | Score: 0 | Difficulty: 0.5 | [Resume] | [Main Menu]", Drawn());
		// The Menu key pauses as Escape does, and a focus message after Resume pauses the game
		// too.
		Do("click Resume", "key Menu");
		Assert.Equal("GAME_PAUSED", menuController.STATE);
		Do("click Resume", "focus");
		Assert.Equal("GAME_PAUSED", menuController.STATE);
		GameObject spawner = GameObject.Find("Spawner");
		menuController.SCORE = 3;
		menuController.difficulty = 1;
		menuController.birdsCrushed = 3;
		// Main Menu resets SCORE and difficulty, saves the crushed total and reloads the level, so
		// Spawner is a new object.
		Do("click Main Menu", "wait 0.02");
		Assert.Equal("MAIN_MENU", menuController.STATE);
		Assert.Equal(0, menuController.SCORE);
		Assert.Equal(0.5f, menuController.difficulty);
		Assert.Equal(3, PlayerPrefs.GetInt("totalBirdsCrushed"));
		Assert.NotSame(spawner, GameObject.Find("Spawner"));
	}

	[Fact]
	public void PausedGameStandsStill()
	{
		Do("click Play", "wait 1.1", "key Escape", "wait 0.02");
		float x = Birds()[0].position.x;
		Do("wait 12");
		// While paused, 12 s bring no second wave, no bird moves and difficulty stays at 0.5.
		Assert.Equal(6, Birds().Length);
		Assert.Equal(x, Birds()[0].position.x);
		Assert.Equal(0.5f, menuController.difficulty);
	}

	[Fact]
	public void GameOverSavesAndOffersTryAgainOrMainMenu()
	{
		menuController.birdsCrushed = 4;
		GameOver(2);
		Assert.Equal("Game Over! | Score: 2 | Difficulty: 0.5 | [Try Again] | [Main Menu]", Drawn());
		Assert.Equal(4, PlayerPrefs.GetInt("totalBirdsCrushed"));
		menuController.difficulty = 1;
		// Try Again starts a new game with SCORE and difficulty reset and no birds yet.
		Do("click Try Again", "wait 0.02");
		Assert.Equal("GAME", menuController.STATE);
		Assert.Equal(0, menuController.SCORE);
		Assert.Equal(0.5f, menuController.difficulty);
		Assert.Empty(Birds());
		GameOver(1);
		Do("click Main Menu", "wait 0.02");
		Assert.Equal("MAIN_MENU", menuController.STATE);
	}

	[Fact]
	public void AchievementTiersAreReportedAndShown()
	{
		// Each frame reports progress for the count it sees; the 1 and 10 tiers reach 100%, the
		// 100 tier reads 0%, and only these three are listed.
		menuController.birdsCrushed = 1;
		Do("wait 0.02");
		menuController.birdsCrushed = 10;
		Do("wait 0.02");
		menuController.birdsCrushed = 11;
		Do("click Achievements");
		Assert.Equal(1, Printed("ACHIEVEMENT_CRUSH_1: 100%"));
		Assert.Equal(1, Printed("ACHIEVEMENT_CRUSH_10: 100%"));
		Assert.Equal(1, Printed("ACHIEVEMENT_CRUSH_100: 0%"));
		Assert.Equal(3, Printed("Achievement "));
	}

	[Fact]
	public void ScoresShowTheBestReportedScore()
	{
		Do("click Scores");
		Assert.Equal(1, Printed("No score on LEADERBOARD_ID"));
		// Reaching game over reports SCORE, so 5 becomes the best score on the board.
		GameOver(5);
		Do("click Main Menu", "click Scores");
		Assert.Equal(1, Printed("Best score on LEADERBOARD_ID: 5"));
	}

	[Fact]
	public void InterstitialShowsOnEveryThirdPress()
	{
		// Try Again and Main Menu are two presses without an ad; Escape on the main menu is the
		// third, which shows the interstitial and sets adCounter back to 0.
		GameOver(0);
		Do("click Try Again");
		GameOver(0);
		Do("click Main Menu", "wait 0.02");
		Assert.Equal(0, Printed("Interstitial ad shows"));
		Do("key Escape");
		Assert.Equal(1, Printed("Interstitial ad shows"));
		Assert.Equal(0, menuController.adCounter);
	}

	[Fact]
	public void EscapeOnMainMenuQuits()
	{
		Do("key Escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void SavedTotalIsShownAfterARestart()
	{
		menuController.birdsCrushed = 7;
		Do("click Play", "key Escape", "click Main Menu");
		// Clearing values makes PlayerPrefs read PlayerPrefs.txt again as a new run would, and
		// Start then shows the saved 7.
		PlayerPrefs.values = null;
		menuController.birdsCrushed = 0;
		Program.Start();
		Assert.Contains("Birds Crushed: 7", Drawn());
		Assert.Equal(7, menuController.birdsCrushed);
	}
}
