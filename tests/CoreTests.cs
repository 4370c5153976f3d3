/*
 * Checks that host commands reach the layouts. A tap on Play opens the garage, and Escape reaches
 * the current layout's handler.
 */
using UnityEngine;
using Xunit;

public class CoreTests : Game
{
	[Fact]
	public void TapOnPlayGoesThroughTheHitTestToTheGarage()
	{
		Assert.Equal("Menu", Layout);
		Run("tap Play");
		Assert.Equal("Garage", Layout);
	}

	[Fact]
	public void PressReleasedOutsideTheButtonDoesNotFire()
	{
		// Pressed on Play and dragged off it. Releasing there must leave the menu open and Play on
		// its up sprite.
		Run("drag Play 3 2", "up");
		Assert.Equal("Menu", Layout);
		Assert.Equal("Play_up", Get<SpriteRenderer>("Play").sprite.name);
	}

	[Fact]
	public void EscapeCallsTheCurrentLayoutsOnEsc()
	{
		GameManager.Instance.LayoutTransition(GameManager.Scenes.ChoiceApparatus);
		Assert.Equal("ChoiceApparatus", Layout);
		Run("key Escape");
		Assert.Equal("Menu", Layout);
	}
}
