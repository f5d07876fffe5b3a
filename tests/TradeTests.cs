// The trader at (8, 8) and the store at (-8, 8) in world 0; the store's free knife lies at (-10, 10),
// the stash (Scene.Items.cs) has loot at z -14 and weapons at z -18 (knife x -3, spade x -15).
using System.Linq;
using UnityEngine;
using Xunit;

public class TradeTests
{
	static GuiManager Gui { get { return Play.Get<GuiManager>(); } }
	static SlotControl Slot(string name) { return Play.All<SlotControl>().First(s => s.name == name); }

	static void Buy(string ware)
	{
		Play.Do("click Trade " + ware);
		Play.Do("click TradeBuy");
	}

	// puts the weapon of rig slot N into the store (walks there and opens it first)
	static void Store(string rigSlot)
	{
		Play.TakeAt(-8, 8);
		Play.Do("click " + rigSlot);
		Play.Do("click ItemSet");
	}

	[Fact]
	public void TraderSellsAfterTheChiefsTalkAndBuysLoot()
	{
		Play.NewGame();
		Play.TakeAt(8, 8);
		// Before the chief's talk the trader does not open and the hint is shown again.
		Assert.Equal("Talk to Mihalych!", Play.Text("PlrInformer"));
		Assert.False(Gui.guiTrader.activeSelf);
		Play.Do("go 0 0.4 14");
		Play.Do("click OpenQuester");
		for (int i = 0; i < 3; i++) Play.Do("click QuesterNext");
		Play.Do("click CloseQuester");
		// This is the loot the trader later buys for 40 EC.
		Play.TakeAt(-3, -14);
		Play.TakeAt(8, 8);
		Assert.True(Gui.guiTrader.activeSelf);
		Buy("Feed Water");
		Buy("Knife");
		Buy("Backpack");
		Play.Do("click Loot Slot 0");
		Play.Do("click LootSale");
		Assert.Equal("Added to your money 40 EC", Play.Text("BackPackInfo"));
		Buy("Scaner Bio");
		// This is the 1000 EC from the chief, minus the four buys, plus the 40 EC from the sale.
		Assert.Equal(240, Gui.rigMng.plrMoneySum);
		Assert.Equal(3, Gui.rigMng.rigSlotLimit);
		Assert.Equal("Feed Water", Slot("Feed Slot 0").curItemName);
		Assert.Equal("Knife", Gui.weaponRoots[1].GetChild(0).name);
		Assert.True(Gui.mapMarker.activeSelf && Gui.scanerBio.enabled);
		Assert.Null(Slot("Loot Slot 0").itemIcon.texture);
		Play.Do("click CloseTrader");
		Assert.False(Gui.guiTrader.activeSelf);
		Play.NoErrors();
	}

	// a loot slot sells for its cost, which is already the sum of its pieces
	[Fact]
	public void LootSalePaysTheSlotsCost()
	{
		Play.ResumeWith("SlotLimit", 3);
		// Three pieces of stash loot share one slot. Its cost, 120, is shown and paid as it is:
		// 1000 + 120 = 1120.
		foreach (int x in new[] { -3, -11, -19 }) Play.TakeAt(x, -14);
		Play.TakeAt(8, 8);
		Play.Do("click Loot Slot 0");
		Assert.Equal("120", Play.Text("BackPackCost"));
		Play.Do("click LootSale");
		Assert.Equal("Added to your money 120 EC", Play.Text("BackPackInfo"));
		Assert.Equal(1120, Gui.rigMng.plrMoneySum);
		Play.NoErrors();
	}

	// the states panel is the med scanner's: after the bio scanner alone, closing the inventory leaves it off
	[Fact]
	public void BioScanerAloneGivesNoStatesPanel()
	{
		Play.ResumeWith();
		Play.TakeAt(8, 8);
		Buy("Scaner Bio");
		Play.Do("click CloseTrader");
		Play.Do("go 0 0.4 0");
		Play.Do("click BtnInv");
		Play.Do("click CloseInv");
		Assert.True(Gui.scanerBio.enabled);
		Assert.False(Gui.statesPanel.activeSelf);
		Play.NoErrors();
	}

