/*
 * Drives the main menu scene. Start activates the Play Games platform, sums the saved star and
 * score arrays into two leaderboard totals, restores the volume and step settings from
 * preferences, and adds listeners that save each later change. Each frame, Update moves a
 * day-night cycle that rotates and dims the sun light and widens the camera's field of view until
 * a ready sign appears. Any key then reveals the main menu. Menus open and close through an
 * Animator "hide" bool, and Cancel and the button handlers all toggle that same bool. Other
 * handlers change the quality level, load scene 0 with a loadingScript target, or report totals to
 * leaderboards and achievements after signing in.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class menuscript : MonoBehaviour
{

	/// <summary>
	/// Fraction of a full day, from 0 to 1. Update advances it only while it is below 0.6, so the
	/// cycle stops soon after midday.
	/// </summary>
	[Range(0f, 1f)]
	public float currentTimeOfDay = 0;
	public Game game;
	/// <summary>
	/// With 120 seconds and a multiplier of 1, each second adds 1/120, so going from 0 to 0.6 takes
	/// about 72 seconds.
	/// </summary>
	public float secondsInFullDay = 120;
	[HideInInspector]
	public float timeMultiplier = 1f;
	public GameObject readySign;
	public GameObject mainMenu;
	public GameObject optionsMenu;
	public GameObject credits;
	public GameObject toggleQuit;
	public Light DayLight;
	/// <summary>
	/// This is true from Start until the first key press while the ready sign is visible. It
	/// controls both whether the ready sign shows and whether Cancel is handled.
	/// </summary>
	private bool showReady = false;
	public Material DaySky;
	public Slider[] soundControllers;
	public Toggle stepControl;
	public Image GPlay;
	public Text videoText;
	/// <summary>
	/// Captured in Start as the full brightness. UpdateSun scales this value rather than the
	/// light's current intensity, so the dimming never compounds from frame to frame.
	/// </summary>
	private float lightInitialIntensity;
	/// <summary>
	/// The score and star totals are summed once in Start. Progress saved later is not reflected
	/// until this menu starts again.
	/// </summary>
	private int leaderScore;
	private int leaderflame;

	void Start()
	{
		PlayGamesPlatform.Activate();

		int[] levelStars = PlayerPrefsX.GetIntArray("levelStars");
		int[] levelScores = PlayerPrefsX.GetIntArray("levelScores");
		for (var i = 0; i < levelStars.Length; i++)
		{
			leaderflame += levelStars[i];
		}
		for (var i = 0; i < levelScores.Length; i++)
		{
			leaderScore +=levelScores[i];
		}

		lightInitialIntensity = DayLight.intensity;
		RenderSettings.skybox = DaySky;
		// The camera starts narrow, and Update eases it out toward 60 degrees. The ready sign
		// appears once it reaches 55.
		Camera.main.fieldOfView = 30;
		showReady = true;
		game = GameObject.Find("GameManager").GetComponent<Game>();
		soundControllers[0].value = PlayerPrefs.GetFloat("music", 1.0f);
		// Music volume is applied to the first two child AudioSources of GameManager, so that
		// object needs at least two children with an AudioSource. The default is 1 when nothing is
		// saved.
		game.transform.GetChild(0).GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("music", 1f);
		game.transform.GetChild(1).GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("music", 1f);
		soundControllers[1].value = PlayerPrefs.GetFloat("sound", 1.0f);
		AudioListener.volume = PlayerPrefs.GetFloat("sound", 1f);
		game.SendMessage("PlayMusicClip", 1);
		stepControl.isOn = PlayerPrefsX.GetBool("step", false);
		// Shows the name of the current quality level, using the same lookup the quality buttons
		// use.
		videoText.text = QualitySettings.names[QualitySettings.GetQualityLevel()];
		// Each listener writes its value to preferences straight away, so settings persist without
		// a separate save step.
		stepControl.onValueChanged.AddListener(delegate
		{
			PlayerPrefsX.SetBool("step", stepControl.isOn);
		});
		soundControllers[0].onValueChanged.AddListener(delegate
		{
			game.transform.GetChild(0).GetComponent<AudioSource>().volume = soundControllers[0].value;
			game.transform.GetChild(1).GetComponent<AudioSource>().volume = soundControllers[0].value;
			PlayerPrefs.SetFloat("music", soundControllers[0].value);
		});
		soundControllers[1].onValueChanged.AddListener(delegate
		{
			AudioListener.volume = soundControllers[1].value;
			PlayerPrefs.SetFloat("sound", soundControllers[1].value);
		});
		// The GPlay icon is white when the user is signed in and black otherwise. GP() recolors it
		// after a later sign-in attempt.
		if (Social.localUser.authenticated)
		{
			GPlay.color = new Color(1, 1, 1, 1);
		}
		else
		{
			GPlay.color = new Color(0, 0, 0, 1);
		}
	}

	void Update()
	{
		if (currentTimeOfDay < 0.6f)
		{
			currentTimeOfDay += (Time.deltaTime / secondsInFullDay) * timeMultiplier;
		}
		UpdateSun();

		// Lerp with Time.deltaTime moves the view a fraction of the remaining gap each frame. For
		// example, at 30 with a deltaTime of 0.02, the next value is 30.6. Because the approach to
		// 60 is asymptotic, the 55 cutoff is what stops it.
		if (Camera.main.fieldOfView < 55)
		{
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60, Time.deltaTime);
		}
		if (Camera.main.fieldOfView >= 55 && showReady)
		{
			readySign.SetActive(true);
		}
		else
		{
			readySign.SetActive(false);
		}
		// A key press clears showReady. This hides the sign on the next frame and enables Cancel.
		if (readySign.activeSelf && Input.anyKey)
		{
			showReady = false;
			mainMenu.SetActive(true);
			mainMenu.GetComponent<Animator>().SetBool("hide", false);
		}
		// Cancel first hides a visible main menu and shows the quit prompt by scaling toggleQuit
		// to one. Otherwise it returns from a visible options menu to the main menu. In any other
		// state it does nothing.
		if ((Input.GetButtonDown("Cancel")) && !showReady)
		{
			if (!mainMenu.GetComponent<Animator>().GetBool("hide"))
			{
				mainMenu.GetComponent<Animator>().SetBool("hide", true);
				toggleQuit.transform.localScale = Vector3.one;
			}
			else if (!optionsMenu.GetComponent<Animator>().GetBool("hide"))
			{
				optionsMenu.GetComponent<Animator>().SetBool("hide", true);
				mainMenu.GetComponent<Animator>().SetBool("hide", false);
			}
		}
	}

	public void Play()
	{
		game.PlayButtonSound();
		// GetInt returns 0 for a missing key. The very first play therefore sets the flag and
		// chooses story movie 0 with load target 3, and later plays choose target 4. Both paths
		// load scene 0.
		if (PlayerPrefs.GetInt("story") == 0)
		{
			PlayerPrefs.SetInt("story",1);
			storyScript.movie = 0;
			loadingScript.whatToLoad = 3;
			Application.LoadLevel(0);
		}
		else
		{
			loadingScript.whatToLoad = 4;
		}
		Application.LoadLevel(0);
	}

	public void Options()
	{
		game.PlayButtonSound();
		optionsMenu.SetActive(true);
		optionsMenu.GetComponent<Animator>().SetBool("hide", false);
		mainMenu.GetComponent<Animator>().SetBool("hide", true);
	}

	public void GreaterQuality()
	{
		// The level is raised only from 4 or below, so the highest level this sets is 5. The true
		// argument also applies expensive changes.
		if (QualitySettings.GetQualityLevel() <= 4)
		{
			QualitySettings.SetQualityLevel(QualitySettings.GetQualityLevel() + 1,true);
			videoText.text = QualitySettings.names[QualitySettings.GetQualityLevel()];
			game.PlayButtonSound();
		}
	}
	public void LowerQuality()
	{
		// The level is lowered only from 1 or above, so it never goes below 0.
		if (QualitySettings.GetQualityLevel() >= 1)
		{
			QualitySettings.SetQualityLevel(QualitySettings.GetQualityLevel() - 1,true);
			videoText.text = QualitySettings.names[QualitySettings.GetQualityLevel()];
			game.PlayButtonSound();
		}
	}

	public void Back()
	{
		game.PlayButtonSound();
		optionsMenu.GetComponent<Animator>().SetBool("hide", true);
		mainMenu.GetComponent<Animator>().SetBool("hide", false);
	}

	public void Credits()
	{
		game.PlayButtonSound();
		mainMenu.GetComponent<Animator>().SetBool("hide", true);
		// The credits prefab becomes a child of this object, 1.5 units in front along local z. The
		// main menu stays hidden, and nothing here shows it again.
		GameObject cred = Instantiate(credits, Vector3.zero, Quaternion.identity);
		cred.transform.parent = transform;
		cred.transform.localPosition = new Vector3(0, 0, 1.5f);
		cred.transform.localRotation = Quaternion.identity;
	}

	public void ShowRank()
	{
		// If the user is not signed in, reporting waits for sign-in to succeed. If sign-in fails,
		// nothing is reported or shown. The results of the score reports are ignored.
		if (!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate((bool success) =>
			   {
				   if (success)
				   {
					   Social.ReportScore(leaderScore, "YOUR_LEADERBOARD_SCORES_ID", (bool success1) => { });
					   Social.ReportScore(leaderflame, "YOUR_LEADERBOARD_FLAMES_ID", (bool success2) => { });
					   Social.ShowLeaderboardUI();
				   }
			   });
		}
		else
		{
			Social.ReportScore(leaderScore, "YOUR_LEADERBOARD_SCORES_ID", (bool success1) => { });
			Social.ReportScore(leaderflame, "YOUR_LEADERBOARD_FLAMES_ID", (bool success2) => { });
			Social.ShowLeaderboardUI();
		   
		}
	}

	public void GP()
	{
		// Only recolors the icon, white on success and black on failure. Nothing is reported.
		Social.localUser.Authenticate((bool success) =>
		{
			if (success)
			{
				GPlay.color = new Color(1, 1, 1, 1);

			}
			else
			{
				GPlay.color = new Color(0, 0, 0, 1);
			}
		});

	}
	
	public void Achievements()
	{
		if (!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate((bool success) =>
			{
				if (success)
				{
					// The thresholds are cumulative. For example, 65 stars unlock the 20 and 60
					// achievements but not the 100 one. A progress value of 100 marks each
					// achievement complete.
					if (leaderflame >= 20)
					{
						Social.ReportProgress("YOUR_ACHIEVEMENT_20_FLAMES_ID", 100,
							                      (bool success1) => { });
					}
					if (leaderflame >= 60)
					{
						Social.ReportProgress("YOUR_ACHIEVEMENT_60_FLAMES_ID", 100,
							                      (bool success2) => { });
					}
					if (leaderflame >= 100)
					{
						Social.ReportProgress("YOUR_ACHIEVEMENT_100_FLAMES_ID", 100,
							                      (bool success3) => { });
					}
					if (leaderScore >= 1000)
					{
						Social.ReportProgress("YOUR_ACHIEVEMENT_1000_POINTS_ID", 100,
							                      (bool success4) => { });
					}
					if (leaderScore >= 3000)
					{
						Social.ReportProgress("YOUR_ACHIEVEMENT_3000_POINTS_ID", 100,
							                      (bool success5) => { });
					}
					if (leaderScore >= 7000)
					{
						Social.ReportProgress("YOUR_ACHIEVEMENT_7000_POINTS_ID", 100,
							                      (bool success6) => { });
					}
					Social.ShowAchievementsUI();
				}
			});
		}
		else
		{
			if (leaderflame >= 20)
			{
				Social.ReportProgress("YOUR_ACHIEVEMENT_20_FLAMES_ID", 100,
					                      (bool success1) => { });
			}
			if (leaderflame >= 60)
			{
				Social.ReportProgress("YOUR_ACHIEVEMENT_60_FLAMES_ID", 100,
					                      (bool success2) => { });
			}
			if (leaderflame >= 100)
			{
				Social.ReportProgress("YOUR_ACHIEVEMENT_100_FLAMES_ID", 100,
					                      (bool success3) => { });
			}
			if (leaderScore >= 1000)
			{
				Social.ReportProgress("YOUR_ACHIEVEMENT_1000_POINTS_ID", 100,
					                      (bool success4) => { });
			}
			if (leaderScore >= 3000)
			{
				Social.ReportProgress("YOUR_ACHIEVEMENT_3000_POINTS_ID", 100,
					                      (bool success5) => { });
			}
			if (leaderScore >= 7000)
			{
				Social.ReportProgress("YOUR_ACHIEVEMENT_7000_POINTS_ID", 100,
					                      (bool success6) => { });
			}
			Social.ShowAchievementsUI();
		}
	}

	public void YesQuit()
	{
		game.PlayButtonSound();
		Application.Quit();
	}

	public void NoQuit()
	{
		game.PlayButtonSound();
		toggleQuit.transform.localScale = Vector3.zero;
		mainMenu.GetComponent<Animator>().SetBool("hide", false);
	}

	void UpdateSun()
	{
		// The sun's pitch is t*360-90. So 0.25 puts it at 0 degrees on the horizon and 0.5 puts it
		// at 90 degrees overhead.
		DayLight.transform.localRotation = Quaternion.Euler((currentTimeOfDay * 360f) - 90, 170, 0);

		float intensityMultiplier = 1;
		// The light is off outside the window from 0.23 to 0.75. It ramps over 0.02 with a slope
		// of 50, so 0.24 gives 0.5 going up and 0.74 gives 0.5 coming down.
		if (currentTimeOfDay <= 0.23f || currentTimeOfDay >= 0.75f)
		{
			intensityMultiplier = 0;
		}
		else if (currentTimeOfDay <= 0.25f)
		{
			intensityMultiplier = Mathf.Clamp01((currentTimeOfDay - 0.23f) * 50);
		}
		else if (currentTimeOfDay >= 0.73f)
		{
			intensityMultiplier = Mathf.Clamp01(1 - ((currentTimeOfDay - 0.73f) * 50));
		}

		DayLight.intensity = lightInitialIntensity * intensityMultiplier;
	}
}
