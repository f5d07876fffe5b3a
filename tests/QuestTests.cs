// The chief's talk, the quests from start to end, quest progress.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests resume a save through ResumeAt, take the quest from the chief, and finish it the way
/// Ends does for that quest index. Quest progress is read from QuestManager's questStatus, which is
/// "QuestStart" while a quest runs and "QuestFinal" once it is done.
/// </summary>
public class QuestTests
{
	/// <summary>
	/// Both are looked up anew on each access, so they follow the scene that Play.Resume or
	/// Play.ResumeWith loaded last.
	/// </summary>
	static GuiManager Gui { get { return Play.Get<GuiManager>(); } }
	static QuestManager Mng { get { return Play.Get<QuestManager>(); } }

	// a saved game after the chief's talk, at the given quest, resumed at the chief
	static void ResumeAt(int questIndex)
	{
		// ResumeWith writes 1000 EC first, and this pair then writes 0 over it. The player
		// therefore starts with no money, so a quest reward is the whole balance: 300 after quest
		// 0. The point (0, 0.4, 14) is where the chief is reached in every test.
		Play.ResumeWith("PlrMoneySum", 0, "CurQuestIndex", questIndex);
		Play.Do("go 0 0.4 14");
	}

	// talks to the chief (F) until he has a job, then takes it
	static void TakeQuest()
	{
		// The loop makes at most 20 tries: it closes the panel, presses F, and waits 0.1 s,
		// stopping once the quester panel and its next button are both active. If no job appears
		// in that time, the assertion on the chief's text fails and shows what he said instead.
		for (int i = 0; i < 20 && !(Gui.guiQuester.activeSelf && Gui.chiefNext.activeSelf); i++)
		{
			Play.Do("click CloseQuester");
			Play.Do("key f");
			Host.RunSeconds(0.1f);
		}
		Assert.Equal("<color=#FF8000FF>MIHALICH:</color>\nI have a job for you.", Gui.chiefInfo.text);
		// Clicking next on the job offer is what takes the quest; the status must be QuestStart
		// right away.
		Play.Do("click QuesterNext");
		Assert.Equal("QuestStart", Mng.questStatus);
		Play.Do("click CloseQuester");
	}

	static void GoTo(string name)
	{
		// The point is raised by 0.4, as the other go commands are, so the player stands on the
		// object rather than inside it.
		Vector3 p = Host.FindActive(name).transform.position;
		Play.Do("go " + p.x + " " + (p.y + 0.4f) + " " + p.z);
	}

	/// <summary>
	/// The current quest object is selected by curQuestIndex.
	/// </summary>
	static GameObject Quest { get { return Mng.quests[Mng.curQuestIndex]; } }
	/// <summary>
	/// Inactive children are included in the search, but only an active one matches. First throws
	/// if none does.
	/// </summary>
	static GameObject Child(string name) { return Quest.GetComponentsInChildren<Transform>(true).First(t => t.name == name && t.gameObject.activeInHierarchy).gameObject; }

	[Fact]
	public void ChiefsFirstTalkPaysAndShowsStartObjects()
	{
		// The talk takes three clicks on next. The starting food appears only on the third click,
		// and a fourth click finds no button. The 1000 EC is paid during the talk, but
		// ChiefDialogPassed is saved only when the panel closes.
		Play.NewGame();
		Play.Do("go 0 0.4 14");
		Assert.StartsWith("> clicked", Play.Do("click OpenQuester"));
		Assert.Contains("I am Mihalych", Play.Text("ChiefInfo"));
		Assert.StartsWith("> nothing active", Play.Do("click CloseQuester"));
		Play.Do("click QuesterNext");
		Play.Do("click QuesterNext");
		Assert.False(Play.Obj("Feed Bread").activeSelf);
		Play.Do("click QuesterNext");
		Assert.Contains("food and money to start", Play.Text("ChiefInfo"));
		Assert.StartsWith("> nothing active", Play.Do("click QuesterNext"));
		Assert.Equal(1000, Play.Get<RigManager>().plrMoneySum);
		Assert.True(Play.Obj("Feed Bread").activeSelf && Play.Obj("Feed Canned").activeSelf);
		Assert.False(PlayerPrefs.HasKey("ChiefDialogPassed"));
		Play.Do("click CloseQuester");
		Assert.False(Gui.guiQuester.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("ChiefDialogPassed"));
		Play.NoErrors();
	}

