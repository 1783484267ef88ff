/*
 * Drives the level map: Start totals the saved stars and scores, shows them, finds the map marker
 * of the current level and reports reached achievements, and Update eases the camera toward that
 * marker until the first touch, after which touches pan it. The button handlers set the static
 * loadingScript.whatToLoad, and storyScript.movie for story replays, then reload scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSelector : MonoBehaviour {
    [HideInInspector]
    public Game game;
    public Text Score;
    public Text Soul;
    int scores;
    int stars;
    int[] levelStars;
    int[] levelScores;
    Vector3 latestLevel;
    float dragSpeed = 10.0f;
    float x;
    float z;
    bool swiped = false;
	public GameObject part2;

	void Start () {
                    // The story part 2 area is shown only once level 21 is unlocked: the saved
                    // Vector2 under key "21" has y equal to 1.
                    if (PlayerPrefsX.GetVector2("21", new Vector2(0,0)).y == 1)
                {
                    part2.SetActive(true);
                }

		levelStars = PlayerPrefsX.GetIntArray("levelStars");
		levelScores = PlayerPrefsX.GetIntArray("levelScores");

		for(int i = 0; i < levelStars.Length; i++){
			stars += levelStars[i];
		}

		Soul.text = stars.ToString();

		for(int i = 0; i < levelScores.Length; i++){
			scores += levelScores[i];
		}

		Score.text = scores.ToString();

		game = GameObject.Find("GameManager").GetComponent<Game>();
		// Markers are scene objects named by level number; saved levels of 40 or more all use
		// marker 40.
		if (PlayerPrefs.GetInt("level", 1) < 40)
        {
            latestLevel = GameObject.Find(PlayerPrefs.GetInt("level", 1).ToString()).transform.position;
        }else
        {
            latestLevel = GameObject.Find("40").transform.position;           
        }
          // Each reached threshold is reported as complete every time the map opens; the results
          // are ignored.
          if (Social.localUser.authenticated){

            if (stars >= 20) { Social.ReportProgress("ACHIEVEMENT_ID_STARS_20", 100.0, (bool success1) => {}); }
            if (stars >= 60) { Social.ReportProgress("ACHIEVEMENT_ID_STARS_60", 100.0, (bool success2) => {}); }
            if (stars >= 100) { Social.ReportProgress("ACHIEVEMENT_ID_STARS_100", 100.0, (bool success3) => {}); }

            if (scores >= 1000) { Social.ReportProgress("ACHIEVEMENT_ID_SCORE_1000", 100.0, (bool success4) => {}); }
            if (scores >= 3000) { Social.ReportProgress("ACHIEVEMENT_ID_SCORE_3000", 100.0, (bool success5) => {}); }
            if (scores >= 7000) { Social.ReportProgress("ACHIEVEMENT_ID_SCORE_7000", 100.0, (bool success6) => {}); }

        }
	}

	void Update () {
		if (!swiped)
        {
            // Eases toward a point 7 up and 4 back from the marker, covering about 2*deltaTime of
            // the gap each frame.
            transform.position = Vector3.Lerp(transform.position, new Vector3(latestLevel.x, 7, latestLevel.z - 4), 2f * Time.deltaTime);
        }
        if (Input.GetButtonDown("Cancel"))
        {
            game.PlayButtonSound();
            loadingScript.whatToLoad = 1;
            Application.LoadLevel(0);
        }
        // Any touch stops the automatic ease for the rest of the scene and pans opposite to the
        // finger: a 50-pixel drag at deltaTime 0.02 moves 50*10*0.02/10 = 1 unit. The wholeMap
        // setting extends z down to -20 from -5.
        if (Input.touchCount > 0)
        {
            x = transform.position.x;
            z = transform.position.z;

            swiped = true;
            x -= Input.GetTouch(0).deltaPosition.x * dragSpeed * Time.deltaTime / 10;
            z -= Input.GetTouch(0).deltaPosition.y * dragSpeed * Time.deltaTime / 10;
            if (PlayerPrefs.GetInt("wholeMap", 0) == 0)
            {
                transform.position = new Vector3(Mathf.Clamp(x, -10, 10), transform.position.y, Mathf.Clamp(z, -5f, 1.5f));
            }
            else
            {
                transform.position = new Vector3(Mathf.Clamp(x, -10, 10), transform.position.y, Mathf.Clamp(z, -20f, 1.5f));
            }

        }
    }
	
	public void Selecta(int level)
    {
        game.PlayButtonSound();
        PlayerPrefs.SetInt("level", level);
        // The level is saved first, so this check sees the chosen level; picking 40 while story is
        // 1 marks story 2 and plays the second movie before loading.
        if (PlayerPrefs.GetInt("level", 1) == 40 && PlayerPrefs.GetInt("story", 0) == 1)
        {            
            PlayerPrefs.SetInt("story", 2);
            storyScript.movie = 1;
            loadingScript.whatToLoad = 3;
        }else{
            loadingScript.whatToLoad = 2;
        }
        Application.LoadLevel(0);
    }
    public void ReplayStory1()
    {
        game.PlayButtonSound();
        storyScript.movie = 0;
        loadingScript.whatToLoad = 3;
        Application.LoadLevel(0);
    }

    public void ReplayStory2()
    {
        game.PlayButtonSound();
        storyScript.movie = 1;
        loadingScript.whatToLoad = 3;
        Application.LoadLevel(0);
    }
    public void Back()
    {
        game.PlayButtonSound();
        loadingScript.whatToLoad = 1;
        Application.LoadLevel(0);
    }
}
