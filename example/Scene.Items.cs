// Items and inventory: the templates of food, medicine, ammo, loot, outfits, notes and weapons
// (each weapon a pickup and its hand model), the outfit slots, and a stash of items at the base of world 0.
using UnityEngine;

public static partial class Scene
{
	// food and medicine: stacked in the feed slots; ammoType is the therapy value FeedApply passes on
	static GameObject itemMeat, itemKasha, itemSprat, itemCrackers, itemBirchSup, itemCranberry, itemMushroom;
	static GameObject medRoller, medAntidot, medAsp, medRegen, medBalsam;
	// ammo, named as WeapManager.ammoStock lists them; loot; outfits (ammoType the guard, rigId the slot)
	static GameObject ammoPistol, ammoGun;
	static GameObject lootBattery, lootWire;
	static GameObject outfitMask, outfitCape, outfitLegs, outfitVest, outfitGloves;
	// the notes: one to read at the base, and the quest note that points the quest marker at its gold
	static GameObject noteDiary, noteQuest, goldQuest;

	// weapons: the hand model (a copy goes into the weapon root of its rig slot) and its pickup
	// rig 1 knife, 2 pistol, 3 gun, 4 spade (FastSpade), 5 rod or blast mine (FastDevice), 6 detector (FastDetector)
	static GameObject weapKnife, weapPistol, weapGun, weapSpade, weapSpining, weapBlastMine, weapDetector;
	static GameObject pickupKnife, pickupPistol, pickupGun, pickupSpade, pickupSpining, pickupBlastMine, pickupDetector;

	// the stash at the base of world 0 (x from -3 to -35, rows at z -6 .. -22)
	static Transform stash;

	/// <summary>
	/// Food, medicine and ammo are made first, because the stash and the spawners copy them.
	/// </summary>
	static partial void BuildItemJobs()
	{
		// The arguments are slot group, therapy value and cost. Canned meat restores 35 and costs
		// 40.
		itemMeat = Item("Feed Meat", ItemType.Food, "Feed", "35", 40, "Canned meat.", "Тушёнка.").gameObject;
		itemKasha = Item("Feed Kasha", ItemType.Food, "Feed", "30", 30, "Buckwheat kasha.", "Гречневая каша.").gameObject;
		itemSprat = Item("Feed Sprat", ItemType.Food, "Feed", "25", 25, "Sprats in oil.", "Шпроты.").gameObject;
		itemCrackers = Item("Feed Crackers", ItemType.Food, "Feed", "15", 10, "Rye crackers.", "Ржаные сухари.").gameObject;
		itemBirchSup = Item("Feed BirchSup", ItemType.Food, "Feed", "20", 20, "Birch mushroom.", "Чага.").gameObject;
		itemCranberry = Item("Feed Cranberry", ItemType.Food, "Feed", "10", 15, "Cranberry.", "Клюква.").gameObject;
		itemMushroom = Item("Feed Mushroom", ItemType.Food, "Feed", "15", 15, "Boletus.", "Подберёзовик.").gameObject;

		// Medicine uses the "Med" group with the same meaning: the bandage gives 50 and costs 60.
		medRoller = Item("Med Roller", ItemType.Food, "Med", "50", 60, "Bandage roller: stops bleeding.", "Бинт: останавливает кровотечение.").gameObject;
		medAntidot = Item("Med Antidot", ItemType.Food, "Med", "50", 80, "Antidote: removes poison.", "Антидот: выводит яд.").gameObject;
		medAsp = Item("Med ASP", ItemType.Food, "Med", "40", 100, "ASP stimulant: condition up for a while.", "Стимулятор АСП: временно поднимает состояние.").gameObject;
		medRegen = Item("Med Regen", ItemType.Food, "Med", "30", 150, "Regenerator: heals all wounds.", "Регенератор: лечит все раны.").gameObject;
		medBalsam = Item("Med Balsam", ItemType.Food, "Med", "25", 200, "Balsam: heals, feeds and warms.", "Бальзам: лечит, кормит и греет.").gameObject;

		ammoPistol = Item("Ammo Pistol", ItemType.Ammo, "", "", 30, "Pistol cartridges.", "Патроны к пистолету.").gameObject;
		// One ammo pickup holds 16 pistol cartridges. A rifle pickup holds 10.
		ammoPistol.GetComponent<PicupControl>().itemSum = 16;
		ammoGun = Item("Ammo Gun", ItemType.Ammo, "", "", 50, "Rifle cartridges.", "Патроны к ружью.").gameObject;
		ammoGun.GetComponent<PicupControl>().itemSum = 10;

		lootBattery = Item("Loot Battery", ItemType.Loot, "", "", 40, "An old battery.", "Старый аккумулятор.").gameObject;
		lootWire = Item("Loot Wire", ItemType.Loot, "", "", 25, "Copper wire.", "Медный провод.").gameObject;

		BuildOutfits();
		BuildWeapons();
		BuildNotes();
		BuildStash();

		// the spawners of both worlds put some of them at their points too
		foreach (SpawnerItem spawner in guiMng.itemSpawners)
		{
			// Every spawner shares this one list. It includes itemWater, which must already exist.
			spawner.itemPrefabs = new GameObject[] { itemWater, itemMeat, itemKasha, itemSprat, itemCrackers, medRoller, medAntidot, ammoPistol, ammoGun, lootBattery, pickupKnife, pickupPistol, pickupGun };
		}
	}

