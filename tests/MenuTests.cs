/*
 * Plays the loader, menu and story scenes (0, 1 and 3) through clicks, keys, sliders, a toggle and
 * the cancel action. MainMenu starts scene 1 with an optional before action, runs the 3-second
 * intro and presses a key, so each of its tests begins at the main menu. Hidden reads a panel's
 * "hide" Animator flag. Output captures what the Play Games sign-in and reports print.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static void MainMenu (System.Action before = null)
	{
		Play.Start (1, before);
		Engine.Run (3);
		Player.Run ("key");
	}

	[Fact]
	public void TheLoaderLoadsTheMenu ()
	{
		// whatToLoad is a static set before the start, so the loader scene, 0, reads it and loads
		// scene 1.
		loadingScript.whatToLoad = 1;
		Play.Start (0);
		Engine.Run (0.1f);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void TheIntroWidensTheViewShowsTheReadySignAndAnyKeyBringsTheMenu ()
	{
		Play.Start (1);
		Engine.Run (3);
		Assert.True (Camera.main.fieldOfView >= 55);
		Assert.NotNull (GameObject.Find ("ReadySign"));
		Player.Run ("key");
		Engine.Frame ();
		Assert.Null (GameObject.Find ("ReadySign"));
		Assert.False (Play.Hidden ("MainMenu"));
	}

	[Fact]
	public void PlayShowsStoryPartOneFirstAndLaterHeadsForTheMap ()
	{
		MainMenu ();
		Player.Run ("click Play");
		Engine.Run (0.1f);
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (1, PlayerPrefs.GetInt ("story"));
		Assert.Equal (0, storyScript.movie);

		MainMenu (() => PlayerPrefs.SetInt ("story", 1));
		Player.Run ("click Play");
		// Read straight after the click, with no game time run: when story is already 1, Play
		// heads for the map, scene 4, instead of the story.
		Assert.Equal (4, loadingScript.whatToLoad);
	}

	[Fact]
	public void OptionsApplyAndSaveAndQualityStopsAtItsBounds ()
	{
		MainMenu ();
		Player.Run ("click Options");
		Player.Run ("slide Music 0.4");
		Player.Run ("slide Sound 0.3");
		Player.Run ("toggle Step");
		Assert.Equal (0.4f, Play.Get<AudioSource> ("AmbienceSource").volume);
		Assert.Equal (0.4f, PlayerPrefs.GetFloat ("music"));
		Assert.Equal (0.3f, AudioListener.volume);
		Assert.Equal (0.3f, PlayerPrefs.GetFloat ("sound"));
		Assert.True (PlayerPrefsX.GetBool ("step", false));
		// Seven clicks are more than are needed to cross all six names, so the level must stop at
		// 5, Fantastic, and afterwards at 0, Fastest.
		for (int i = 0; i < 7; i++)
		{
			Player.Run ("click QualityUp");
		}
		Assert.Equal (5, QualitySettings.GetQualityLevel ());
		Assert.Equal ("Fantastic", Play.Get<Text> ("Quality").text);
		for (int i = 0; i < 7; i++)
		{
			Player.Run ("click QualityDown");
		}
		Assert.Equal ("Fastest", Play.Get<Text> ("Quality").text);
		Player.Run ("click Back");
		Assert.True (Play.Hidden ("OptionsMenu"));
		Assert.False (Play.Hidden ("MainMenu"));
	}

	[Fact]
	public void TheCreditsEndOnAKeyOrAfterThirtySecondsAndTheMenuReturns ()
	{
		MainMenu ();
		Player.Run ("click Credits");
		Engine.Run (1);
		Assert.True (Play.Hidden ("MainMenu"));
		Player.Run ("key");
		Assert.Null (GameObject.Find ("Credits(Clone)"));
		Assert.False (Play.Hidden ("MainMenu"));

		Player.Run ("click Credits");
		// The first key ends the credits at once; here they are still shown after 29 seconds and
		// gone after 1.5 more.
		Engine.Run (29);
		Assert.NotNull (GameObject.Find ("Credits(Clone)"));
		Engine.Run (1.5f);
		Assert.Null (GameObject.Find ("Credits(Clone)"));
		Assert.False (Play.Hidden ("MainMenu"));
	}

	[Fact]
	public void CancelShowsTheQuitPromptNoHidesItYesQuitsAndCancelLeavesOptions ()
	{
		MainMenu ();
		Player.Run ("click Options");
		Player.Run ("cancel");
		Assert.True (Play.Hidden ("OptionsMenu"));
		Assert.False (Play.Hidden ("MainMenu"));
		// The first cancel only leaves Options; the second, at the main menu, opens the quit
		// prompt at a scale of one, and No hides it at a scale of zero.
		Player.Run ("cancel");
		Assert.Equal (Vector3.one, GameObject.Find ("QuitPrompt").transform.localScale);
		Player.Run ("click No");
		Assert.Equal (Vector3.zero, GameObject.Find ("QuitPrompt").transform.localScale);
		Assert.False (Play.Hidden ("MainMenu"));
		Player.Run ("click Yes");
		Assert.True (Engine.Stopped);
	}

	[Fact]
	public void GPSignsInAndTurnsTheIconWhite ()
	{
		MainMenu ();
		Assert.Equal (new Color (0, 0, 0), Play.Get<Image> ("GP").color);
		Player.Run ("click GP");
		Assert.Equal (new Color (1, 1, 1), Play.Get<Image> ("GP").color);
		// The click must have replaced Social.Active, since the default Local's authenticated is
		// always false.
		Assert.True (Social.localUser.authenticated);
	}

	static void Saved ()
	{
		// Scores sum to 1000 + 2100 = 3100 and stars to 3 + 22 = 25, the totals that Rank reports.
		// Achievements expects 25 to reach 20 flames but not 60, and 3100 to reach 3000 points but
		// not 7000.
		PlayerPrefsX.SetIntArray ("levelScores", new[] { 1000, 2100 });
		PlayerPrefsX.SetIntArray ("levelStars", new[] { 3, 22 });
	}

	[Fact]
	public void RankSignsInAndReportsTheSummedScoresAndStars ()
	{
		MainMenu (Saved);
		string output = Play.Output (() => Player.Run ("click Rank"));
		Assert.Contains ("Play Games: score 3100 to YOUR_LEADERBOARD_SCORES_ID", output);
		Assert.Contains ("Play Games: score 25 to YOUR_LEADERBOARD_FLAMES_ID", output);
		Assert.Contains ("Play Games: leaderboards shown", output);
	}

	[Fact]
	public void AchievementsReportOnlyTheThresholdsReached ()
	{
		MainMenu (Saved);
		string output = Play.Output (() => Player.Run ("click Achievements"));
		Assert.Contains ("YOUR_ACHIEVEMENT_20_FLAMES_ID 100", output);
		Assert.Contains ("YOUR_ACHIEVEMENT_3000_POINTS_ID 100", output);
		Assert.DoesNotContain ("YOUR_ACHIEVEMENT_60_FLAMES_ID", output);
		Assert.DoesNotContain ("YOUR_ACHIEVEMENT_7000_POINTS_ID", output);
		Assert.Contains ("Play Games: achievements shown", output);
	}

	[Fact]
	public void TheStoryHidesTheOtherCutsceneShowsSkipOnAKeyAndEndsOnItsTimer ()
	{
		storyScript.movie = 0;
		Play.Start (3);
		Engine.Run (0.1f);
		Assert.Null (GameObject.Find ("story_2"));
		Assert.NotNull (GameObject.Find ("cinematic_texture"));
		Player.Run ("key");
		Assert.NotNull (GameObject.Find ("Skip"));
		// Skip is gone within 5.1 seconds; 110 seconds later the story asks for the map, scene 4,
		// which loads within the next 0.1 seconds.
		Engine.Run (5.1f);
		Assert.Null (GameObject.Find ("Skip"));
		Engine.Run (110);
		Assert.Equal (4, loadingScript.whatToLoad);
		Engine.Run (0.1f);
		Assert.Equal (4, Application.loadedLevel);
	}
}
