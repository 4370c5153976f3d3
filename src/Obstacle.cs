using UnityEngine;

/// <summary>
/// An object on the road; numType picks the case of RoadLocation.ReactionToObstacles.
/// </summary>
public class Obstacle : MonoBehaviour
{
	/// <summary>
	/// 0 slows the car, 1 may break it down, 2 bumps it, 3 is a water drop, 4 a boost.
	/// </summary>
	public int numType;

	public int numSort
	{
		get { return GetComponent<SpriteRenderer>().sortingOrder; }
		set { GetComponent<SpriteRenderer>().sortingOrder = value; }
	}
}
