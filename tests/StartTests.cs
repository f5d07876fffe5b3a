/*
 * Drives the real scene through Play and Host to check the main menu's first state, that settings
 * saved in PlayerPrefs before the scene loads are applied, and the HUD, informer message and sleep
 * timer of a new game.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void MainMenuOpensWithDefaultSettings()
	{
		Play.Start();
		MenuManager menu = Play.Get<MenuManager>();
		Assert.True(menu.master.activeSelf);
		Assert.False(menu.fader.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("ControlId"));
		Assert.True(menu.controlTypes[1].activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("LanguageId"));
		Assert.Equal(CurLanguage.En, Play.Get<GuiManager>().curLanguage);
		Assert.Equal("SETTINGS", menu.titles[1].text);
		Play.NoErrors();
	}

	[Fact]
	public void MainMenuAppliesSavedSettings()
	{
		// Prefs are written after the reset and before LoadScene, so the menu reads them as it
		// starts.
		Host.Reset(1);
		PlayerPrefs.SetInt("ControlId", 0);
		PlayerPrefs.SetInt("RenderDistId", 2);
		PlayerPrefs.SetInt("LanguageId", 1);
		Host.SetSceneBuilder(Scene.Build);
		Host.LoadScene();
		Host.RunSeconds(5);
		MenuManager menu = Play.Get<MenuManager>();
		Assert.True(menu.controlTypes[0].activeSelf);
		Assert.False(menu.controlTypes[1].activeSelf);
		// Render distance index 2 picks renderBoxes[2], whose distance becomes the camera's far
		// clip.
		Assert.Equal(menu.renderBoxes[2].rendDist, menu.plrCamera.farClipPlane);
		Assert.Equal(CurLanguage.Ru, Play.Get<GuiManager>().curLanguage);
		Assert.Equal("НАСТРОЙКИ", menu.titles[1].text);
		Play.NoErrors();
	}

	[Fact]
	public void GameStartsWithHudWorldAndChiefMessage()
	{
		Play.NewGame();
		GuiManager gui = Play.Get<GuiManager>();
		Assert.True(gui.guiControl.activeSelf);
		Assert.True(gui.healthInfo.activeSelf);
		Assert.True(gui.gameWorlds[0].activeSelf);
		Assert.False(gui.gameWorlds[1].activeSelf);
		Assert.Equal("Talk to Mihalych!", Play.Text("PlrInformer"));
		Assert.Equal("100", Play.Text("CondText"));
		Assert.False(gui.plrParam.sleepOrder);
		Host.RunSeconds(15);
		Assert.Null(Play.Text("PlrInformer"));
		// With 15 s already run, this waits until 5 s past delaySleep, when the sleep order must
		// be set.
		Host.RunSeconds(gui.plrParam.delaySleep - 10);
		Assert.True(gui.plrParam.sleepOrder);
		Play.NoErrors();
	}
}
