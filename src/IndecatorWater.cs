using UnityEngine;

/// <summary>
/// The water gauge of the road: dropsToFill drops fill it, and a full gauge ends the road.
/// </summary>
public class IndecatorWater : MonoBehaviour
{
	/// <summary>
	/// From 0 (empty) to 1 (full).
	/// </summary>
	public float waterCount;
	public int dropsToFill = 5;
	/// <summary>
	/// The water in the gauge; its height follows waterCount.
	/// </summary>
	public Transform level;

	int drops;

	public void Init()
	{
		drops = 0;
		waterCount = 0;
		level.localScale = new Vector3(1, 0, 1);
	}

	public void AddWater(int count)
	{
		if(waterCount >= 1)
			return;

		drops += count;
		waterCount = Mathf.Min(1, (float)drops / dropsToFill);
		level.localScale = new Vector3(1, waterCount, 1);

		if(waterCount >= 1)
			RoadLocation.Instance.End();
	}
}