	[Fact]
	public void FinishedQuestPaysCountsAndWaitsBeforeTheNext()
	{
		ResumeAt(0);
		TakeQuest();
		Assert.Equal("Feed Ration", Play.Get<RigManager>().feedCtrls[0].curItemName);
		// talks while the quest runs start no other
		for (int i = 0; i < 10 && Gui.chiefInfo.text != "<color=#FF8000FF>MIHALICH:</color>\nFinish your job first."; i++)
		{
			Play.Do("click CloseQuester");
			Play.Do("key f");
		}
		Assert.Equal("<color=#FF8000FF>MIHALICH:</color>\nFinish your job first.", Gui.chiefInfo.text);
		Assert.Equal(0, Mng.curQuestIndex);
		Play.Do("click CloseQuester");
		GoTo("Tower Path");
		GoTo("Old Tower");
		// The quest needs time after the last point to turn to QuestFinal; 1.5 s is enough here.
		Host.RunSeconds(1.5f);
		Assert.Equal("QuestFinal", Mng.questStatus);
		Play.Do("go 0 0.4 14");
		Play.Do("key f");
		Assert.EndsWith("Added to your money: +</color>300", Play.Text("ChiefInfo"));
		Play.Do("click CloseQuester");
		// Starting from 0 EC, the reward leaves exactly 300. Achievement 1 counts the completed
		// quest, and CurQuestIndex moves on to 1.
		Assert.Equal(300, Play.Get<RigManager>().plrMoneySum);
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurQuestIndex"));
		Assert.False(Mng.quests[0].activeSelf);
		// Five talks in a row must all say there is no work, so the next quest is not offered
		// straight after the reward.
		for (int i = 0; i < 5; i++)
		{
			Play.Do("key f");
			Assert.Equal("<color=#FF8000FF>MIHALICH:</color>\nNo work for now, come later.", Gui.chiefInfo.text);
			Play.Do("click CloseQuester");
		}
		Play.NoErrors();
	}

