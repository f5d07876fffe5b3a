// ExitMenu saves and goes back to the menu; Resume gives back what was saved. In world 0 the stash
// (Scene.Items.cs) has food at z -6, medicine and ammo at z -10, loot at z -14, weapons at z -18 and the
// raincoat at (-3, -22); raw fish lies at (0, -11); the store is at (-8, 8), its free knife at (-10, 10),
// the trader at (8, 8); the teleport to the swamp at (-40, -40), back to the base at (140, -40).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
	static GuiManager Gui { get { return Play.Get<GuiManager>(); } }
	static PlayerParam Plr { get { return Play.Get<PlayerParam>(); } }
	static SlotControl Slot(string name) { return Play.All<SlotControl>().First(s => s.name == name); }

	static void SaveAndResume()
	{
		Play.Do("click BtnInv");
		Play.Do("click ExitMenu");
		Host.RunSeconds(3);
		Play.Resume();
	}

	// what show lists of the slots, money, world and place
	static string[] Saved()
	{
		// Program.Show indents these lines by two spaces, and the expected lines below carry the
		// same indent.
		return Program.Show().Split('\n').Select(l => l.TrimEnd())
			.Where(l => l.StartsWith("  slot ") || l.StartsWith("  money") || l.StartsWith("  world") || l.StartsWith("  player at")).ToArray();
	}

	[Fact]
	public void SaveInTheSwampQuitAndResumeGivesAllBack()
	{
		Play.NewGame();
		Play.Do("go 0 0.4 14");
		Play.Do("click OpenQuester");
		for (int i = 0; i < 3; i++) Play.Do("click QuesterNext");
		Play.Do("click CloseQuester");
		// One pick from each stash row, the raw fish, the raincoat and the store's free knife
		// (positions in the header).
		foreach (var (x, z) in new[] { (-3, -6), (-3, -10), (-23, -10), (-3, -14), (0, -11), (-7, -18), (-3, -22), (-10, 10) }) Play.TakeAt(x, z);
		Play.TakeAt(-8, 8);
		// Slot 1 holds the knife just taken. ItemSet puts it in the store, as "slot Store Knife 0"
		// shows.
		Play.Do("click 1");
		Play.Do("click ItemSet");
		Play.Do("click CloseStore");
		Play.TakeAt(8, 8);
		Play.Do("click Trade Backpack");
		Play.Do("click TradeBuy");
		Play.Do("click CloseTrader");
		Play.Do("key 2");
		Host.RunSeconds(2);
		// This one shot is what the "7 / 16" after the resume checks.
		Play.Do("touch BtnFire");
		Play.Do("go -40 0.4 -40");
		Host.RunSeconds(4);
		Play.Do("go 70 0.4 50"); // the poison fog
		Host.RunSeconds(3);
		Play.Do("go 125 0.4 -10");
		Host.RunSeconds(1);
		string[] saved = Saved();
		float[] states = { Plr.curCondition, Plr.curDrying, Plr.curHunger, Plr.curPoison };
		int minutes = Gui.clockCtrl.hours * 60 + Gui.clockCtrl.minutes;
		foreach (string line in new[] { "money 550 EC  slot limit 3", "slot Feed Slot 1: Med Roller x1", "slot Feed Slot 2: Ammo Pistol x16", "slot Loot Slot 1: Loot Fish x1",
			"slot 2: Pistol", "slot Cape: Raincoat", "slot Store Knife 0: Knife", "world 1 (World Swamp)", "player at (125.0, 0.4, -10.0)" })
			Assert.Contains("  " + line, saved);

		SaveAndResume();
		// Store slots show in Show only once the store has been opened, so they are left out here
		// and checked at the end.
		Assert.Equal(saved.Where(l => !l.StartsWith("  slot Store")), Saved());
		// Time runs during saving and resuming, so the states may drift by less than 1.
		Assert.Equal(states, new[] { Plr.curCondition, Plr.curDrying, Plr.curHunger, Plr.curPoison }, (a, b) => Math.Abs(a - b) < 1f);
		// The save and resume waits let 1 to 8 game minutes pass on the clock.
		Assert.InRange(Gui.clockCtrl.hours * 60 + Gui.clockCtrl.minutes - minutes, 1, 8);
		Assert.Equal(7f, Plr.freezeGuard);
		Assert.Null(Play.Text("PlrInformer"));
		Play.Do("key 2");
		Host.RunSeconds(2);
		Assert.Equal("7 / 16", Play.Text("TextWeap"));
		// the warehouse keeps its knife: not in the hands, shown when the store opens
		Play.Do("go 140 0.4 -40");
		Host.RunSeconds(4);
		Play.TakeAt(-8, 8);
		Host.RunSeconds(0.1f);
		Assert.Equal(0, Gui.weaponRoots[1].childCount);
		Assert.Contains("  slot Store Knife 0: Knife", Saved());
		Play.NoErrors();
	}

	// a saved rig slot comes back by SlotControl.Start's rigging branch: a weapon into its hands' root with its
	// saved cage, an outfit with its guard as saved (PlayerParam's, not raised twice)
	[Theory]
	[InlineData("2", "Pistol", "PistolCageSum", 3)]
	[InlineData("Cape", "Raincoat", "FreezeGuard", 7)]
	[InlineData("Mask", "Gas Mask", "PoisonGuard", 2)]
	public void SavedRigSlotsComeBack(string slot, string item, string key, int value)
	{
		// ResumeWith calls SetFloat only for a float, so a guard must be cast to float while a
		// cage stays an int.
		Play.ResumeWith(slot, item, slot + "Sum", 0, key, key.EndsWith("Guard") ? (object)(float)value : value);
		Assert.Equal(item, Slot(slot).curItemName);
		Assert.NotNull(Slot(slot).itemIcon.texture);
		if (slot == "2")
		{
			WeapControl weap = Gui.weaponRoots[2].GetChild(0).GetComponent<WeapControl>();
			Assert.Equal(value, weap.cageBullets);
			Assert.Contains(weap.gameObject, Gui.weapMng.curWeapons);
		}
		else Assert.Equal(value, key == "FreezeGuard" ? Plr.freezeGuard : Plr.poisonGuard);
		Assert.Equal(1000, Gui.rigMng.plrMoneySum);
		Play.NoErrors();
	}

	// a weapon saved in the warehouse stays there (not in the hands) with the cage it was left with
	[Fact]
	public void SavedStoreSlotKeepsItsWeapon()
	{
		Play.ResumeWith("Store Pistol 0", "Pistol", "PistolCageRest", 5);
		Play.TakeAt(-8, 8);
		Host.RunSeconds(0.1f);
		Assert.Equal(0, Gui.weaponRoots[2].childCount);
		Assert.Equal("Pistol", Slot("Store Pistol 0").curItemName);
		Play.Do("click Store Pistol 0");
		Play.Do("click ItemGet");
		Assert.Equal(5, Gui.weaponRoots[2].GetChild(0).GetComponent<WeapControl>().cageBullets);
		Assert.Equal("Pistol", Slot("2").curItemName);
		Play.NoErrors();
	}

	// saving again: loot keeps its sum, cost and weight (one more raw fish picked up); a slot emptied is no longer saved
	[Fact]
	public void SavingAgainKeepsLootAndDropsClearedSlots()
	{
		// The fish picked below adds 1 piece, 20 EC and 1.0 kg, so 2 / 40 / 2.5 become 3 / 60 /
		// 3.5.
		Play.ResumeWith("SlotLimit", 3, "Feed Slot 0", "Feed Water", "Feed Slot 0Sum", 2,
			"Loot Slot 0", "Loot Fish", "Loot Slot 0Sum", 2, "Loot Slot 0Cost", 40, "Loot Slot 0Weight", 2.5f);
		Play.TakeAt(0, -11);
		Play.Do("click BtnInv");
		Play.Do("click GoToBack");
		Play.Do("click Feed Slot 0");
		Play.Do("click Feed Slot 0");
		Play.Do("click ClearSlot");
		Play.Do("click ExitMenu");
		Host.RunSeconds(3);
		Play.Resume();
		Assert.Null(Slot("Feed Slot 0").itemIcon.texture);
		Assert.False(PlayerPrefs.HasKey("Feed Slot 0"));
		SlotControl loot = Slot("Loot Slot 0");
		Assert.Equal(new object[] { "Loot Fish", 3, 60, 3.5f }, new object[] { loot.curItemName, loot.itemSum, loot.itemCost, loot.itemWeight });
		Assert.Equal("Raw fish, cook it on a bonfire. (3.50 Kg)", loot.curItemInfo);
		Play.NoErrors();
	}
}
