/*
 * Sets up a level button from a Vector2 saved under the object's name: a y of zero locks it;
 * otherwise a matching "Level" panel shows x indicator children.
 */
using UnityEngine;
using System.Collections.Generic;

public class levelsScript : MonoBehaviour {

	static Dictionary <string, int> km;

	void Start ()
	{
		Vector2 preferences = PlayerPrefsX.GetVector2 (name, new Vector2 (0, 0));

		// Zero is also the default when nothing has been saved.
		if (preferences.y == 0) {

			GetComponent <UnityEngine.UI.Button> ().enabled = false;
			transform.GetChild (0).gameObject.SetActive (false);
		
		} else {

			GetComponent <UnityEngine.UI.Button> ().enabled = true;

			GameObject g = GameObject.Find ("Level " + transform.name);

			g.transform.GetChild (2).gameObject.SetActive (false);

			// x is matched as text, so 2 turns on the first two children; other values, such as 0
			// or 2.5, turn on none.
			switch (preferences.x.ToString()) {

			case "1":
				g.transform.GetChild (1).transform.GetChild (0).gameObject.SetActive (true);
				break;

			case "2":
				g.transform.GetChild (1).transform.GetChild (0).gameObject.SetActive (true);
				g.transform.GetChild (1).transform.GetChild (1).gameObject.SetActive (true);
				break;

			case "3":
				g.transform.GetChild (1).transform.GetChild (0).gameObject.SetActive (true);
				g.transform.GetChild (1).transform.GetChild (1).gameObject.SetActive (true);
				g.transform.GetChild (1).transform.GetChild (2).gameObject.SetActive (true);
				break;
			}
		}

	}

	void Update () 
	{
	}
}
