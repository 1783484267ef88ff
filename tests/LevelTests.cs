/*
 * Plays the level scene, scene 2, the way a player does. Board builds a one-level file and
 * registers it as the "levels" text asset inside Play.Start's before step, which runs after
 * PlayerPrefs are cleared and before boot, then runs 3.1 seconds of game time. Step presses and
 * releases arrows. The checks read the static LevelController.level, its instancesMatrix through
 * At, the saved PlayerPrefs and which named objects can be found. Every test restarts from cleared
 * PlayerPrefs, and one test may start several boards in turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>Plays a one-level file of the rows given (y = 0 first, the rest Nothing) until the sheep is on the board.</summary>
	static LevelGrid Board (string rows, int seconds = 0, string extra = "", System.Action before = null)
	{
		string[] board = rows.Split ('\n');
		Play.Start (2, () =>
		{
			// The text is a header "level 1 {seconds}", then eight rows, then the extra line:
			// ".PRR...." becomes that row plus seven rows of "--------". More than eight rows
			// makes the Repeat count negative, and Enumerable.Repeat throws.
			Engine.Register ("levels", new TextAsset ($"level 1 {seconds}\n{string.Join ("\n", board.Concat (Enumerable.Repeat ("--------", 8 - board.Length)))}\n{extra}\n"));
			before?.Invoke ();
		});
		Engine.Run (3.1f);
		return LevelController.level;
	}

	/// <summary>
	/// Releasing each arrow keeps it to one move, where a held arrow walks on, and the one second
	/// lets the move end before the next arrow. In the Undo test, three Rights take the sheep from
	/// x 0 to 3 and push the piece from 2 to 4, and Undo returns them to 2 and 3.
	/// </summary>
	static void Step (params string[] arrows)
	{
		foreach (string arrow in arrows)
		{
			Player.Run ("press arrow" + arrow);
			Player.Run ("release arrow" + arrow);
			Engine.Run (1);
		}
	}

	/// <summary>
	/// x is the column and y the row, with y = 0 being the first row given to Board.
	/// </summary>
	static CubeType At (int x, int y) => LevelController.level.instancesMatrix[x, y].GetComponent<Cube> ().Type;
	static bool Shown (string name) => GameObject.Find (name) != null;

	[Fact]
	public void WinningLevelOneSavesItsScoreStarsAndUnlocksLevelTwo ()
	{
		Play.Start (2);
		Engine.Run (3.1f);
		Step ("Up", "Right", "Right", "Right", "Down", "Left", "Left", "Left");
		Assert.True (LevelController.level.Win);
		Assert.True (Shown ("WinPanel"));
		Assert.Equal (new[] { 60 }, PlayerPrefsX.GetIntArray ("levelScores").Take (1));
		Assert.Equal (new[] { 3, 0 }, PlayerPrefsX.GetIntArray ("levelStars").Take (2));
		Assert.Equal (new Vector2 (3, 1), PlayerPrefsX.GetVector2 ("1", Vector2.zero));
		Assert.Equal (new Vector2 (0, 1), PlayerPrefsX.GetVector2 ("2", Vector2.zero));
		Assert.Equal (2, PlayerPrefs.GetInt ("level"));
	}

	[Fact]
	public void AMergeRaisesTheColoursValueAndTwoDifferentPiecesDoNotMove ()
	{
		var level = Board (".PRR....");
		Step ("Right");
		Assert.Equal (11, level.Scores[CubeType.Red]);
		Assert.Equal (CubeType.Player, At (2, 0));
		Assert.Single (GameObject.FindGameObjectsWithTag ("BoardPiece"));

		Board (".PRG....");
		Step ("Right");
		Assert.Equal (CubeType.Red, At (2, 0));
		Assert.Equal (CubeType.Green, At (3, 0));
	}

	[Fact]
	public void ThePortalRefusesAColourWithTwoPiecesAndABrokenPieceAndTakesTheLastPiece ()
	{
		// From (2,0) the walk goes up, left twice and down to (0,0), so the final Right pushes the
		// piece at (1,0) towards (2,0).
		string[] around = { "Up", "Left", "Left", "Down", "Right" };
		Board (".RP.R...\n........");
		Step (around);
		Assert.Equal (CubeType.Red, At (1, 0));
		Assert.True (Shown ("WarningSign"));

		Board (".xP.....\n........");
		Step (around);
		Assert.Equal (CubeType.Broken, At (1, 0));
		Assert.True (Shown ("WarningSign"));

		var level = Board (".RP.....\n........");
		Step (around);
		Assert.Equal (10, level.Score);
		Assert.True (GameObject.Find ("TreeRed").GetComponent<tree> ().Grow);
		Assert.False (GameObject.Find ("TreeGreen").GetComponent<tree> ().Grow);
		Engine.Run (4);
		Assert.NotNull (GameObject.Find ("grass(Clone)"));
	}

	[Fact]
	public void AHoleEndsTheLevelForAColourPieceOrTheSheepButNotForABrokenPiece ()
	{
		var level = Board (".PRo....");
		Step ("Right");
		Assert.True (level.LevelEnd);
		Assert.True (Shown ("LosePanel"));

		level = Board (".Po.....");
		Step ("Right");
		Assert.True (level.LevelEnd);

		level = Board (".Pxo....");
		Step ("Right");
		Assert.False (level.LevelEnd);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("BoardPiece"));
	}

	[Fact]
	public void ABadCellWarns ()
	{
		Board (".PR.....", 0, "bad 3 0");
		Step ("Right");
		Assert.True (Shown ("WarningSign"));
	}

	[Fact]
	public void UndoBringsBackTheLastPushedPieceAndTheSheep ()
	{
		Board ("P.R.....");
		Step ("Right", "Right", "Right");
		Assert.True (Shown ("Undo"));
		Player.Run ("click Undo");
		Assert.Equal (CubeType.Red, At (3, 0));
		Assert.Equal (CubeType.Player, At (2, 0));
		Assert.Equal (2, Mathf.RoundToInt (LevelController.level.Player.transform.position.x));
	}

	[Fact]
	public void PauseHoldsTheTimerWhichEndsATimedLevelAtZero ()
	{
		// While paused, ten seconds pass without the 5-second limit ending the level, and the
		// arrow leaves the sheep at x 0; after unpausing, 5.5 seconds are enough to end it.
		var level = Board ("P.......", 5);
		Player.Run ("click Pause");
		Engine.Run (10);
		Assert.False (level.LevelEnd);
		Step ("Right");
		Assert.Equal (0, Mathf.RoundToInt (level.Player.transform.position.x));
		Player.Run ("click Pause");
		Engine.Run (5.5f);
		Assert.True (level.LevelEnd);
		Assert.True (Shown ("LosePanel"));
	}

	[Fact]
	public void ATimedWinGivesStarsByTheTimeLeft ()
	{
		Board (".RP.....\n........", 30);
		Engine.Run (10);
		Step ("Up", "Left", "Left", "Down", "Right", "Right");
		Assert.Equal (new[] { 2 }, PlayerPrefsX.GetIntArray ("levelStars").Take (1));
		Assert.True (Shown ("Star2"));
		Assert.False (Shown ("Star3"));
	}

	[Fact]
	public void ASpawnFillsAnEmptySpawnCell ()
	{
		Board ("P....R..", 60, "spawn 3 0 Green");
		Engine.Run (10.5f);
		Assert.Equal (CubeType.Green, At (3, 0));
	}

	[Fact]
	public void AHeldArrowWalksOnAndWithStepOnMovesOneCell ()
	{
		var level = Board ("P.......");
		Player.Run ("press arrowRight");
		Engine.Run (3);
		Assert.True (level.Player.transform.position.x >= 3);

		// The step flag is set in the before action, after the clearing, so it is in force at
		// boot; the same 3-second hold then moves just one cell.
		level = Board ("P.......", 0, "", () => PlayerPrefsX.SetBool ("step", true));
		Player.Run ("press arrowRight");
		Engine.Run (3);
		Assert.Equal (1, Mathf.RoundToInt (level.Player.transform.position.x));
	}
}
