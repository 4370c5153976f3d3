/*
 * Tests the main menu's settings panel, exit dialogue and store buttons, and the ServiceUtils
 * locale helpers. Sound settings are read from sprites and the music source's mute flag, and
 * outbound links from the console lines the stubs write.
 */
using System;
using System.IO;
using System.Linq;
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void RadioButtonsToggleSoundsAndMusicAndShowTheirSpritePair()
	{
		Run("tap Settings", "wait 1", "tap Sounds", "tap Music");
		Assert.False(AudioController.IsSoundsEnabled());
		Assert.Equal("Sounds_off_up", Get<SpriteRenderer>("Sounds").sprite.name);
		Assert.True(Get<AudioSource>("MenuMusic").mute);

		Run("wait 1", "tap Play");
		// With sounds off, opening the garage must create no one-shot audio object.
		Assert.Null(GameObject.Find("One shot audio"));

		Run("key Escape", "tap Settings", "wait 1", "tap Music");
		Assert.False(Get<AudioSource>("MenuMusic").mute);
		Assert.Equal("Music_up", Get<SpriteRenderer>("Music").sprite.name);
	}

	[Fact]
	public void SettingsSlidesThePanelOnScreenAndOffAgain()
	{
		// Before the panel has slid in, the host refuses a tap on Sounds. The raw result is
		// checked here because Run would fail on it.
		Assert.StartsWith("refused", Host.Run("tap Sounds"));
		Run("tap Settings", "wait 1");
		Assert.Equal(-3f, GameObject.Find("Sounds").transform.position.y, 3);
		Run("tap Settings", "wait 1");
		Assert.Equal(-6f, GameObject.Find("Sounds").transform.position.y, 3);
	}

	[Fact]
	public void EscapeShowsTheExitDialogueThatCancelHidesAndSubmitQuits()
	{
		bool quit = false;
		Action listener = () => quit = true;
		// Application.Quit raises quitting. The listener is removed afterwards so it cannot fire
		// in later tests.
		Application.quitting += listener;
		Run("key Escape", "tap ExitCancel");
		Assert.Null(GameObject.Find("ExitDialogue"));
		Run("key Escape", "tap ExitSubmit");
		Application.quitting -= listener;
		Assert.True(quit);
	}

	[Fact]
	public void RateOtherGamesAndPurchaseAskTheStoreAndBilling()
	{
		var output = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured to count lines. The test expects seven store links from Rate
		// and the six other-game buttons, and a not-paid purchase line.
		Console.SetOut(output);
		Run(new[] { "Rate", "OtherGame1", "OtherGame2", "OtherGame3", "OtherGame4", "OtherGame5", "OtherGame6", "Purchase" }.Select(b => "tap " + b).ToArray());
		Console.SetOut(console);
		string[] lines = output.ToString().Split('\n');
		Assert.Equal(7, lines.Count(l => l.StartsWith("OpenURL market://details?id=")));
		Assert.Contains(lines, l => l.Contains("purchase of admob") && l.Contains("not paid"));
	}

	[Fact]
	public void LocaleFollowsTheUiLanguageAndFallsBackToEnglish()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
			// de-DE must give de, and ja-JP with platform override 1 must give uk and IOS. The
			// finally block restores culture and platform for the tests that follow.
			ServiceUtils.OverridePlatform();
			Assert.Equal("de", ServiceUtils.GetCurrentLocale());
			CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
			ServiceUtils.OverridePlatform(1);
			Assert.Equal("uk", ServiceUtils.GetCurrentLocale());
			Assert.Equal("IOS", ServiceUtils.GetPlatformName());
		}
		finally
		{
			CultureInfo.CurrentUICulture = culture;
			ServiceUtils.OverridePlatform();
		}
		Assert.True(ServiceUtils.IsAppInstalled("any"));
		Assert.False(ServiceUtils.IsAppAllowed("any"));
		// A texture 200 by 100 must give a sprite two units wide.
		Assert.Equal(2f, ServiceUtils.TextureToSprite(new Texture2D(200, 100)).bounds.size.x);
	}
}
