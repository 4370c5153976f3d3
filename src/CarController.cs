using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The car on the road: it meets the objects of both road segments that come into its collider.
/// </summary>
public class CarController : MonoBehaviour
{
	readonly HashSet<GameObject> met = new HashSet<GameObject>();

	/// <summary>
	/// Each object reacts once, the first frame the car's collider holds its position.
	/// </summary>
	public void Process()
	{
		Collider2D body = GetComponent<Collider2D>();

		foreach(RoadSegment segment in RoadLocation.Instance.roadSegments)
			foreach(GameObject obstacle in segment.obstacles)
				if(obstacle != null && !met.Contains(obstacle) && body.OverlapPoint(obstacle.transform.position))
				{
					met.Add(obstacle);
					RoadLocation.Instance.ReactionToObstacles(obstacle.GetComponent<Obstacle>().numType, obstacle);
				}
	}

	/// <summary>
	/// Sorts the car with its lane, as RoadSegment sorts obstacles.
	/// </summary>
	public void Line(int line)
	{
		GetComponent<SpriteRenderer>().sortingOrder = line + 3;
	}
}
