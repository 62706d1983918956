/*
 * Tests the splash, start, menu, help and info scenes: each opens a scene, advances game time with
 * wait commands or taps named buttons, and checks Engine.scene, the log, the fader and logo, or
 * panel sizes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void SplashFadesInShowsThreeLogosAndLoadsTheMenu()
	{
		Open("Scene00");
		// By 1.2 seconds the fade-in is done and the first logo shows; the next logos are checked
		// at 5.2 and 8.7 seconds.
		Run("wait 1.2");
		Assert.Equal(0f, Get<UITexture>("Fader").alpha);
		Assert.Equal("logo1", Get<Image>("Logo").sprite.name);
		Run("wait 4");
		Assert.Equal("logo2", Get<Image>("Logo").sprite.name);
		Run("wait 3.5");
		Assert.Equal("logo3", Get<Image>("Logo").sprite.name);
		Run("wait 3.5");
		// At 12.2 seconds the fader is rising but the menu has not loaded yet; by 13.2 it has.
		Assert.Equal("Scene00", Engine.scene);
		Assert.True(Get<UITexture>("Fader").alpha > 0f);
		Run("wait 1");
		Assert.Equal("Scene02Menu", Engine.scene);
	}

	[Fact]
	public void StartButtonBootsAndTheMenuFollowsAfterThreeSeconds()
	{
		Open("Scene00");
		Run("tap Button_Start");
		Assert.Equal("Scene01Start", Engine.scene);
		// The menu follows three seconds after Start: the scene is still Scene01Start at 2.9
		// seconds and is the menu at 3.1.
		Run("wait 2.9");
		Assert.Equal("Scene01Start", Engine.scene);
		Run("wait 0.2");
		Assert.Equal("Scene02Menu", Engine.scene);
	}

	[Fact]
	public void MenuButtonsLoadTheirScenesAndThePromoCardOpensItsAddress()
	{
		string[,] buttons = { { "Button_Scan", "Scene03Scan" }, { "Button_Help", "Scene04Help" },
			{ "Button_Collection", "Scene05Collection" }, { "Button_Info", "Scene06Info" }, { "Button_Back", "Scene02Menu" } };
		// Each button is tried from a freshly opened menu, since a tap leaves it.
		for (int i = 0; i < buttons.GetLength(0); i++)
		{
			Open("Scene02Menu");
			Run("tap " + buttons[i, 0]);
			Assert.Equal(buttons[i, 1], Engine.scene);
		}
		Open("Scene02Menu");
		Run("tap Button_PromoCard");
		Assert.Contains("OpenURL http://media.example/monsterchaos/mc_promote%20card.jpg", Engine.log);
	}

	[Fact]
	public void HelpAndInfoFitTheirPanelToWideScreensOnly()
	{
		Open("Scene04Help", 1.78f);
		// Help at 1.78 logs 960 and widens its panel to 1100 by 600, while Info at 1.33 keeps 960
		// by 640.
		Assert.Contains("960", Engine.log);
		UIPanel panel = Get<UIPanel>("ScrollView_Panel");
		Assert.Equal((1100f, 600f), (panel.width, panel.height));
		Open("Scene06Info", 1.33f);
		panel = Get<UIPanel>("ScrollView_Panel");
		Assert.Equal((960f, 640f), (panel.width, panel.height));
		Run("tap Button_Back");
		Assert.Equal("Scene02Menu", Engine.scene);
	}
}
