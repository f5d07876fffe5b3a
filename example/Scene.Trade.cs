// Trade and store: the trader's wares in his menu (food, medicine and ammo, weapons, outfits,
// backpacks, scanners), the kinds of food and loot the saved slots are restored by, and the warehouse by
// the base with its knife, pistol and gun slots, its own weapons and a free knife for a new game.
using UnityEngine;

public static partial class Scene
{
	// the trader at (8, 8), the store at (-8, 8) (Scene.BuildBase); what they sell and keep lives in Goods;
	// built after the camp (Scene.Build), whose raw and cooked food the trader's lists name
	static Transform goods;

	static partial void BuildTradeJobs()
	{
		// active from the start and in every world, out of reach (no colliders): bought and taken out by script
		goods = Obj("Goods", null).transform;
		BuildTrader();
		BuildStore();
	}

	// ---------- the trader ----------

	static void BuildTrader()
	{
		Transform t = guiMng.guiTrader.transform;
		GameObject[] feeds = { itemWater, itemMeat, itemKasha, itemSprat, itemCrackers, medRoller, medAntidot, medAsp, medRegen, medBalsam, ammoPistol, ammoGun };
		GameObject[] rigs = { pickupKnife, pickupPistol, pickupGun, pickupSpade, pickupSpining, pickupBlastMine, pickupDetector };
		GameObject[] outfits = { outfitMask, outfitCape, outfitLegs, outfitVest, outfitGloves };
		// One running index over every ware, so the slots fill the ten-a-row grid without gaps:
		// feeds 0–11, rigs 12–18, outfits 19–23, backpacks 24–25, scanners 26–27.
		int n = 0;
		PicupControl[] feedWares = new PicupControl[feeds.Length];
		// The feed wares are kept because they also head traderCtrl.feedPcpCtrl, in the same
		// order.
		for (int i = 0; i < feeds.Length; i++) feedWares[i] = Ware(Goods(feeds[i], PicupType.Real), SlotType.ShipFeed, t, n++).pcpCtrl;
		foreach (GameObject rig in rigs) Ware(Goods(rig, PicupType.Real), SlotType.ShipRig, t, n++);
		foreach (GameObject outfit in outfits) Ware(Goods(outfit, PicupType.Real), SlotType.ShipOutfit, t, n++);
		// backpacks: the slot limit they raise to; scanners: named as TradeBuy knows them; no items, Picuped leaves them
		Ware(Own(Item("Backpack", ItemType.ExpKit, "", "", 300, "Backpack: 3 items a slot.", "Рюкзак: 3 предмета на слот.")), SlotType.ShipBackPack, t, n++).sumLimit = 3;
		Ware(Own(Item("Big Backpack", ItemType.ExpKit, "", "", 700, "Big backpack: 5 items a slot.", "Большой рюкзак: 5 предметов на слот.")), SlotType.ShipBackPack, t, n++).sumLimit = 5;
		Ware(Own(Item("Scaner Bio", ItemType.ExpKit, "", "", 400, "Bio scanner: marks you on the map.", "Биосканер: метка на карте.")), SlotType.ShipScaner, t, n++);
		Ware(Own(Item("Scaner Med", ItemType.ExpKit, "", "", 250, "Med scanner: shows your states.", "Медсканер: показывает состояние.")), SlotType.ShipScaner, t, n++);

		// the kinds the saved feed and loot slots are restored by (SlotControl.Start), by name: the wares and the other
		// food and loot; food and loot give their info once started (active copies), raw loot its own (the templates)
		PicupControl mushrooms = System.Array.Find(guiMng.forageSpawners[0].foragePrefabs, f => f.name == "Loot Mushrooms").GetComponent<PicupControl>();
		// The mushrooms above are found by name among world 0's forage, where BuildSpawns appended
		// them. BuildWorldJobs must run first, or Find returns null. That entry is the template
		// itself, not a copy. Its prefabHud is the cooked Feed Mushrooms, so the fifth kind here
		// is the cooked one.
		PicupControl[] feedKinds =
		{
			Goods(itemCloudberry, PicupType.Real), Goods(itemBirchSup, PicupType.Real), Goods(itemCranberry, PicupType.Real), Goods(itemMushroom, PicupType.Real),
			Goods(mushrooms.prefabHud, PicupType.Real), Goods(feedFish.gameObject, PicupType.Real), Goods(feedPork.gameObject, PicupType.Real)
		};
		// Wares first, then kinds: 12 wares and 7 kinds give 19 entries.
		traderCtrl.feedPcpCtrl = new PicupControl[feedWares.Length + feedKinds.Length];
		feedWares.CopyTo(traderCtrl.feedPcpCtrl, 0);
		feedKinds.CopyTo(traderCtrl.feedPcpCtrl, feedWares.Length);
		traderCtrl.lootPcpCtrl = new PicupControl[]
		{
			Goods(lootBattery, PicupType.Real), Goods(lootWire, PicupType.Real), Goods(itemFlorum, PicupType.Real), Goods(itemAlienfact, PicupType.Real),
			GoldKind(), Goods(monster.GetComponent<EnemyControl>().lootScr.gameObject, PicupType.Real), mushrooms, lootFish, lootPork
		};
	}

