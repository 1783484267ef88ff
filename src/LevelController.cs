using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scene's controller: builds the LevelGrid from the level file, walks the sheep while an
/// arrow is held, shows the score, time and panels, and saves a win.
/// </summary>
public class LevelController : MonoBehaviour
{
	public static LevelGrid level;
	public static ParticleSystem playerParticles;
	/// <summary>The level file's letters, in CubeType order.</summary>
	public const string Letters = "RGBYCMOx-.o@P";

	public Text scoreText;
	public Text timeText;
	public GameObject warningSign;
	public GameObject undoButton;
	public GameObject winPanel;
	public Text winScore;
	public GameObject[] winStars;
	public GameObject losePanel;
	private int levelNumber;
	private int seconds;
	private bool step;
	private int held = -1;
	private bool stepped;
	private bool saved;

	void Start()
	{
		levelNumber = PlayerPrefs.GetInt("level", 1);
		step = PlayerPrefsX.GetBool("step", false);
		level = gameObject.AddComponent<LevelGrid>();
		ButtonEvents.ButtonDown += ArrowDown;
		ButtonEvents.ButtonUp += ArrowUp;

		// The level's block: "level N SECONDS", its 8 rows from y = 0, then spawn and bad lines.
		string[] lines = (Resources.Load("levels") as TextAsset).text.Split('\n');
		int at = System.Array.FindIndex(lines, l => l.StartsWith("level " + levelNumber + " "));
		seconds = int.Parse(lines[at].Trim().Split(' ')[2]);
		int row = 0;
		for (int i = at + 1; i < lines.Length && !lines[i].StartsWith("level"); i++)
		{
			string[] words = lines[i].Trim().Split(' ');
			if (words[0] == "spawn")
			{
				level.spawnList.Add(words.Length > 3
					? new SpawnObject(int.Parse(words[1]), int.Parse(words[2]), (CubeType)System.Enum.Parse(typeof(CubeType), words[3]), false)
					: new SpawnObject(int.Parse(words[1]), int.Parse(words[2])));
			}
			else if (words[0] == "bad")
			{
				level.badMoveList.Add(words[1] + ";" + words[2]);
			}
			else if (words[0] != "")
			{
				level.SetLine(row++, System.Array.ConvertAll(words[0].ToCharArray(), c => (CubeType)Letters.IndexOf(c)));
			}
		}
		level.InitialiseBoard();
		level.LevelStart(seconds);
	}

	void Update()
	{
		scoreText.text = level.Score.ToString();
		timeText.text = ((int)level.LevelTimer).ToString();
		undoButton.SetActive(level.undoPossible);
		if (level.Win)
		{
			// LevelGrid adds the time bonus on the frame of the win, then zeroes the timer.
			if (!saved && !level.noTimer && level.LevelTimer == 0)
			{
				SaveWin();
			}
		}
		else if (level.LevelEnd)
		{
			losePanel.SetActive(true);
		}
		else if (held >= 0 && level.Player != null && !level.pause && !(step && stepped))
		{
			// A cube still moving refuses, so a held arrow walks on once each move ends.
			bool warning;
			bool moved = level.Player.GetComponent<Cube>().Move((MoveDirection)held, CubeType.Player, out warning);
			stepped |= moved;
			if (moved || warning)
			{
				warningSign.SetActive(warning);
			}
		}
	}

	void ArrowDown(int dir)
	{
		held = dir;
		stepped = false;
	}

	void ArrowUp()
	{
		held = -1;
	}

	void SaveWin()
	{
		saved = true;
		// Stars by the share of the level's time left; an untimed level always gives 3.
		int stars = seconds == 0 || level.endTimer * 3 >= seconds * 2 ? 3 : level.endTimer * 3 >= seconds ? 2 : 1;
		int[] levelScores = PlayerPrefsX.GetIntArray("levelScores");
		int[] levelStars = PlayerPrefsX.GetIntArray("levelStars");
		System.Array.Resize(ref levelScores, 40);
		System.Array.Resize(ref levelStars, 40);
		levelScores[levelNumber - 1] = Mathf.Max(levelScores[levelNumber - 1], level.Score);
		levelStars[levelNumber - 1] = Mathf.Max(levelStars[levelNumber - 1], stars);
		PlayerPrefsX.SetIntArray("levelScores", levelScores);
		PlayerPrefsX.SetIntArray("levelStars", levelStars);
		PlayerPrefsX.SetVector2(levelNumber.ToString(), new Vector2(levelStars[levelNumber - 1], 1));
		string next = (levelNumber + 1).ToString();
		PlayerPrefsX.SetVector2(next, new Vector2(PlayerPrefsX.GetVector2(next, Vector2.zero).x, 1));

		winPanel.SetActive(true);
		winScore.text = level.Score.ToString();
		for (int i = 0; i < stars; i++)
		{
			winStars[i].SetActive(true);
		}
	}

	public void Undo()
	{
		level.Undo();
	}

	public void Pause()
	{
		level.pause = !level.pause;
	}

	/// <summary>After a win this plays the next level, since LevelGrid has moved "level" on.</summary>
	public void Replay()
	{
		Leave(2);
	}

	public void Back()
	{
		Leave(4);
	}

	void Leave(int scene)
	{
		ButtonEvents.ResetEvents();
		loadingScript.whatToLoad = scene;
		Application.LoadLevel(0);
	}
}
