/*
 * Plays one of two story movies, chosen by the static movie field, and shows the skip prompt for
 * five seconds after any key press. It returns to scene 0 with load target 4 when the movie's time
 * limit passes or when EndStory is called.
 */
using UnityEngine;

public class storyScript : MonoBehaviour {

    public Game game;
    public GameObject skip;
    private float timer;
    private float emergencyTimer;
    public static int movie = 0;

    void Awake()
    {
        // Each scene object hides itself when it does not belong to the chosen movie: story_2
        // hides for movie 0 and cinematic_texture hides for movie 1.
        if (movie == 0 && name == "story_2")
        {
            gameObject.SetActive(false);
        }
        if (movie == 1 && name == "cinematic_texture")
        {
            gameObject.SetActive(false);
        }
    }
	void Start () 
	{
        game = GameObject.Find("GameManager").GetComponent<Game>();
        game.SendMessage("PlayMusicClip", 6);
	}
	
	void Update () 
	{
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            skip.SetActive(false);
        }
        emergencyTimer += Time.deltaTime;
        // The time limits are 115 seconds for movie 0 and 47 seconds for movie 1. Any other movie
        // value never ends on its own.
        if ((movie == 0 && emergencyTimer > 115) || (movie == 1 && emergencyTimer > 47))
        {
            EndStory();
        }
		if (Input.anyKey)
		{
		    timer = 5;
            skip.SetActive(true);
		}
	}

    public void EndStory() 
    { 
        loadingScript.whatToLoad = 4;
        Application.LoadLevel(0); 
    }
}