	// outfits are rig slots by name: the guard PicupControl raises is their ammoType
	static void BuildOutfits()
	{
		// Each outfit gives its slot, the kind of guard and its amount, then its cost. The gas
		// mask guards poison by 2 and costs 300.
		outfitMask = Outfit("Gas Mask", "Mask", "Poison", 2, 300, "Gas mask: guards from poison.", "Противогаз: защита от яда.");
		outfitCape = Outfit("Raincoat", "Cape", "Freeze", 6, 150, "Raincoat: guards from cold.", "Плащ: защита от холода.");
		outfitLegs = Outfit("Boots", "Legs", "Freeze", 4, 100, "Rubber boots: guard from cold.", "Сапоги: защита от холода.");
		outfitVest = Outfit("Vest", "Vest", "Bleeding", 2, 400, "Kevlar vest: guards from wounds.", "Бронежилет: защита от ран.");
		outfitGloves = Outfit("Gloves", "Gloves", "Electric", 2, 200, "Rubber gloves: guard from lightning.", "Диэлектрические перчатки: защита от молний.");

		Transform rg = guiMng.rigging.transform;
		// a button for the outfit slots that acts on nothing (Aborting is for weapons)
		GuiButton outfitButton = Button("OutfitButton", rg, new Rect(0, 0, 0, 0));
		outfitButton.GetComponent<GUITexture>().enabled = false;
		string[] names = { "Mask", "Cape", "Legs", "Vest", "Gloves" };
		// The old rig slots keep their indices, and outfit slot i goes after them.
		GUITexture[] rigSlots = new GUITexture[rigMng.rigSlots.Length + names.Length];
		rigMng.rigSlots.CopyTo(rigSlots, 0);
		for (int i = 0; i < names.Length; i++)
		{
			// The outfit slots are 60 px squares in one row at y 480, placed at x 880, 950, 1020,
			// 1090 and 1160.
			SlotControl slot = Slot(names[i], rg, new Rect(880 + i * 70, 480, 60, 60), SlotType.Rigging, false);
			slot.informer = guiMng.riggingInfo;
			slot.costInfo = rigCost;
			slot.button = outfitButton;
			rigSlots[rigMng.rigSlots.Length + i] = slot.itemIcon;
		}
		rigMng.rigSlots = rigSlots;
	}

	static GameObject Outfit(string name, string slot, string guard, int value, int cost, string infoEn, string infoRu)
	{
		PicupControl pcp = Item(name, ItemType.Outfit, slot, guard, cost, infoEn, infoRu);
		pcp.itemSum = value;
		return pcp.gameObject;
	}

