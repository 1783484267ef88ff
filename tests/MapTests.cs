/*
 * Plays the map scene, scene 4. Map starts it with an optional before action, which seeds
 * PlayerPrefs after they are cleared and before boot, and runs 0.1 seconds. Shown reports whether
 * a child of a "Level N" object, or a star under that child, is active. Scene changes are read
 * from Application.loadedLevel after a click and another 0.1 seconds.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
	static void Map (System.Action before = null)
	{
		Play.Start (4, before);
		Engine.Run (0.1f);
	}

	/// <summary>
	/// A star of -1, the default, checks the child itself; any other value checks that child's
	/// child.
	/// </summary>
	static bool Shown (string level, int child, int star = -1)
	{
		Transform t = GameObject.Find ("Level " + level).transform.GetChild (child);
		return (star < 0 ? t : t.GetChild (star)).gameObject.activeSelf;
	}

	[Fact]
	public void TheMapSumsTheSavedLevelsShowsLocksAndStarsAndReportsTheThresholdsReached ()
	{
		// The stars sum to 3 + 20 = 23 and the scores to 60 + 1000 = 1060, the Soul and Score
		// texts; 23 passes the 20-star threshold but not 60, and 1060 passes 1000 but not 3000.
		// Play Games is activated and signed in first so the reports are printed.
		Play.Start (4, () =>
		{
			PlayerPrefsX.SetIntArray ("levelStars", new[] { 3, 20 });
			PlayerPrefsX.SetIntArray ("levelScores", new[] { 60, 1000 });
			PlayerPrefsX.SetVector2 ("2", new Vector2 (2, 1));
			PlayerPrefsX.SetVector2 ("3", new Vector2 (0, 1));
			PlayerPrefsX.SetVector2 ("21", new Vector2 (3, 1));
		});
		PlayGamesPlatform.Activate ().localUser.Authenticate (success => { });
		string output = Play.Output (() => Engine.Run (0.1f));
		Assert.Equal ("23", Play.Get<Text> ("Soul").text);
		Assert.Equal ("1060", Play.Get<Text> ("Score").text);
		Assert.True (Play.Get<Button> ("1").enabled);
		Assert.False (Shown ("1", 2));
		Assert.True (Shown ("2", 1, 1));
		Assert.False (Shown ("2", 1, 2));
		Assert.False (Play.Get<Button> ("4").enabled);
		Assert.True (Shown ("4", 2));
		Assert.NotNull (GameObject.Find ("Part2"));
		Assert.Contains ("ACHIEVEMENT_ID_STARS_20 100", output);
		Assert.Contains ("ACHIEVEMENT_ID_SCORE_1000 100", output);
		Assert.DoesNotContain ("ACHIEVEMENT_ID_STARS_60", output);
		Assert.DoesNotContain ("ACHIEVEMENT_ID_SCORE_3000", output);

		// Level 4's button is disabled, so the click leaves the map, scene 4, loaded.
		Player.Run ("click 4");
		Engine.Run (0.1f);
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void SelectingALevelLoadsTheLevelScene ()
	{
		Map (() => PlayerPrefsX.SetVector2 ("3", new Vector2 (0, 1)));
		Player.Run ("click 3");
		Engine.Run (0.1f);
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (3, PlayerPrefs.GetInt ("level"));
	}

	[Fact]
	public void LevelFortyWithStoryStateOnePlaysStoryPartTwoFirst ()
	{
		Map (() =>
		{
			PlayerPrefsX.SetVector2 ("40", new Vector2 (0, 1));
			PlayerPrefs.SetInt ("story", 1);
		});
		Player.Run ("click 40");
		Engine.Run (0.1f);
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (1, storyScript.movie);
		Assert.Equal (2, PlayerPrefs.GetInt ("story"));
	}

	[Fact]
	public void BackAndCancelLeadToTheMenu ()
	{
		Map ();
		Player.Run ("click Back");
		Engine.Run (0.1f);
		Assert.Equal (1, Application.loadedLevel);

		Map ();
		Player.Run ("cancel");
		Engine.Run (0.1f);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void ADragMovesTheCameraWithinItsBounds ()
	{
		Map ();
		// A drag far off clamps the camera to x 10 and z 1.5; a diagonal drag moves it equally in
		// x and z, to three decimals.
		Player.Run ("touch -1000 -1000");
		Vector3 camera = Camera.main.transform.position;
		Assert.Equal (10, camera.x);
		Assert.Equal (1.5f, camera.z);

		Map ();
		Player.Run ("touch 0 0");
		camera = Camera.main.transform.position;
		Player.Run ("touch 10 10");
		Vector3 moved = camera - Camera.main.transform.position;
		Assert.Equal (moved.x, moved.z, 3);
	}
}
