/*
 * A board tile that gets a random quarter-turn and drag on Start. When TransformTile reaches it
 * within the radius, it waits a delay proportional to its distance and then replaces itself with
 * nextTile.
 */
using UnityEngine;

public class terrainScript : MonoBehaviour 
{
	private float transformTimer;
	private bool startTransform;
    public GameObject nextTile;

	void Start () 
	{
		// The integer overload of Random.Range excludes its maximum, so the turn is 0, 90 or 180
		// degrees, and the drag is a whole number from 0 to 3.
		transform.rotation = Quaternion.Euler(270, 0, 90 * Random.Range(0,3));
		if (GetComponent<Rigidbody>() != null)
		{
			GetComponent<Rigidbody>().drag = Random.Range(0, 4);
		}
	}
	
	void Update () 
	{
		if (startTransform)
		{
			if (transformTimer > 0)
			{
				transformTimer -= Time.deltaTime;
			}
			else
			{
				startTransform = false;
                if (nextTile != null)
                {
                    Instantiate(nextTile, transform.position, transform.rotation);
                    Destroy(gameObject);
                }
			}
		}
	}

	public void TransformTile(Vector3 startPosition, float maxRadius, float radiusStep, float stepTimer)
	{
		float distance = Vector3.Distance(transform.position, startPosition);
        if (distance <= maxRadius)
		{
			// The delay grows with distance, which makes the change spread outward in rings. For
			// example, a distance of 3, a step of 1 and a stepTimer of 1 give a 3-second wait.
			transformTimer = (distance / radiusStep) * stepTimer;
			startTransform = true;
		}
	}
}