	static void BuildWeapons()
	{
		// The arguments are ammo name, magazine size, damage and range. The pistol holds 8 rounds,
		// deals 30 and reaches 60 m.
		weapKnife = HandModel("Knife", WeaponType.Knife, ShootType.Single, string.Empty, 1, 35f, 2f);
		weapPistol = HandModel("Pistol", WeaponType.Pistol, ShootType.Single, "Ammo Pistol", 8, 30f, 60f);
		weapGun = HandModel("Gun", WeaponType.Gun, ShootType.Automatic, "Ammo Gun", 30, 45f, 100f);
		weapSpade = HandModel("Spade Sap", WeaponType.Knife, ShootType.Single, string.Empty, 1, 20f, 2f);
		weapSpining = HandModel("Spining", WeaponType.Empty, ShootType.Single, string.Empty, 1, 0f, 15f);
		weapBlastMine = HandModel("Blast Mine", WeaponType.Empty, ShootType.Single, string.Empty, 1, 0f, 2f);
		weapDetector = HandModel("Detector", WeaponType.Empty, ShootType.Single, string.Empty, 1, 0f, 2f);

		pickupKnife = WeaponPickup(weapKnife, "1", 1, 80, "Hunting knife.", "Охотничий нож.");
		pickupPistol = WeaponPickup(weapPistol, "2", 8, 500, "Makarov pistol.", "Пистолет Макарова.");
		pickupGun = WeaponPickup(weapGun, "3", 30, 1200, "Kalashnikov rifle.", "Автомат Калашникова.");
		pickupSpade = WeaponPickup(weapSpade, "4", 1, 60, "Sapper spade: digs out hidings.", "Сапёрная лопатка: откапывает схроны.");
		pickupSpining = WeaponPickup(weapSpining, "5", 1, 150, "Spinning rod.", "Спиннинг.");
		// The blast mine shares rig slot "5" with the rod.
		pickupBlastMine = WeaponPickup(weapBlastMine, "5", 1, 250, "Blast mine.", "Мина.");
		pickupDetector = WeaponPickup(weapDetector, "6", 1, 700, "Metal detector.", "Металлоискатель.");
		weapMng.weaponItems = new GameObject[] { pickupKnife, pickupPistol, pickupGun, pickupSpade, pickupSpining, pickupBlastMine, pickupDetector };
	}

	// a hand model: the weapon in the player's hands, with fire clips "Fire0".."FireN" and "Reload" last
	static GameObject HandModel(string name, WeaponType type, ShootType shoot, string ammo, int cage, float damage, float range)
	{
		GameObject hand = Obj(name, prefabs);
		WeapControl weap = hand.AddComponent<WeapControl>();
		weap.weaponType = type;
		weap.shootType = shoot;
		weap.ammoType = ammo;
		weap.cageRange = cage;
		weap.damage = damage;
		weap.fireRange = range;
		weap.weapMng = weapMng;
		weap.flash = Obj("Flash", hand.transform, new Vector3(0, 0, 0.5f)).AddComponent<Renderer>();
		weap.flash.enabled = false;
		weap.sound = hand.AddComponent<AudioSource>();
		// Index 0 is the fire sound and index 1 the reload sound.
		weap.sounds = new AudioClip[] { Clip(name + " Fire", 0.3f), Clip(name + " Reload", 1f) };
		weap.weaponAnim = hand.AddComponent<Animation>();
		AddClip(weap.weaponAnim, "Fire0", 0.3f);
		AddClip(weap.weaponAnim, "Fire1", 0.3f);
		AddClip(weap.weaponAnim, "Reload", 1f);
		weap.bulletHoles = bulletHoles;
		weap.hitEffects = hitEffects;
		return hand;
	}

	// a weapon to pick up, named as its hand model (Aborting and the saves find it by that name);
	// it falls when dropped: a rigidbody and a small solid body that Ignore Raycast (2)
	static GameObject WeaponPickup(GameObject hand, string rigId, int cage, int cost, string infoEn, string infoRu)
	{
		// The pickup carries the weapon's ammo name, and its itemSum is the rounds it holds.
		PicupControl pcp = Item(hand.name, ItemType.Rigging, rigId, hand.GetComponent<WeapControl>().ammoType, cost, infoEn, infoRu);
		pcp.itemSum = cage;
		pcp.prefabHud = hand;
		pcp.weaponsRoot = guiMng.weaponsRoot;
		pcp.thisPosition = new Vector3(0.2f, -0.2f, 0.4f);
		pcp.thisRotation = Vector3.zero;
		Rigidbody rb = pcp.gameObject.AddComponent<Rigidbody>();
		// The rigidbody starts kinematic, so a pickup stays where it is placed.
		rb.isKinematic = true;
		rb.drag = 3f;
		GameObject body = Obj("Body", pcp.transform);
		// Layer 2 is Unity's Ignore Raycast layer, so rays pass through this body.
		body.layer = 2;
		body.AddComponent<SphereCollider>().radius = 0.15f;
		return pcp.gameObject;
	}

