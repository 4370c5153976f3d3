/*
 * Tests the fire location, which the constructor enters after the base class restarts the scene.
 * Windows flattens every house's windows so a test can pick one by height or state. Achieve feeds
 * achievements in directly, so end states are reached without play. The cases cover filling,
 * ladder rescues, the hose, the timer, medals and pause.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FireTests : Game
{
	static FireLocation Fire
	{
		get { return FireLocation.Instance; }
	}

	static Window[] Windows
	{
		get { return Fire.houses.SelectMany(h => h.windows).ToArray(); }
	}

	public FireTests()
	{
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Fire);
	}

	static void Achieve(bool animal, bool fire, int times)
	{
		for(int i = 0; i < times; i++)
			Fire.AddAchievement(animal, fire);
	}

	[Fact]
	public void FireOpensFilledAndWindowTapsCountOnceTheEngineHasArrived()
	{
		// With six skins left and seed 1, the test expects re-entry to fill six windows with
		// animals and six with fire.
		Fire.nameSkinPersonage = Fire.nameSkinPersonage.Take(6).ToArray();
		Run("seed 1");
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Fire);
		Assert.All(Fire.houses, h => Assert.NotEqual(1f, h.spriteR.color.b));
		Assert.Equal(6, Windows.Count(w => w.Personage_t));
		Assert.Equal(6, Windows.Count(w => w.fire.gameObject.activeSelf));
		Window window = Windows.First(w => w.Personage_t);
		// A tap before three seconds have passed must leave the animal in the window; the same tap
		// after the wait takes it.
		Run("tap " + window.gameObject.name);
		Assert.True(window.Personage_t);
		Run("wait 3", "tap " + window.gameObject.name);
		Assert.False(window.Personage_t);
	}

	[Fact]
	public void LadderTakesTheBranchOfTheWindowsHeightAndBringsTheAnimalDownOnce()
	{
		Run("wait 3");
		// Gathers the ladders' local x after each pair of taps, over the window heights 0, 1.5 and
		// 3, for one comparison at the end.
		float[] ladders = { };
		foreach(float y in new[] { 0f, 1.5f, 3f })
		{
			Window window = Windows.First(w => w.transform.position.y == y);
			Window other = Windows.Last(w => w.transform.position.y == y);
			window.Init(2, "cat");
			other.Init(2, "dog");
			// The second window is tapped while the first rescue is still running, and the test
			// expects its animal to stay.
			Run("tap " + window.gameObject.name, "wait 2.1", "tap " + other.gameObject.name);
			ladders = ladders.Concat(Fire.car.ladders.Select(l => l.localPosition.x)).ToArray();
			Assert.True(other.Personage_t);
			Run("wait 6", "tap " + window.gameObject.name);
			// Six seconds on, the rescued animal must stand at y -3.2 playing Happy, and the car
			// must be free again.
			Assert.Equal(-3.2f, window.PersonageTransform.position.y, 3);
			Assert.Equal("Happy", window.PersonageAnimation.state.current);
			Assert.False(Fire.CarIsOccupied);
		}
		Assert.Equal(new[] { -0.6f, 0, 0, 0, 1.2f, 0, 0, 1.2f, 1.2f }, ladders);
	}

	[Fact]
	public void AfterSixAnimalsTheHosePutsFiresOutAndSixAndSixFinish()
	{
		Achieve(true, false, 6);
		Run("wait 1.5");
		Fire.hose.isDeActive = true;
		Run("drag Hose 0 0");
		Assert.False(Fire.hose.IsActive);
		Run("up");
		Fire.hose.isDeActive = false;
		foreach(Window window in Windows.Where(w => w.fire.gameObject.activeSelf))
		{
			// Holds the hose two units below each burning window for 1.2 seconds. The fire must go
			// out and Exellent appear, and releasing must stop the water.
			Run("drag Hose " + window.transform.position.x + " " + (window.transform.position.y - 2), "wait 1.2");
			Assert.False(window.fire.gameObject.activeSelf);
			Assert.NotNull(GameObject.Find("Exellent"));
			Run("up");
			Assert.False(Fire.hose.waterFX[0].enableEmission);
		}
		Run("wait 3");
		Assert.Equal("x6", Fire.tableFinish.countFire.text);
		Assert.Equal("x6", Fire.tableFinish.countPersone.text);
		Assert.All(Fire.tableFinish.medals, m => Assert.Equal(1f, m.localScale.x));
		Assert.NotNull(GameObject.Find("Victory"));
		Run("tap FinishMenu");
		Assert.Equal("Menu", Layout);
	}

	[Fact]
	public void TimerAtZeroFinishesWithWhatWasReached()
	{
		// Set before re-entering the layout; with three animals reached, 3.5 seconds must end the
		// round with FanfareNot playing.
		Fire.timer.seconds = 1;
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Fire);
		Achieve(true, false, 3);
		Run("wait 3.5");
		Assert.True(Fire.End);
		Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.clip.name == "FanfareNot");
		Run("wait 3");
		Assert.Equal("x3", Fire.tableFinish.countPersone.text);
		Assert.All(Fire.tableFinish.medals, m => Assert.Equal(0f, m.localScale.x));
	}

	[Theory]
	[InlineData(5, 6, false)]
	[InlineData(6, 6, true)]
	public void FinishComesOnlyAtSixAnimalsAndSixFires(int fires, int animals, bool end)
	{
		Achieve(true, false, animals);
		Achieve(false, true, fires);
		Assert.Equal(end, Fire.End);
	}

	/// <summary>
	/// Two fires with six animals must give two medals, and five with five must give one.
	/// </summary>
	[Theory]
	[InlineData(2, 6, 2)]
	[InlineData(5, 5, 1)]
	public void MedalsFollowThePartialCounts(int fires, int animals, int medals)
	{
		Fire.tableFinish.Activate(fires, animals);
		Run("wait 3");
		Assert.Equal(medals, Fire.tableFinish.medals.Count(m => m.localScale.x == 1));
	}

	[Fact]
	public void PauseButtonOpensTheSharedPauseTable()
	{
		Run("tap FirePause");
		Assert.Equal(0f, Time.timeScale);
		Run("tap Resume");
		Assert.Null(GameObject.Find("PauseTable"));
		Assert.Equal(1f, Time.timeScale);
	}
}
