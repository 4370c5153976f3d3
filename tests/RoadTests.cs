/*
 * Tests the road reached through ToRoad: segment wrapping, lane changes, object reactions, pump
 * breakdowns, the water gauge, the timer, pause and the siren. Ahead puts a chosen object just in
 * front of the car, so a reaction is tested without random spawns. Seed commands fix random draws
 * where placement matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests : Game
{
	static RoadLocation Road
	{
		get { return RoadLocation.Instance; }
	}

	/// <summary>
	/// A copy of the road's object of that type, a unit ahead of the car in its starting lane.
	/// </summary>
	static void Ahead(int numType)
	{
		// Searches obstacle and facilitation prefabs together by numType, and First throws if none
		// matches. The object goes on the segment with the largest x. With the car at x 0 and that
		// segment at 7, local x is 0 + 1 - 7 = -6, on lane y -0.8.
		GameObject prefab = Road.obstaclePrefabs.Concat(Road.facilitationObjectPrefabs).First(p => p.GetComponent<Obstacle>().numType == numType);
		RoadSegment segment = Road.roadSegments.OrderBy(s => s.transform.position.x).Last();
		segment.AddObstacles(Object.Instantiate(prefab, Vector3.zero, Quaternion.identity), new Vector2(Road.carTransform.position.x + 1 - segment.transform.position.x, -0.8f), 1);
	}

	[Fact]
	public void SegmentsWrapAndFromFiveSecondsEachWrapFillsTheNewOne()
	{
		ToRoad();
		// With seed 3, segment 0 must still be empty at 3.4 and 3.7 seconds, the second time
		// sitting 14.2 ahead of segment 1. By 7.4 seconds segment 1 must hold four obstacles, 3
		// apart, on road lines.
		Run("seed 3", "wait 3.4");
		Assert.Empty(Road.roadSegments[0].obstacles);
		Run("wait 0.3");
		Assert.Equal(14.2f, Road.roadSegments[0].transform.position.x - Road.roadSegments[1].transform.position.x, 1);
		Assert.Empty(Road.roadSegments[0].obstacles);
		Run("wait 3.7");
		Assert.Equal(new[] { -6f, -3f, 0f, 3f }, Road.roadSegments[1].obstacles.Select(o => o.transform.localPosition.x));
		Assert.All(Road.roadSegments[1].obstacles, o => Assert.Contains(o.transform.localPosition.y, Road.linesRoadObstacles_y));
	}

	[Fact]
	public void ButtonsAndArrowKeysChangeLaneAndStopAtBothEnds()
	{
		ToRoad();
		// Two ups must stop at y 0 and four downs at -2.4, so presses past either end change
		// nothing.
		Run("key UpArrow", "tap Up", "wait 0.5");
		Assert.Equal(0f, Road.carTransform.position.y, 3);
		Run("tap Down", "key DownArrow", "tap Down", "tap Down", "wait 0.5");
		Assert.Equal(-2.4f, Road.carTransform.position.y, 3);
	}

	[Fact]
	public void EachObjectReactsOnceByItsType()
	{
		ToRoad();
		Ahead(0);
		Run("wait 0.5");
		Assert.InRange(Road.speedRoad, 1.5f, 2f);
		Ahead(3);
		Run("wait 1");
		Assert.Equal(0.2f, Road.IndWater.waterCount, 3);
		Ahead(2);
		Run("wait 0.4");
		Assert.Equal(7, Road.car.GetComponent<Animator>().parameters["Animation"]);
		Ahead(4);
		Run("wait 0.6");
		Assert.True(Road.speedRoad > 7);
		Run("wait 0.5");
		Ahead(4);
		Run("wait 0.2");
		Ahead(0);
		Run("wait 5.5");
		Assert.Equal(Road.statRoadSpeed, Road.speedRoad);
	}

	[Fact]
	public void BreakdownStopsTheCarUntilThePumpIsTapped()
	{
		ToRoad();
		Run("seed 1");
		// With seed 1, fifty activations are expected to cause a breakdown. The camera zooms to
		// 1.3, speed drops to 0 and an arrow key leaves the car in place.
		for(int i = 0; i < 50; i++)
			Road.PumpActivate();
		Run("wait 3.5", "key UpArrow");
		Assert.Equal(1.3f, Road._camera.orthographicSize, 3);
		Assert.Equal(0f, Road.speedRoad);
		Assert.Equal(0.82f, Road.carTransform.localPosition.y, 3);

		Run("tap Pump", "wait 3");
		Assert.Null(GameObject.Find("Pump"));
		Assert.Equal(4f, Road._camera.orthographicSize, 3);
		Run("key DownArrow", "wait 0.5");
		Assert.Equal(-0.8f, Road.carTransform.position.y, 3);
	}

	[Fact]
	public void NoBreakdownWhileTheGaugeIsAtThreeQuarters()
	{
		ToRoad();
		// A gauge raised by 4 must keep the same fifty activations from causing a breakdown.
		Road.IndWater.AddWater(4);
		Run("seed 1");
		for(int i = 0; i < 50; i++)
			Road.PumpActivate();
		Run("wait 3.5");
		Assert.Null(GameObject.Find("Pump"));
	}

	[Fact]
	public void FullGaugeEndsTheRoadOnceAndNextLocationDrivesToTheFire()
	{
		ToRoad();
		Road.IndWater.AddWater(5);
		Assert.Null(GameObject.Find("Interface"));
		Run("tap NextLocation", "wait 2.5");
		// Water added once the road has ended must not leave the Fire layout or show NextLocation
		// again.
		Road.IndWater.AddWater(1);
		Assert.Equal("Fire", Layout);
		Assert.False(Road.btnNextLocation.activeSelf);
	}

	[Fact]
	public void TimerAtZeroShowsTimeIsOverWhoseButtonsRestartOrLeave()
	{
		// When time runs out, TimeIsOver must slide to y 0 and stop time. Restart shows 1 after
		// 1.1 seconds, and the menu button restores timeScale.
		Road.timer.seconds = 2;
		ToRoad();
		Run("wait 2.5");
		Assert.Equal(0f, GameObject.Find("TimeIsOver").transform.position.y);
		Assert.Equal(0f, Time.timeScale);
		Run("tap Restart", "wait 1.1");
		Assert.Equal("1", Road.timer.text.text);
		Assert.NotNull(GameObject.Find("Interface"));
		Run("wait 1.5", "tap TimeIsOverMenu");
		Assert.Equal("Menu", Layout);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseAndEscapeStopTheRoadUntilResumeOrEscape()
	{
		ToRoad();
		foreach(string close in new[] { "tap Resume", "key Escape" })
		{
			Run("tap Pause", "wait 1");
			// The road's x must hold still while paused and move again after Resume or Escape. A
			// further Escape reopens the pause table.
			float x = Road.roadSegments[0].transform.position.x;
			Run("wait 1");
			Assert.Equal(x, Road.roadSegments[0].transform.position.x);
			Run(close, "wait 0.5");
			Assert.Null(GameObject.Find("PauseTable"));
			Assert.NotEqual(x, Road.roadSegments[0].transform.position.x);
		}
		Run("key Escape");
		Assert.NotNull(GameObject.Find("PauseTable"));
	}

	[Fact]
	public void SirenButtonTurnsTheSirenOnAndOff()
	{
		ToRoad();
		Run("tap Siren");
		Assert.True(Road.alarm.siren.isPlaying);
		Run("tap Siren");
		Assert.False(Road.alarm.siren.isPlaying);
	}
}