	static void BuildNotes()
	{
		Transform w = worlds[0].transform;
		noteDiary = Note("Note Diary", w, OnGround(Vector3.zero, -11, -22, 0.2f), PicupType.Common,
			"Day 12. The boys say the trader pays well for alienfacts. Mind the swamp at night.",
			"День 12. Мужики говорят, завхоз хорошо платит за артефакты. Ночью на болото не ходи.");

		// the quest gold: hidden until its quest; the quest note (shown by its quest) points the marker at it
		goldQuest = Object.Instantiate(itemGold);
		// Instantiate appends "(Clone)" to the name, and this puts the template's name back.
		goldQuest.name = itemGold.name;
		goldQuest.transform.SetParent(w, false);
		// The gold goes half a metre below the ground, where the spade must dig it out.
		goldQuest.transform.position = OnGround(Vector3.zero, -30, -30, -0.5f);
		goldQuest.GetComponent<PicupControl>().picupType = PicupType.Quest;
		// The gold stays hidden until its quest.
		goldQuest.SetActive(false);
		noteQuest = Note("Note Miner", w, OnGround(Vector3.zero, -19, -22, 0.2f), PicupType.Quest,
			"A page of a miner's diary: I buried the gold by the old pine, thirty steps south-west of the base.",
			"Лист из дневника старателя: золото я закопал у старой сосны, в тридцати шагах к юго-западу от базы.");
		// The quest note's prefabHud holds the gold, which the marker is pointed at.
		noteQuest.GetComponent<PicupControl>().prefabHud = goldQuest;
		noteQuest.SetActive(false);
	}

	static GameObject Note(string name, Transform parent, Vector3 position, PicupType type, string infoEn, string infoRu)
	{
		GameObject note = Obj(name, parent);
		note.transform.position = position;
		SphereCollider col = note.AddComponent<SphereCollider>();
		col.isTrigger = true;
		// The note is picked up within 1 m.
		col.radius = 1f;
		PicupControl pcp = note.AddComponent<PicupControl>();
		pcp.picupType = type;
		pcp.itemType = ItemType.Note;
		pcp.guiMng = guiMng;
		pcp.itemInfoEn = infoEn;
		pcp.itemInfoRu = infoRu;
		return note;
	}

	// the stash: a row of food, one of medicine and ammo, one of loot (seven: one more than the loot slots),
	// one of weapons, and an outfit
	static void BuildStash()
	{
		stash = Obj("Stash", worlds[0].transform).transform;
		StashRow(-6, itemWater, itemMeat, itemKasha, itemSprat, itemCrackers, itemBirchSup, itemCloudberry, itemCranberry, itemMushroom);
		StashRow(-10, medRoller, medAntidot, medAsp, medRegen, medBalsam, ammoPistol, ammoGun);
		// The row alternates battery and wire to seven items, one more than the loot slots hold.
		StashRow(-14, lootBattery, lootWire, lootBattery, lootWire, lootBattery, lootWire, lootBattery);
		StashRow(-18, pickupKnife, pickupPistol, pickupGun, pickupSpade, pickupSpining, pickupBlastMine, pickupDetector);
		StashRow(-22, outfitCape);
	}

	static void StashRow(float z, params GameObject[] templates)
	{
		for (int i = 0; i < templates.Length; i++)
		{
			GameObject item = Object.Instantiate(templates[i]);
			// The "(Clone)" suffix is dropped, because items are found by name.
			item.name = templates[i].name;
			item.transform.SetParent(stash, false);
			// Items sit 4 m apart starting at x -3. Index 8, the ninth food item, lands at x -35.
			item.transform.position = OnGround(Vector3.zero, -3 - i * 4, z, 0.3f);
		}
	}
}
