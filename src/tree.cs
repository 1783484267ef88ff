/*
 * Once Grow is set, waits 1.5 seconds and then makes every BoardTile-tagged object start its
 * transform. It spawns a growth effect and a pan-pipe sound one time, then scales itself up from
 * 0.05 to scale.
 */
using UnityEngine;

public class tree : MonoBehaviour {

	public bool Grow { get; set; }
	public CubeType Type;
	float speed = 1.5f;
	float startPos = 0.05f;
	private float moveTime;
	private bool doneOnce;
	private float delay = 1.5f;
	public float scale = 1;

	public float grassGrowthRadius = 4;
	public float grassGrowthStep = 1;
	public float grassGrowthStepTime = 1;

	void Update()
	{
		if (Grow)
		{
			if (delay > 0)
			{
				delay -= Time.deltaTime;
				return;
			}
			// A moveTime of 0 means growth has not started yet. Recording the start time lets each
			// later frame scale by elapsed time, and keeps the tiles from being triggered again.
			if (moveTime == 0)
			{
				moveTime = Time.time;
				GameObject[] tempTile = GameObject.FindGameObjectsWithTag("BoardTile");
				foreach(GameObject tile in tempTile)
				{
					// Every object tagged BoardTile must carry a terrainScript for this call.
					tile.GetComponent<terrainScript>().TransformTile(transform.position,grassGrowthRadius,grassGrowthStep, grassGrowthStepTime);
				}
			}
			if (!doneOnce)
			{
				doneOnce = true;
				GameObject spark = Instantiate(Resources.Load("growth") as GameObject, new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z), Quaternion.identity);
				spark.transform.parent = transform.parent;
				AudioSource.PlayClipAtPoint(Resources.Load("pan-pipe") as AudioClip, Camera.main.transform.position, 0.5f);
				Destroy(spark, 2.0f);
			}
			
			// Distance travelled is the elapsed time times 1.5, and Lerp clamps it at 1. Full size
			// is therefore reached after about 0.67 seconds.
			float dist = (Time.time - moveTime) * speed;
			float currPos = Mathf.Lerp(startPos, scale, dist);
			transform.localScale = new Vector3(currPos, currPos, currPos);
		}
	}
}