	// what TradeBuy refuses: a backpack no bigger than the one owned, a scanner owned, a ware too dear
	[Theory]
	[InlineData("Backpack", "You already have this backpack...")]
	[InlineData("Scaner Med", "You already have this scanner...")]
	[InlineData("Gun", "You haven`t got enough money to buy it!")]
	public void TradeBuyRefusesWhatIsOwnedOrTooDear(string ware, string message)
	{
		// SlotLimit 3 counts as the backpack owned and MedScaner 1 as the scanner owned. The Gun
		// costs more than the 1000 EC.
		Play.ResumeWith("SlotLimit", 3, "MedScaner", 1);
		Play.Do("go 8 0.4 8");
		Play.Do("click OpenTrader");
		Buy(ware);
		Assert.Equal(message, Play.Text("TraderInfo"));
		Assert.Equal(1000, Gui.rigMng.plrMoneySum);
		// A refused Gun gives no weapon to root 3.
		Assert.Null(Gui.weaponRoots[3].GetComponentInChildren<WeapControl>());
		Play.NoErrors();
	}

	// a saved backpack slot comes back by the name of its kind (the trader's lists), with its sum and info
	[Theory]
	[InlineData("Feed Slot 0", "Feed Fish", 2, "Fried fish.")]
	[InlineData("Feed Slot 0", "Ammo Gun", 10, "Rifle cartridges.")]
	[InlineData("Loot Slot 0", "Loot Alienfact", 1, "Alienfact.")]
	[InlineData("Loot Slot 0", "Loot Fish", 1, "Raw fish, cook it on a bonfire. (1.50 Kg)")]
	public void SavedSlotsComeBackByKind(string slot, string item, int sum, string info)
	{
		// Cost and weight are written for every case, but only raw fish shows its weight in the
		// info, as "(1.50 Kg)".
		Play.ResumeWith(slot, item, slot + "Sum", sum, slot + "Cost", 30, slot + "Weight", 1.5f);
		SlotControl ctrl = Slot(slot);
		Assert.Equal(item, ctrl.curItemName);
		Assert.Equal(sum, ctrl.itemSum);
		Assert.Equal(info, ctrl.curItemInfo);
		Assert.NotNull(ctrl.itemIcon.texture);
		if (item == "Ammo Gun") Assert.Equal(10, Gui.weapMng.ammoSum[1]);
		if (item == "Loot Fish") Assert.Equal("Feed Fish", ctrl.pcpCtrl.name);
		Play.NoErrors();
	}

	[Fact]
	public void StoreKeepsAWeaponAndGivesItBack()
	{
		Play.NewGame();
		Play.TakeAt(-10, 10);
		Store("1");
		Assert.Equal("Placed at the warehouse: Knife", Play.Text("StoreInfo"));
		Assert.Equal("Knife", PlayerPrefs.GetString("Store Knife 0"));
		Host.RunSeconds(1);
		// The door stands at 240 degrees a second after storing. It is back at rest 3 s after the
		// store closes.
		Assert.Equal(240f, Gui.storeCtrl.door.localEulerAngles.y, 0);
		Assert.Equal(0, Gui.weaponRoots[1].childCount);
		Play.Do("click Store Knife 0");
		Play.Do("click ItemGet");
		Assert.Equal("Knife", Gui.weaponRoots[1].GetChild(0).name);
		Assert.Null(Slot("Store Knife 0").itemIcon.texture);
		// No chief's talk happened, so the money stays at 0 and ItemGet charges nothing.
		Assert.Equal(0, Gui.rigMng.plrMoneySum);
		Play.Do("click CloseStore");
		Host.RunSeconds(3);
		Assert.Equal(0f, Quaternion.Angle(Gui.storeCtrl.door.localRotation, Quaternion.identity), 0);
		Assert.False(Gui.guiStore.activeSelf);
		Play.NoErrors();
	}

	// the knife slots take the knife and the spade; a third of their kind finds none
	[Fact]
	public void NoFreeSlotOfItsKindSaysSo()
	{
		Play.NewGame();
		Play.TakeAt(-10, 10);
		Store("1");
		Play.Do("click CloseStore");
		// The stash knife (x -3) and the spade (x -15). The knife goes to rig slot 1 and the spade
		// to slot 4, as the clicks below show.
		Play.TakeAt(-3, -18);
		Play.TakeAt(-15, -18);
		Store("1");
		Play.Do("click 4");
		Play.Do("click ItemSet");
		Assert.Equal("No available slots...", Play.Text("StoreInfo"));
		Assert.Equal("Spade Sap", Slot("4").curItemName);
		Assert.NotNull(Slot("4").itemIcon.texture);
		Assert.Equal(new[] { "Knife", "Knife" }, Gui.storeCtrl.SlotsKnife.Select(s => s.curItemName));
		Play.NoErrors();
	}
}
