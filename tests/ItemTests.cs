// Picking up, notes, inventory, eating and healing, with the stash at the base of world 0
// (column i at x = -3 - 4i; rows: z -6 food, -10 medicine and ammo, -14 loot, -18 weapons, -22 outfit and notes).
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
	// walks to the stash item in column i of the row and presses F
	static void Pick(int i, int z)
	{
		// Column i lies at x = -3 - 4i: column 5 is at x = -23.
		Play.Do("go " + (-3 - 4 * i) + " 0.4 " + z);
		Play.Do("key f");
		// Two frames let the pick-up land before the next step reads the slots.
		Host.RunFrames(2);
	}

	/// <summary>
	/// First throws when no slot has that name.
	/// </summary>
	static SlotControl Slot(string name) { return Play.All<SlotControl>().First(s => s.name == name); }

	static void Eat(PlayerParam plr, float state)
	{
		// Every state starts at the same level, so any state the item lowers shows below it.
		plr.curDrying = plr.curHunger = plr.curBleeding = plr.curPoison = plr.curFreeze = plr.curCondition = state;
		Play.Do("click Feed Slot 0");
		Play.Do("click FeedApply");
	}

	[Fact]
	public void PickingUpFillsBackpackLootAndHands()
	{
		Play.NewGame();
		GuiManager gui = Play.Get<GuiManager>();
		Play.Do("go -3 0.4 -6");
		Assert.Equal("Feed Water", Play.Text("ItemType"));
		// Only the prompt opened by "go" makes the pick-up button clickable.
		Assert.Equal("> clicked ActionPicup", Play.Do("click ActionPicup"));
		Pick(5, -10);
		Pick(0, -14);
		Pick(1, -18);
		Pick(0, -22);
		Assert.Equal("Feed Water", Slot("Feed Slot 0").curItemName);
		Assert.Equal(16, Slot("Feed Slot 1").itemSum);
		Assert.Equal(SlotType.Ammo, Slot("Feed Slot 1").slotType);
		// The 16 rounds land in the backpack slot and in ammoSum[0] at once.
		Assert.Equal(16, gui.weapMng.ammoSum[0]);
		Assert.Equal(40, Slot("Loot Slot 0").itemCost);
		Assert.Equal("Pistol", gui.weaponRoots[2].GetChild(0).name);
		Assert.Equal(7, gui.plrParam.freezeGuard);
		Assert.Equal("Added to your backpack: 16 Ammo Pistol", gui.backPackInfo.text);
		Play.Do("key 2");
		Host.RunSeconds(2);
		Assert.Equal(2, gui.weapMng.curWeaponIndex);
		// The pistol's 8 and the 16 carried.
		Assert.Equal("8 / 16", Play.Text("TextWeap"));
		Play.NoErrors();
	}

	// with a bigger backpack (as the trader's sets it) the same loot stacks in its slot, weight and cost added
	[Fact]
	public void SameItemStacksUpToTheSlotLimit()
	{
		Play.NewGame();
		// With a limit of 2, the third battery (column 0, worth 40) opens Loot Slot 2, while slot
		// 0 holds two: 2 × 40 = 80.
		Play.Get<RigManager>().StartCoroutine("ChangeSlotLimit", 2);
		for (int i = 0; i < 5; i++)
		{
			Pick(i, -14);
		}
		Assert.Equal(2, Slot("Loot Slot 0").itemSum);
		Assert.Equal(80, Slot("Loot Slot 0").itemCost);
		Assert.Equal(2f, Slot("Loot Slot 0").itemWeight);
		Assert.Equal("Loot Wire", Slot("Loot Slot 1").curItemName);
		Assert.Equal("Loot Battery", Slot("Loot Slot 2").curItemName);
		Assert.Equal(1, Slot("Loot Slot 2").itemSum);
		Play.NoErrors();
	}

	// one item more than the slots take: the backpack, the loot or the rod's slot (the mine wants it too)
	[Theory]
	[InlineData(-6, 7, "Feed full!")]
	[InlineData(-14, 7, "Loot full!")]
	[InlineData(-18, 6, "Slot is busy!")]
	public void FullBackpackLootOrBusySlotSaysSo(int row, int count, string message)
	{
		Play.NewGame();
		// One pick more than the slots take; the message comes on the last pick.
		for (int i = 0; i < count; i++)
		{
			Pick(i, row);
		}
		Assert.Equal(message, Play.Text("ItemType"));
		// The pick-up button stays up, so the item is left where it lay.
		Assert.True(Play.Obj("ActionPicup").activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void NoteOpensItsTextAndQuestNotePointsTheMarker()
	{
		Play.NewGame();
		GuiManager gui = Play.Get<GuiManager>();
		Play.Do("go -11 0.4 -22");
		Assert.Equal("Read", Play.Text("OpenReadText"));
		Assert.Equal("> clicked OpenRead", Play.Do("click OpenRead"));
		Assert.StartsWith("Day 12.", Play.Text("NoteInfo"));
		Play.Do("click CloseNote");
		Assert.False(gui.guiReadNote.activeSelf);
		Assert.True(gui.guiControl.activeSelf);

		// the quest note, shown by its quest: F reads it, closing it points the quest marker at its gold
		Play.Obj("Note Miner").SetActive(true);
		Play.Do("go -19 0.4 -22");
		Play.Do("key f");
		Host.RunFrames(2);
		Assert.StartsWith("A page of a miner's diary", Play.Text("NoteInfo"));
		Play.Do("click CloseNote");
		// Closing the note moves the quest point onto the HUD prefab, which is named after the
		// gold.
		Assert.Same(gui.pcpCtrl.prefabHud.transform, gui.questMng.questPoint);
		Assert.Equal("Loot Gold", gui.questMng.questPoint.name);
		Play.NoErrors();
	}

	// the note spawned in world 0 (seed 2: Note Fisher at (5, -15)) is read alone: no other prompt lies there
	[Fact]
	public void SpawnedNoteReadsItsOwnText()
	{
		Play.NewGame(2);
		// Single throws unless exactly one of the spawner's notes is active.
		PicupControl note = Play.Get<GuiManager>().hidingSpawners[0].noteCtrls.Single(n => n.gameObject.activeSelf);
		Vector3 at = note.transform.position;
		Play.Do("go " + at.x + " 0.4 " + at.z);
		Play.Do("click OpenRead");
		Assert.Equal(note.itemInfoEn, Play.Text("NoteInfo"));
		Play.NoErrors();
	}

	[Fact]
	public void InventoryInfoClearAbortFastMenuAndPause()
	{
		Play.NewGame();
		GuiManager gui = Play.Get<GuiManager>();
		Pick(0, -6);
		Pick(0, -14);
		Pick(1, -18);
		Play.Do("click BtnInv");
		Assert.True(gui.rigging.activeInHierarchy);
		Play.Do("click 2");
		Assert.Equal("Pistol: Makarov pistol.", Play.Text("RiggingInfo"));

		// Aborting drops the pistol back into the world, with its cage
		Play.Do("click Aborting");
		Host.RunSeconds(3);
		Assert.Null(Slot("2").itemIcon.texture);
		Assert.Equal(0, gui.weaponRoots[2].childCount);
		// A null parent tells the dropped pistol from the stash's own pistol.
		PicupControl dropped = Play.All<PicupControl>().Single(p => p.name == "Pistol" && p.transform.parent == null);
		// The dropped pistol keeps its 8 rounds.
		Assert.Equal(8, dropped.itemSum);

		// the backpack: a second click on a selected slot offers to clear it
		Play.Do("click GoToBack");
		Play.Do("click Loot Slot 0");
		Assert.Equal("Loot Battery: An old battery.", Play.Text("BackPackInfo"));
		Assert.Equal("40", Play.Text("BackPackCost"));
		Play.Do("click Feed Slot 0");
		Assert.Equal("Feed Water: Bottle of water.", Play.Text("BackPackInfo"));
		Play.Do("click Feed Slot 0");
		Assert.Equal("Feed Water: Cleaning the current slot", Play.Text("BackPackInfo"));
		Play.Do("click ClearSlot");
		Assert.Equal(0, Slot("Feed Slot 0").itemSum);
		Play.Do("click CloseInv");
		Assert.False(gui.guiRigging.activeSelf);

		// picked up again, the fast menu takes it in hand
		Play.Do("go " + dropped.transform.position.x + " 0.4 " + dropped.transform.position.z);
		Play.Do("key f");
		Host.RunFrames(2);
		Play.Do("click BtnRig");
		Play.Do("click FastPistol");
		Host.RunSeconds(2);
		Assert.Equal(2, gui.weapMng.curWeaponIndex);
		// No ammo was picked up in this test, so none is carried besides the 8 in the pistol.
		Assert.Equal("8 / 0", Play.Text("TextWeap"));
		Play.Do("click BtnPause");
		// Pause stops game time; the second click restores it.
		Assert.Equal(0, Time.timeScale);
		Play.Do("click BtnPause");
		Assert.Equal(1, Time.timeScale);
		Play.NoErrors();
	}

	[Fact]
	public void FeedApplyHealsAndAspBoostWearsOff()
	{
		Play.NewGame();
		PlayerParam plr = Play.Get<PlayerParam>();
		// Column 2 of the medicine row is the item the therapy table leaves out; eaten at 50 it
		// lifts the condition to 90.
		Pick(2, -10);
		Play.Do("click BtnInv");
		Play.Do("click GoToBack");
		Eat(plr, 50);
		// Cleared so that only regeneration acts while aspTime runs.
		plr.curBleeding = plr.curPoison = plr.curFreeze = 0;
		Assert.Equal(0, Slot("Feed Slot 0").itemSum);
		Play.Do("click CloseInv");
		Assert.Equal("90", Play.Text("CondText"));
		Host.RunSeconds(plr.aspTime);
		// Whole-number precision covers the regeneration over aspTime.
		Assert.Equal(50, plr.curCondition, 0);
		Play.NoErrors();
	}

	// what each food and medicine lowers (D thirst, H hunger, B bleeding, P poison, F freeze; C condition up)
	[Fact]
	public void Therapy_EachFoodAndMedicineLowersItsStates()
	{
		(int col, int row, string name, string lowers)[] table =
		{
			(0, -6, "Feed Water", "D"), (1, -6, "Feed Meat", "H"), (2, -6, "Feed Kasha", "H"), (3, -6, "Feed Sprat", "H"),
			(4, -6, "Feed Crackers", "H"), (5, -6, "Feed BirchSup", "DHC"), (6, -6, "Feed Cloudberry", "DHPC"),
			(7, -6, "Feed Cranberry", "DHPC"), (8, -6, "Feed Mushroom", "HBC"), (0, -10, "Med Roller", "B"),
			(1, -10, "Med Antidot", "P"), (3, -10, "Med Regen", "BPFC"), (4, -10, "Med Balsam", "DHBPFC"),
		};
		Play.NewGame();
		PlayerParam plr = Play.Get<PlayerParam>();
		Play.Do("click BtnInv");
		Play.Do("click GoToBack");
		foreach (var item in table)
		{
			Pick(item.col, item.row);
			Assert.Equal(item.name, Slot("Feed Slot 0").curItemName);
			Eat(plr, 50);
			// The 49 and 51 thresholds leave a point either way for what regeneration adds
			// meanwhile.
			string lowered = (plr.curDrying < 49 ? "D" : "") + (plr.curHunger < 49 ? "H" : "") + (plr.curBleeding < 49 ? "B" : "")
				+ (plr.curPoison < 49 ? "P" : "") + (plr.curFreeze < 49 ? "F" : "") + (plr.curCondition > 51 ? "C" : "");
			// The item's name is part of both strings, so a failing row names its item.
			Assert.Equal(item.name + " " + item.lowers, item.name + " " + lowered);
		}
		Play.NoErrors();
	}
}
