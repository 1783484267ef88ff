/*
 * Fades a UI Text in yellow from transparent to opaque, holds it, fades it out, pauses, then
 * starts itself again so the cycle repeats.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class blinkText : MonoBehaviour {

	void Start ()
	{
		StartCoroutine ("Blink");
		
	}

	IEnumerator Blink ()
	{

		Color newcolor = GetComponent <Text> ().color;

		for (int i = 0; i <= 10; i++) {

			// Alpha steps by 0.1 every 0.05 seconds, so each fade takes 11 steps, or about 0.55
			// seconds.
			newcolor = new Color (1, 1, 0, i * 0.1f);
			
			GetComponent <Text> ().color = newcolor;
			
			yield return new WaitForSeconds (0.05f);
		}

		yield return new WaitForSeconds (1f);
		
		for (int i = 10; i >= 0; i--) {

			newcolor = new Color (1, 1, 0, i * 0.1f);

			GetComponent <Text> ().color = newcolor;

			yield return new WaitForSeconds (0.05f);
		}

		yield return new WaitForSeconds (0.5f);

		yield return StartCoroutine ("Blink");
	}
}
