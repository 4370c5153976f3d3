/*
 * Tests the garage's map. It slides in to y 0 and back out to y 9, GoToFirePoint shows only once a
 * point is chosen, and only the last chosen point keeps its mark.
 */
using UnityEngine;
using Xunit;

public class GarageTests : Game
{
	[Fact]
	public void MapOpensWithGoHiddenAndOnlyTheChosenFirePointIsMarked()
	{
		Run("tap Play", "tap MapButton", "wait 1");
		Assert.Equal(0f, GameObject.Find("Map").transform.position.y, 3);
		Assert.Null(GameObject.Find("GoToFirePoint"));

		Run("tap FirePoint1", "tap FirePoint2");
		Assert.Null(GameObject.Find("FirePoint1/Mark"));
		Assert.NotNull(GameObject.Find("FirePoint2/Mark"));
		Run("tap GoToFirePoint");
		Assert.Equal("Road", Layout);
	}

	[Fact]
	public void BackClosesTheMapAndEscapeOrTheBackButtonGoToTheMenu()
	{
		// Escape and the Back button both lead to the menu, and Play then shows the map closed
		// again.
		Run("tap Play", "tap MapButton", "wait 1", "tap BackToGarage", "wait 1");
		Assert.Equal(9f, GameObject.Find("Map").transform.position.y, 3);
		Run("tap MapButton", "wait 1", "key Escape");
		Assert.Equal("Menu", Layout);
		Run("tap Play");
		Assert.Equal(9f, GameObject.Find("Map").transform.position.y, 3);
		Run("tap Back");
		Assert.Equal("Menu", Layout);
	}
}
