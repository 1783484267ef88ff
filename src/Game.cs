using UnityEngine;

/// <summary>
/// The GameManager of every scene: plays the music on child 0's AudioSource and the button sound.
/// </summary>
public class Game : MonoBehaviour
{
	public AudioClip[] musicClips;
	public AudioClip buttonSound;

	void Awake()
	{
		// Level 1 is open from the first start: the map locks every level whose y is 0.
		if (PlayerPrefsX.GetVector2("1", Vector2.zero).y == 0)
		{
			PlayerPrefsX.SetVector2("1", new Vector2(0, 1));
		}
	}

	public void PlayMusicClip(int index)
	{
		AudioSource music = transform.GetChild(0).GetComponent<AudioSource>();
		music.clip = musicClips[index];
		music.Play();
	}

	public void PlayButtonSound()
	{
		AudioSource.PlayClipAtPoint(buttonSound, transform.position);
	}
}
