/*
 * Drifts a cloud right at one unit per second at a random height, wrapping it to x = -50 once past
 * 60.
 */
using UnityEngine;

public class clouds : MonoBehaviour {
	void Start () 
	{
		transform.position = new Vector3 (transform.position.x, Random.Range (-10, -5), transform.position.z);
	}

	void Update()
	{
		transform.Translate (Vector3.right * Time.deltaTime);
		
		if (transform.position.x > 60)
		{
			transform.position = new Vector3(-50, Random.Range (-10, -5), transform.position.z);
		}
	}
}