	[Fact]
	public void LastQuestOpensTheFinalMenuAndFreePlayClosesIt()
	{
		// Index 10 is the last quest. Finishing it saves CurQuestIndex 11 and opens the final
		// screen, and a later resume keeps the chief hidden.
		ResumeAt(10);
		TakeQuest();
		Assert.True(Play.Obj("Sergeich").activeSelf);
		GoTo("Old Farm");
		Host.RunSeconds(1.5f);
		Assert.False(Play.Obj("Chief").activeSelf);
		Play.Do("go 0 0.4 14");
		Assert.Equal("Letter from Mihalych", Play.Text("QuesterType"));
		Play.Do("click OpenQuester");
		Assert.False(Play.Obj("Letter").activeSelf);
		Play.Do("click CloseQuester");
		Assert.Equal(11, PlayerPrefs.GetInt("CurQuestIndex"));
		Assert.Equal("The expedition is over. The Zone is yours.", Play.Text("FinalText"));
		Play.Do("click FreePlay");
		Assert.False(Gui.guiFinal.activeSelf);
		Assert.True(Gui.guiControl.activeSelf);
		// a game resumed after the end: the chief stays away, the supplies are there
		Play.Resume();
		Assert.False(Play.Obj("Chief").activeSelf);
		Assert.True(Play.Obj("Feed Attic Supplies").activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void PathStepsLeadFromPointToPointWithArrowAndDistance()
	{
		ResumeAt(7);
		TakeQuest();
		QuestManager mng = Mng;
		Assert.Equal("Marsh Path 1", mng.questPoint.name);
		Host.RunSeconds(0.1f);
		Assert.True(mng.questArrow.gameObject.activeSelf);
		// The shown distance must be within 1 of the true distance from the player to the current
		// point, which allows for rounding in the text.
		Assert.InRange(float.Parse(mng.distText.text) - Vector3.Distance(mng.questPoint.position, Play.Obj("Player").transform.position), -1f, 1f);
		GoTo("Marsh Path 1");
		Assert.Equal("Marsh Path 2", mng.questPoint.name);
		// The arrow is hidden while the player stands at the next point and shows again once the
		// player moves away from it.
		Assert.False(mng.questArrow.gameObject.activeSelf);
		Play.Do("go 0 0.4 14");
		Assert.True(mng.questArrow.gameObject.activeSelf);
		GoTo("Marsh Path 2");
		GoTo("Marsh Path 3");
		Assert.Equal("QuestStart", mng.questStatus);
		Host.RunSeconds(1.5f);
		Assert.Equal("QuestFinal", mng.questStatus);
		Assert.Null(mng.questPoint);
		Assert.False(mng.questArrow.gameObject.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void QuestItemStaysWhenTheLootIsFull()
	{
		// Every loot slot is filled to its sumLimit with a stone icon, so no slot can take the
		// journal. The quest keeps running and the journal stays in the world.
		ResumeAt(9);
		TakeQuest();
		foreach (SlotControl slot in Play.Get<RigManager>().lootCtrls)
		{
			slot.itemIcon.texture = new Texture("Icon Loot Stone");
			slot.itemSum = slot.sumLimit;
		}
		PickUp("Loot Journal");
		Assert.Equal("Loot full!", Play.Text("ItemType"));
		Assert.Equal("QuestStart", Mng.questStatus);
		Assert.NotNull(Host.FindActive("Loot Journal"));
		Play.NoErrors();
	}

	// the expedition's journal lies out of the swamp teleport's reach: the player picks it up and stays at the base
	[Fact]
	public void JournalIsPickedUpWithoutTeleporting()
	{
		// After the pickup and 3 s, the quest is final and world 0 is still active.
		ResumeAt(9);
		TakeQuest();
		PickUp("Loot Journal");
		Host.RunSeconds(3);
		Assert.Equal("QuestFinal", Mng.questStatus);
		Assert.True(Gui.gameWorlds[0].activeSelf);
		Play.NoErrors();
	}

	// what ends each quest, done as the player (or, for a fish and a kill, as the game's fishing place and weapon) does it
	static readonly Action[] Ends =
	{
		() => { GoTo("Tower Path"); GoTo("Old Tower"); },
		() => { Fish(6.5f); Assert.Equal("QuestStart", Play.Get<QuestManager>().questStatus); Fish(6f); },
		() => Kill("Quest Beast"),
		() => PickUp(Play.Get<QuestManager>().questPoint.name),
		() => Kill("Quest Thief"),
		() => PickUp("Loot Case"),
		() => { GoTo("Note Geologist"); Play.Do("click OpenRead"); Play.Do("click CloseNote"); Assert.Equal("Loot Geologist Box", Play.Get<QuestManager>().questPoint.name); PickUp("Loot Geologist Box"); },
		() => { GoTo("Marsh Path 1"); GoTo("Marsh Path 2"); GoTo("Marsh Path 3"); },
		() => { GoTo("Crash Site"); Host.RunSeconds(1.1f); Assert.True(Child("Copter Wreck").activeSelf); Assert.False(Play.Obj("Crash Smoke").activeSelf); },
		() => PickUp("Loot Journal"),
		() => GoTo("Old Farm"),
	};

	/// <summary>
	/// The weight is set on the first Loot Fish and its Picuped coroutine is started directly, with
	/// no walking. One frame lets the coroutine run.
	/// </summary>
	static void Fish(float weight)
	{
		PicupControl fish = Play.All<PicupControl>().First(p => p.name == "Loot Fish");
		fish.curWeight = weight;
		fish.StartCoroutine("Picuped");
		Host.RunFrames(1);
	}

	static void Kill(string name)
	{
		// The hit goes to the active child's DamageManager: 150 damage with the source "Weapon".
		// One frame lets the kill register.
		Child(name).GetComponent<DamageManager>().ApplyDamage(150, "Weapon");
		Host.RunFrames(1);
	}

	static void PickUp(string name)
	{
		GoTo(name);
		Play.Do("key f");
	}

	[Theory]
	[InlineData(0, "Walk the path to the old tower.")]
	[InlineData(1, "Catch 12 kg of fish.")]
	[InlineData(2, "Find and kill the beast.")]
	[InlineData(3, "Find a strange sample.")]
	[InlineData(4, "Kill the thief at its lair.")]
	[InlineData(5, "Bring back the lost case.")]
	[InlineData(6, "Find the geologist's note and his box.")]
	[InlineData(7, "Walk the marsh path.")]
	[InlineData(8, "Find the crash site.")]
	[InlineData(9, "Find the lost expedition.")]
	[InlineData(10, "Go to the old farm.")]
	public void EachQuestStartsAndEndsItsOwnWay(int index, string helper)
	{
		// Each quest must be active with its own helper text and a quest point before it is
		// finished. Afterwards the status is final, the informer asks the player to return, and
		// the helper is hidden.
		ResumeAt(index);
		TakeQuest();
		Assert.True(Mng.quests[index].activeSelf);
		Assert.Equal(helper, Play.Text("QuestHelp"));
		Assert.NotNull(Mng.questPoint);
		Ends[index]();
		Host.RunSeconds(1.1f);
		Assert.Equal("QuestFinal", Mng.questStatus);
		Assert.Equal("Quest done! Return to Mihalych.", Play.Text("PlrInformer"));
		Assert.Null(Play.Text("QuestHelp"));
		Play.NoErrors();
	}
}
