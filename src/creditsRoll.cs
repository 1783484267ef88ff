/*
 * Scrolls the credits slowly upward and removes their parent after 30 seconds, or sooner on any
 * key press.
 */
using UnityEngine;

public class creditsRoll : MonoBehaviour {

	private menuscript menu;

	void Start () 
	{
		menu = Camera.main.GetComponent <menuscript> ();
		Destroy (transform.parent.gameObject, 30);
	}

	void Update () 
	{
		transform.Translate(Vector3.up*Time.deltaTime/7);

		if (gameObject.activeSelf && Input.anyKey) {
			Destroy(transform.parent.gameObject);
		}
	}

	/// <summary>
	/// Both removal paths end here, clearing the main menu animator's hide flag so the menu shows
	/// again.
	/// </summary>
	void OnDestroy(){
		menu.mainMenu.GetComponent <Animator> ().SetBool ("hide", false);
	}
}