	// the gold is dug out where it is hidden (PrizeControl); its kind is only the loot
	static PicupControl GoldKind()
	{
		PicupControl gold = Goods(itemGold, PicupType.Real);
		// DestroyImmediate takes it off this copy at once, before the copy can start. The itemGold
		// template keeps its PrizeControl.
		Object.DestroyImmediate(gold.GetComponent<PrizeControl>());
		return gold;
	}

	// a copy of an item template among the goods, bought (Real) or kept in the store (Store)
	static PicupControl Goods(GameObject template, PicupType type)
	{
		GameObject go = Object.Instantiate(template);
		// Instantiate names the copy with "(Clone)" added. The template's name is put back because
		// slots look kinds up by name.
		go.name = template.name;
		PicupControl pcp = Own(go.GetComponent<PicupControl>());
		// This is set after Own, which always sets Real.
		pcp.picupType = type;
		return pcp;
	}

	// an item made one of the goods: no colliders (nothing to walk into), a ware (Real)
	static PicupControl Own(PicupControl pcp)
	{
		pcp.transform.SetParent(goods, false);
		// The true flag includes inactive children, so no part of a ware can be walked into or
		// triggered.
		foreach (Collider col in pcp.GetComponentsInChildren<Collider>(true)) Object.DestroyImmediate(col);
		pcp.picupType = PicupType.Real;
		return pcp;
	}

	// a slot of the trader's menu, ten a row on the right: the ware's name, info, cost and icon
	static SlotControl Ware(PicupControl pcp, SlotType type, Transform parent, int index)
	{
		// Column is index % 10 and row is index / 10, 55 px apart for 50 px slots. Index 23 lands
		// at (865, 530).
		SlotControl slot = Slot("Trade " + pcp.name, parent, new Rect(700 + index % 10 * 55, 640 - index / 10 * 55, 50, 50), type, false);
		slot.pcpCtrl = pcp;
		slot.curItemName = pcp.name;
		slot.itemInfoEn = pcp.itemInfoEn;
		slot.itemInfoRu = pcp.itemInfoRu;
		slot.itemCost = pcp.itemCost;
		slot.itemIcon.texture = pcp.icon;
		slot.selector = guiMng.selectorTrader;
		slot.informer = guiMng.traderInfo;
		slot.costInfo = traderCost;
		slot.button = btnTradeBuy;
		return slot;
	}

	// ---------- the store ----------

	static void BuildStore()
	{
		Transform s = guiMng.guiStore.transform;
		// the store's own weapons, named as the hand models; taking one out costs nothing
		GameObject[] weapons = { pickupKnife, pickupPistol, pickupGun, pickupSpade, pickupSpining, pickupBlastMine, pickupDetector };
		// This replaces the empty array BuildBase set. Scene.Save.cs appends the outfits after
		// these seven.
		storeCtrl.pcpCtrl = new PicupControl[weapons.Length];
		for (int i = 0; i < weapons.Length; i++)
		{
			storeCtrl.pcpCtrl[i] = Goods(weapons[i], PicupType.Store);
			// Goods keeps the template's cost, so it is zeroed on the copy.
			storeCtrl.pcpCtrl[i].itemCost = 0;
		}
		// two slots of each kind: knife (and spade), pistol (and rod, mine), gun (and detector)
		storeCtrl.SlotsKnife = StoreSlots("Store Knife", s, 0);
		// Rows 0, 1 and 2 sit at y 640, 550 and 460.
		storeCtrl.SlotsPistol = StoreSlots("Store Pistol", s, 1);
		storeCtrl.SlotsGun = StoreSlots("Store Gun", s, 2);

		// a new player finds an old knife in the warehouse; gone once the game was saved
		GameObject knife = Object.Instantiate(pickupKnife);
		// The knife is not made with Goods, so it keeps its colliders and can be picked up. Its
		// parent is the store's parent, world 0.
		knife.name = pickupKnife.name;
		knife.transform.SetParent(storeCtrl.transform.parent, false);
		// This is a world-space position, so setting it after SetParent is fine; world 0 sits at
		// the origin.
		knife.transform.position = OnGround(Vector3.zero, -10, 10, 0.3f);
		storeCtrl.startObjs = new GameObject[] { knife };
	}

	static SlotControl[] StoreSlots(string name, Transform parent, int row)
	{
		SlotControl[] slots = new SlotControl[2];
		for (int i = 0; i < slots.Length; i++)
		{
			// Two slots a row, 90 px apart, at x 760 and 850.
			slots[i] = Slot(name + " " + i, parent, new Rect(760 + i * 90, 640 - row * 90, 80, 80), SlotType.Store, false);
			slots[i].selector = guiMng.selectorStore;
			slots[i].informer = guiMng.storeInfo;
			slots[i].costInfo = storeCost;
			slots[i].button = btnItemGet;
		}
		return slots;
	}
}
