// The menu, the story and the demo limit, played through the scene as the example
// plays them, then the rules and branches they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test builds its own scene through Play.Start, Play.NewGame or StartWith, which all begin
/// with Host.Reset, so nothing carries over from another test. The first group checks one job per
/// test; the second walks every box, language and branch those jobs rest on.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Both are looked up through Play.Get on every access rather than kept in fields, so after a
	/// reload they return whatever component Host.Objects holds at that moment, and null if it
	/// holds none.
	/// </summary>
	static MenuManager Menu { get { return Play.Get<MenuManager>(); } }
	static GuiManager Gui { get { return Play.Get<GuiManager>(); } }

	// a click, then the moment a menu button waits before it acts (0.3 s) and a little more
	static void Click(string name)
	{
		// The reply is asserted, so a misspelled or hidden button fails here at the click rather
		// than later at an assertion about its effect.
		Assert.Equal("> clicked " + name, Play.Do("click " + name));
		Host.RunSeconds(0.5f);
	}

	// the game started again on saves an earlier game left
	static void StartWith(params (string key, int value)[] saves)
	{
		// The keys are written after Play.Start, whose Host.Reset begins from empty saves, and the
		// scene is then loaded a second time so the menu starts on them. The 5 s wait is the same
		// fade-in wait Play.Start uses.
		Play.Start();
		foreach ((string key, int value) in saves) PlayerPrefs.SetInt(key, value);
		Host.LoadScene();
		Host.RunSeconds(5);
	}

	// the page of the story shown: its number text, "1 / 4" to "4 / 4"
	static string StoryPage()
	{
		// Only the number text of the shown page is active, and Play.Text returns null for hidden
		// ones, so the first non-null of Number 0 to Number 3 is the page. Null comes back when no
		// page is shown, as after the story has closed.
		for (int i = 0; i < 4; i++)
			if (Play.Text("Number " + i) != null) return Play.Text("Number " + i);
		return null;
	}

	// ---------- one test a job ----------

	[Fact]
	public void SettingsSetControlDistanceSwipeAndLanguage()
	{
		// Each click picks a box by its index in its row. RenderBox 2 should give a 600 far clip
		// and SwypeBox 0 should give sensitivities of 0.5 and 0.35. The saved ids, read in the
		// order ControlId, RenderDistId, SwypeSensId, LanguageId, equal the clicked indices 0, 2,
		// 0, 1.
		Play.Start();
		Click("Settings");
		Click("ControlBox 0");
		Click("RenderBox 2");
		Click("SwypeBox 0");
		Click("LangBox 1");
		Assert.True(Menu.controlTypes[0].activeSelf);
		Assert.False(Menu.controlTypes[1].activeSelf);
		Assert.Equal(600, Menu.plrCamera.farClipPlane);
		Assert.Equal(0.5f, Menu.plrCtrl.rotateHor);
		Assert.Equal(0.35f, Menu.plrCtrl.rotateVer);
		Assert.Equal(CurLanguage.Ru, Gui.curLanguage);
		Assert.Equal("НАСТРОЙКИ", Play.Text("Title"));
		Assert.Equal(new[] { 0, 2, 0, 1 }, new[] { PlayerPrefs.GetInt("ControlId"), PlayerPrefs.GetInt("RenderDistId"), PlayerPrefs.GetInt("SwypeSensId"), PlayerPrefs.GetInt("LanguageId") });
		Play.NoErrors();
	}

	[Fact]
	public void StatisticShowsTheSavedAchievements()
	{
		// Only achievements 1, 4 and 5 are saved, so the other three rows read "0" and the six
		// texts come out as 0, 3, 0, 0, 7, 2.
		StartWith(("Achievement 1", 3), ("Achievement 4", 7), ("Achievement 5", 2));
		Click("Statistic");
		Assert.Equal("STATISTIC", Play.Text("Title"));
		Assert.Equal("Completed quests", Play.Text("StatTitle 1"));
		Assert.Equal(new[] { "0", "3", "0", "0", "7", "2" }, new[] { 0, 1, 2, 3, 4, 5 }.Select(i => Play.Text("Achievement " + i)).ToArray());
		Click("Return");
		Assert.True(Menu.master.activeSelf);
		Assert.False(Menu.statistic.activeSelf);
		Play.NoErrors();
	}

	// florums and alienfacts picked up in the game count in their own rows
	[Fact]
	public void StatisticCountsFlorumsAndAlienfactsInTheirRows()
	{
		Play.NewGame();
		// The candidates are the PicupControls under world 0's Items, taking the first two tagged
		// Florum and the first tagged Allienfact. Each is reached at its own height plus 0.4, and
		// F picks it up. ExitMenu then returns to the menu, and the statistic shows 2 and 1 in
		// those two rows.
		PicupControl[] spawned = Gui.gameWorlds[0].transform.Find("Items").GetComponentsInChildren<PicupControl>();
		foreach (PicupControl found in spawned.Where(p => p.tag == "Florum").Take(2).Append(spawned.First(p => p.tag == "Allienfact")))
		{
			Vector3 at = found.transform.position;
			Play.Do("go " + at.x + " " + (at.y + 0.4f) + " " + at.z);
			Play.Do("key f");
		}
		Click("BtnInv");
		Click("ExitMenu");
		Host.RunSeconds(5);
		Click("Statistic");
		Assert.Equal(new[] { "Find florums", "2", "Find alienfacts", "1" }, new[] { Play.Text("StatTitle 2"), Play.Text("Achievement 2"), Play.Text("StatTitle 3"), Play.Text("Achievement 3") });
		Play.NoErrors();
	}

	[Fact]
	public void HelpPagesThroughNoFurtherThanFirstAndLast()
	{
		// Three pages are shown, 0 to 2. Back on page 0 stays on page 0. From page 1, two clicks
		// on Next land on page 2 and stay there, and each page change hides the page before it.
		Play.Start();
		Click("Helping");
		Assert.Equal("HELP FOR THE GAME", Play.Text("Title"));
		Assert.NotNull(Play.Text("Help En 0"));
		Click("HelpBack");
		Assert.NotNull(Play.Text("Help En 0"));
		Click("HelpNext");
		Assert.Null(Play.Text("Help En 0"));
		Assert.NotNull(Play.Text("Help En 1"));
		Click("HelpNext");
		Click("HelpNext");
		Assert.NotNull(Play.Text("Help En 2"));
		Assert.Null(Play.Text("Help En 1"));
		Click("HelpBack");
		Assert.NotNull(Play.Text("Help En 1"));
		Play.NoErrors();
	}

	// help opened again after the language changed shows its first page only, in the new language
	[Fact]
	public void HelpOpenedAfterTheLanguageChangedShowsOnlyItsFirstPage()
	{
		// The help was left on page 1 in English. After Russian is chosen, opening help shows
		// Russian page 0, and the English page 1 is no longer active.
		Play.Start();
		Click("Helping");
		Click("HelpNext");
		Click("Return");
		Click("Settings");
		Click("LangBox 1");
		Click("Return");
		Click("Helping");
		Assert.NotNull(Play.Text("Help Ru 0"));
		Assert.Null(Play.Text("Help En 1"));
		Play.NoErrors();
	}

	[Fact]
	public void LinksOpenTheStudioPagesAndCloseQuits()
	{
		// Each link click appends one address to Host.OpenedUrls in click order. Only Close sets
		// QuitRequested, so it is checked as false before Close and true after.
		Play.Start();
		Click("Twitter");
		Click("FaceBook");
		Click("VKontakt");
		Assert.Equal(new[] { "https://twitter.com/example_studio", "https://www.facebook.com/example.studio/", "https://vk.com/example_studio" }, Host.OpenedUrls);
		Assert.False(Host.QuitRequested);
		Click("Close");
		Assert.True(Host.QuitRequested);
		Play.NoErrors();
	}

	[Fact]
	public void NewGameClearsSavesButSettingsAndOpensTheStory()
	{
		// The saves mix game keys, an achievement and all four settings. After New game, the game
		// keys are deleted while all six achievements are written back as 0; the -1 default tells
		// a 0 that was written apart from a key that is missing. The settings keep their values,
		// and LanguageId 1 makes the story Russian.
		StartWith(("PlrMoneySum", 50), ("CurWorldIndex", 1), ("Achievement 2", 4), ("ControlId", 2), ("RenderDistId", 2), ("SwypeSensId", 0), ("LanguageId", 1));
		Click("Newly");
		Host.RunSeconds(9);
		Assert.False(PlayerPrefs.HasKey("PlrMoneySum"));
		Assert.False(PlayerPrefs.HasKey("CurWorldIndex"));
		for (int i = 0; i < 6; i++) Assert.Equal(0, PlayerPrefs.GetInt("Achievement " + i, -1));
		Assert.Equal(new[] { 2, 2, 0, 1 }, new[] { PlayerPrefs.GetInt("ControlId"), PlayerPrefs.GetInt("RenderDistId"), PlayerPrefs.GetInt("SwypeSensId"), PlayerPrefs.GetInt("LanguageId") });
		Assert.False(Menu.gameObject.activeSelf);
		Assert.Equal("Зона забрала старую деревню двадцать лет назад.", Play.Text("Site 0"));
		Play.NoErrors();
	}

	// a second new game on settings nobody chose: the same swipe turns the view as far, the far clip and the markers stay
	[Fact]
	public void NewGameAgainKeepsTheSettingsNobodyChose()
	{
		// The turn is measured in the first game, and the settings are measured again after a
		// second new game started through ExitMenu and the story. The far clip and both markers
		// must match box 0 of their rows.
		Play.NewGame();
		float turn = Swiped();
		Click("BtnInv");
		Click("ExitMenu");
		Host.RunSeconds(5);
		Play.ThroughStory();
		Assert.Equal(turn, Swiped(), 1);
		Assert.Equal(Menu.renderBoxes[0].rendDist, Menu.plrCamera.farClipPlane);
		Assert.Equal(Menu.renderBoxes[0].thisGui.pixelInset, Menu.renderMarker.pixelInset);
		Assert.Equal(Menu.swypeBoxes[0].thisGui.pixelInset, Menu.swypeMarker.pixelInset);
		Play.NoErrors();
	}

	// how far a 100 px swipe turns the view
	static float Swiped()
	{
		// This is the change in rotation.y across one 100 px horizontal swipe, so it follows the
		// current horizontal swipe sensitivity.
		float before = Menu.plrCtrl.rotation.y;
		Play.Do("swipe 100 0");
		return Menu.plrCtrl.rotation.y - before;
	}

	[Fact]
	public void ResumeStartsTheSavedGameWhereItWas()
	{
		// ExitMenu leaves the player at (5, 0.4, 3) in the save. After Resume, world 0 and the HUD
		// are up, condition reads 100, and the position comes back within 0.01.
		Play.NewGame();
		Play.Do("go 5 0.4 3");
		Click("BtnInv");
		Click("ExitMenu");
		Host.RunSeconds(5);
		Assert.True(Menu.master.activeSelf);
		Assert.False(Gui.gameObject.activeSelf);
		Click("Resume");
		Host.RunSeconds(10);
		Assert.False(Menu.gameObject.activeSelf);
		Assert.True(Gui.guiControl.activeSelf);
		Assert.True(Gui.gameWorlds[0].activeSelf);
		Assert.Equal("100", Play.Text("CondText"));
		Vector3 at = GameObject.FindWithTag("Player").transform.position;
		Assert.True(Vector3.Distance(new Vector3(5, 0.4f, 3), at) < 0.01f, "player at " + at);
		Play.NoErrors();
	}

	[Fact]
	public void StoryPagesNextAndBackAndStartsTheGame()
	{
		// On page 1 the back button shows the backHide texture and Back does nothing. On later
		// pages it shows backNorm. The game HUD stays off through page 4 and comes up only with
		// the Next after it, along with the first informer text.
		Play.Start();
		Click("Newly");
		Host.RunSeconds(9);
		HistoryManager story = Play.Get<HistoryManager>();
		Assert.Equal("1 / 4", StoryPage());
		Assert.Equal(story.backHide, story.btnBack.texture);
		Click("Back");
		Host.RunSeconds(9);
		Assert.Equal("1 / 4", StoryPage());
		Click("Next");
		Host.RunSeconds(9);
		Assert.Equal("2 / 4", StoryPage());
		Assert.Equal("Now stalkers live at the base and hunt for alienfacts.", Play.Text("Site 1"));
		Assert.Equal(story.backNorm, story.btnBack.texture);
		Click("Back");
		Host.RunSeconds(9);
		Assert.Equal("1 / 4", StoryPage());
		Assert.Equal(story.backHide, story.btnBack.texture);
		for (int page = 2; page <= 4; page++)
		{
			Click("Next");
			Host.RunSeconds(9);
			Assert.Equal(page + " / 4", StoryPage());
		}
		Assert.False(Gui.gameObject.activeSelf);
		Click("Next");
		Host.RunSeconds(10);
		Assert.False(story.gameObject.activeSelf);
		Assert.True(Gui.guiControl.activeSelf);
		Assert.Equal("Talk to Mihalych!", Play.Text("PlrInformer"));
		Play.NoErrors();
	}

	[Fact]
	public void DemoEndsWithTrialTextStorePageAndQuit()
	{
		// Counting from the HUD, the trial text is not shown at demoTime - 2 and is shown 2 s
		// later. Five seconds after that, nothing has been opened and no quit has been asked for.
		// By 12 s after the text, the one store page has been opened and quit has been requested.
		Play.NewGame();
		Assert.Equal(GameType.Demo, Gui.gameType);
		float demoTime = Gui.demoTime;
		// the HUD came up less than 2 s before NewGame returned; the limit counts from there
		Host.RunSeconds(demoTime - 2);
		Assert.Null(Play.Text("DemoText"));
		Host.RunSeconds(2);
		Assert.StartsWith("Time of trial game is over ...", Play.Text("DemoText"));
		Host.RunSeconds(5);
		Assert.Empty(Host.OpenedUrls);
		Assert.False(Host.QuitRequested);
		Host.RunSeconds(7);
		Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en" }, Host.OpenedUrls);
		Assert.True(Host.QuitRequested);
		Play.NoErrors();
	}

	// ---------- rules and branches ----------

	// each box of a row sets its own value, moves the row's marker to it and is saved
	[Fact]
	public void Settings_EachBoxOfEachRowSetsMarksAndSavesItsValue()
	{
		// For each index 0 to 2, one box of each row is clicked. Only control type i is active,
		// the far clip is 150, 300 or 600 in that order, the sensitivity equals the box's
		// swypeSens as a horizontal/vertical pair, and each row's marker takes that box's
		// pixelInset. The last pass leaves index 2 set, which the check after the loop relies on.
		Play.Start();
		Click("Settings");
		MenuManager menu = Menu;
		for (int i = 0; i < 3; i++)
		{
			Click("ControlBox " + i);
			for (int t = 0; t < 3; t++) Assert.Equal(t == i, menu.controlTypes[t].activeSelf);
			Assert.Equal(menu.controlBoxes[i].thisGui.pixelInset, menu.controlMarker.pixelInset);
			Assert.Equal(i, PlayerPrefs.GetInt("ControlId"));

			Click("RenderBox " + i);
			Assert.Equal(new[] { 150f, 300f, 600f }[i], menu.plrCamera.farClipPlane);
			Assert.Equal(menu.renderBoxes[i].thisGui.pixelInset, menu.renderMarker.pixelInset);
			Assert.Equal(i, PlayerPrefs.GetInt("RenderDistId"));

			Click("SwypeBox " + i);
			Assert.Equal(menu.swypeBoxes[i].swypeSens, new Vector2(menu.plrCtrl.rotateHor, menu.plrCtrl.rotateVer));
			Assert.Equal(menu.swypeBoxes[i].thisGui.pixelInset, menu.swypeMarker.pixelInset);
			Assert.Equal(i, PlayerPrefs.GetInt("SwypeSensId"));
		}
		// a box past the row is not there to click; the rows stay as they were
		Assert.Equal("> nothing active named ControlBox 3", Play.Do("click ControlBox 3"));
		Assert.True(menu.controlTypes[2].activeSelf);
		Click("Return");
		Assert.True(menu.master.activeSelf);
		Assert.False(menu.settings.activeSelf);
		Play.NoErrors();
	}

	// the language: titles, main button textures, help pages, game texts and the story, both ways
	[Fact]
	public void Language_RussianAndBackTranslateTitlesButtonsHelpGameTextsAndStory()
	{
		// The main buttons are checked by texture name, which ends in the language, while the
		// in-game texts are checked on the menu's own GUIText fields. LanguageId is saved as 1 for
		// Russian and 0 for English.
		Play.Start();
		MenuManager menu = Menu;
		Click("Settings");
		Click("LangBox 1");
		Assert.Equal(CurLanguage.Ru, Gui.curLanguage);
		Assert.Equal("Тип управления", Play.Text("ControlTitle"));
		Assert.Equal("Newly Ru", menu.mainButtons[0].texture.name);
		Assert.Equal("Close Ru", menu.mainButtons[5].texture.name);
		Assert.Equal("Торговать", menu.openTraderText.text);
		Assert.Equal("Текущее задание:", menu.questHelper.text);
		Assert.Equal(menu.langBoxes[1].thisGui.pixelInset, menu.langMarker.pixelInset);
		Assert.Equal(1, PlayerPrefs.GetInt("LanguageId"));

		Click("LangBox 0");
		Assert.Equal(CurLanguage.En, Gui.curLanguage);
		Assert.Equal("Move control type", Play.Text("ControlTitle"));
		Assert.Equal("Newly En", menu.mainButtons[0].texture.name);
		Assert.Equal("Trade", menu.openTraderText.text);
		Assert.Equal(0, PlayerPrefs.GetInt("LanguageId"));

		// Russian again: the help pages and the story are the Russian ones
		Click("LangBox 1");
		Click("Return");
		Click("Helping");
		Assert.Equal("ПОМОЩЬ ПО ИГРЕ", Play.Text("Title"));
		Assert.NotNull(Play.Text("Help Ru 0"));
		Assert.Null(Play.Text("Help En 0"));
		Click("HelpNext");
		Click("HelpNext");
		Click("HelpNext");
		Assert.NotNull(Play.Text("Help Ru 2"));
		Click("Return");
		Click("Newly");
		Host.RunSeconds(9);
		Assert.Equal("Зона забрала старую деревню двадцать лет назад.", Play.Text("Site 0"));
		Play.NoErrors();
	}

	// Resume without a save: the informer for infoTime, in the current language
	[Fact]
	public void Resume_WithoutSaveShowsTheInformerForInfoTime()
	{
		// The informer is still shown at infoTime - 1 and gone one second later. On the second try
		// it appears in Russian. The failed Resume writes no save and leaves the menu active.
		Play.Start();
		float infoTime = Menu.infoTime;
		Click("Resume");
		Assert.Equal("Save files not found...", Play.Text("InfoText"));
		Assert.True(Menu.master.activeSelf);
		Host.RunSeconds(infoTime - 1);
		Assert.NotNull(Play.Text("InfoText"));
		Host.RunSeconds(1);
		Assert.Null(Play.Text("InfoText"));

		Click("Settings");
		Click("LangBox 1");
		Click("Return");
		Click("Resume");
		Assert.Equal("Файлы сохранений не найдены...", Play.Text("InfoText"));
		Assert.False(PlayerPrefs.HasKey("PlrMoneySum"));
		Assert.True(Menu.gameObject.activeSelf);
		Play.NoErrors();
	}
}
